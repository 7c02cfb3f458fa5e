// Stand-in for the SimpleJSON script, which no registry serves: the members the game calls,
// handed on to System.Text.Json. A key or index that isn't there reads as an empty node.
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse (string text) {
			return new JSONNode (JsonNode.Parse (text));
		}
	}

	public class JSONNode
	{
		JsonNode node;

		public JSONNode (JsonNode node) {
			this.node = node;
		}

		public JSONNode this [string key] {
			get => new JSONNode (node is JsonObject o && o.TryGetPropertyValue (key, out JsonNode child) ? child : null);
		}

		public JSONNode this [int index] {
			get => new JSONNode (node is JsonArray a && index < a.Count ? a [index] : null);
			set {
				if (node is JsonArray a) {
					a [index] = value.node;
				}
			}
		}

		public static implicit operator JSONNode (string value) {
			return new JSONNode (JsonValue.Create (value));
		}

		public string Value => node is JsonValue ? node.ToString () : "";

		public int AsInt => int.TryParse (Value, out int value) ? value : 0;

		public override string ToString () {
			return node.ToJsonString ();
		}
	}
}
