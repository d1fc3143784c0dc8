// Stand-in for the SimpleJSON library: JSON.Parse over System.Text.Json into a node tree (objects, arrays, values; a missing key gives a node equal to null).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		// Returns null for text that is not JSON, as the scripts test `data == null`.
		public static JSONNode Parse(string aJSON)
		{
			if (string.IsNullOrEmpty(aJSON))
			{
				return null;
			}
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(aJSON, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
				{
					return JSONNode.From(doc.RootElement);
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}
	}

	// The base node is also the "missing" node returned for an absent key or index: it equals null, its Value is "".
	public class JSONNode
	{
		internal static readonly JSONNode Missing = new JSONNode();

		internal static JSONNode From(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					JSONClass o = new JSONClass();
					foreach (JsonProperty p in e.EnumerateObject())
					{
						o.items[p.Name] = From(p.Value);
					}
					return o;
				case JsonValueKind.Array:
					JSONArray a = new JSONArray();
					foreach (JsonElement item in e.EnumerateArray())
					{
						a.items.Add(From(item));
					}
					return a;
				case JsonValueKind.String:
					return new JSONData(e.GetString(), false);
				case JsonValueKind.Null:
					return new JSONData(null, true);
				default:
					// Numbers and true/false keep their text, so the Value of 5 is "5".
					return new JSONData(e.GetRawText(), true);
			}
		}

		protected virtual bool IsMissing => true;

		public virtual JSONNode this[string aKey] => Missing;
		public virtual JSONNode this[int aIndex] => Missing;
		public virtual int Count => 0;
		public virtual string Value => "";
		public string _Value => this.Value;

		public int AsInt
		{
			get
			{
				string v = this.Value;
				if (int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i))
				{
					return i;
				}
				return double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? (int)d : 0;
			}
		}

		public float AsFloat => float.TryParse(this.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0f;

		internal virtual void Write(StringBuilder sb)
		{
		}

		// The JSON text of the node (a string value comes back quoted); "" for a missing node.
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			this.Write(sb);
			return sb.ToString();
		}

		internal static void WriteString(StringBuilder sb, string s)
		{
			sb.Append(JsonSerializer.Serialize(s, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
		}

		// Equal to null when missing or a JSON null; equal to a string with the same Value; otherwise the same node.
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return this.IsMissing;
			}
			if (obj is string s)
			{
				return !this.IsMissing && this.Value == s;
			}
			return ReferenceEquals(this, obj);
		}

		public override int GetHashCode() => base.GetHashCode();

		public static bool operator ==(JSONNode a, object b)
		{
			if (a is null)
			{
				return b == null || (b is JSONNode n && n.IsMissing);
			}
			return a.Equals(b);
		}

		public static bool operator !=(JSONNode a, object b) => !(a == b);

		// A missing node (or JSON null) converts to a null string, as it equals null.
		public static implicit operator string(JSONNode d) => d == null ? null : d.Value;

		public static explicit operator int(JSONNode d) => d is null ? 0 : d.AsInt;
	}

	public class JSONClass : JSONNode
	{
		internal readonly Dictionary<string, JSONNode> items = new Dictionary<string, JSONNode>();

		protected override bool IsMissing => false;
		public override int Count => this.items.Count;
		public override JSONNode this[string aKey] => aKey != null && this.items.TryGetValue(aKey, out JSONNode n) ? n : Missing;

		internal override void Write(StringBuilder sb)
		{
			sb.Append('{');
			bool first = true;
			foreach (KeyValuePair<string, JSONNode> kv in this.items)
			{
				if (!first)
				{
					sb.Append(',');
				}
				first = false;
				WriteString(sb, kv.Key);
				sb.Append(':');
				kv.Value.Write(sb);
			}
			sb.Append('}');
		}
	}

	public class JSONArray : JSONNode
	{
		internal readonly List<JSONNode> items = new List<JSONNode>();

		protected override bool IsMissing => false;
		public override int Count => this.items.Count;
		public override JSONNode this[int aIndex] => aIndex >= 0 && aIndex < this.items.Count ? this.items[aIndex] : Missing;

		internal override void Write(StringBuilder sb)
		{
			sb.Append('[');
			for (int i = 0; i < this.items.Count; i++)
			{
				if (i > 0)
				{
					sb.Append(',');
				}
				this.items[i].Write(sb);
			}
			sb.Append(']');
		}
	}

	// A string, number, true/false or null; `raw` marks text written unquoted (numbers, booleans, null).
	public class JSONData : JSONNode
	{
		readonly string value;
		readonly bool raw;

		internal JSONData(string value, bool raw)
		{
			this.value = value;
			this.raw = raw;
		}

		protected override bool IsMissing => this.value == null;
		public override string Value => this.value ?? "";

		internal override void Write(StringBuilder sb)
		{
			if (this.value == null)
			{
				sb.Append("null");
			}
			else if (this.raw)
			{
				sb.Append(this.value);
			}
			else
			{
				WriteString(sb, this.value);
			}
		}
	}
}
