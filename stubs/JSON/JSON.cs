// Stand-in for the Procurios JSON library (Procurios.Public.JSON): JsonDecode/JsonEncode over Hashtable, ArrayList, string, double, bool and null; parsing is done by System.Text.Json.
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace Procurios.Public
{
	public class JSON
	{
		/// <summary>
		/// Comments in the JSON text are skipped here, so JsonDecode returns a value where the
		/// Procurios parser, which has no comment syntax, returns null.
		/// </summary>
		static readonly JsonDocumentOptions ParseOptions = new JsonDocumentOptions
		{
			AllowTrailingCommas = true,
			CommentHandling = JsonCommentHandling.Skip,
			MaxDepth = 512
		};

		/// <summary>
		/// Parses JSON text. Objects come back as Hashtable, arrays as ArrayList, numbers as double,
		/// strings as string, true/false as bool and null as null. Text that is null, empty or not
		/// valid JSON gives null.
		/// </summary>
		public static object JsonDecode(string json)
		{
			if (string.IsNullOrEmpty(json))
				return null;

			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json, ParseOptions))
				{
					return ToObject(doc.RootElement);
				}
			}
			catch (JsonException)
			{
				return null;
			}
			catch (FormatException)
			{
				return null;
			}
		}

		/// <summary>
		/// Writes a value as JSON text: IDictionary (Hashtable) as an object, any other collection
		/// (ArrayList, IList, arrays) as an array, strings, numbers, bools and null. An enum is
		/// written as its number. Returns null when the value holds anything else.
		/// </summary>
		public static string JsonEncode(object json)
		{
			StringBuilder builder = new StringBuilder(256);
			if (!WriteValue(json, builder))
				return null;
			return builder.ToString();
		}

		static object ToObject(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
				{
					Hashtable table = new Hashtable();
					foreach (JsonProperty property in element.EnumerateObject())
						table[property.Name] = ToObject(property.Value);
					return table;
				}
				case JsonValueKind.Array:
				{
					ArrayList list = new ArrayList();
					foreach (JsonElement item in element.EnumerateArray())
						list.Add(ToObject(item));
					return list;
				}
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
				{
					double number;
					if (element.TryGetDouble(out number))
						return number;
					return double.Parse(element.GetRawText(), NumberStyles.Float, CultureInfo.InvariantCulture);
				}
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}

		static bool WriteValue(object value, StringBuilder builder)
		{
			if (value == null)
			{
				builder.Append("null");
				return true;
			}

			string text = value as string;
			if (text != null)
			{
				WriteString(text, builder);
				return true;
			}

			if (value is char)
			{
				WriteString(value.ToString(), builder);
				return true;
			}

			if (value is bool)
			{
				builder.Append((bool)value ? "true" : "false");
				return true;
			}

			if (value is Enum)
			{
				Type underlying = Enum.GetUnderlyingType(value.GetType());
				if (underlying == typeof(ulong))
					builder.Append(Convert.ToUInt64(value).ToString(CultureInfo.InvariantCulture));
				else
					builder.Append(Convert.ToInt64(value).ToString(CultureInfo.InvariantCulture));
				return true;
			}

			if (WriteNumber(value, builder))
				return true;

			IDictionary dictionary = value as IDictionary;
			if (dictionary != null)
			{
				builder.Append('{');
				bool first = true;
				foreach (DictionaryEntry entry in dictionary)
				{
					if (!first)
						builder.Append(',');
					first = false;
					WriteString(entry.Key.ToString(), builder);
					builder.Append(':');
					if (!WriteValue(entry.Value, builder))
						return false;
				}
				builder.Append('}');
				return true;
			}

			IEnumerable collection = value as IEnumerable;
			if (collection != null)
			{
				builder.Append('[');
				bool first = true;
				foreach (object item in collection)
				{
					if (!first)
						builder.Append(',');
					first = false;
					if (!WriteValue(item, builder))
						return false;
				}
				builder.Append(']');
				return true;
			}

			return false;
		}

		static bool WriteNumber(object value, StringBuilder builder)
		{
			CultureInfo inv = CultureInfo.InvariantCulture;
			if (value is int) { builder.Append(((int)value).ToString(inv)); return true; }
			if (value is long) { builder.Append(((long)value).ToString(inv)); return true; }
			if (value is short) { builder.Append(((short)value).ToString(inv)); return true; }
			if (value is byte) { builder.Append(((byte)value).ToString(inv)); return true; }
			if (value is sbyte) { builder.Append(((sbyte)value).ToString(inv)); return true; }
			if (value is ushort) { builder.Append(((ushort)value).ToString(inv)); return true; }
			if (value is uint) { builder.Append(((uint)value).ToString(inv)); return true; }
			if (value is ulong) { builder.Append(((ulong)value).ToString(inv)); return true; }
			if (value is decimal) { builder.Append(((decimal)value).ToString(inv)); return true; }
			if (value is float)
			{
				float f = (float)value;
				if (float.IsNaN(f) || float.IsInfinity(f))
					builder.Append("null");
				else
					builder.Append(f.ToString("R", inv));
				return true;
			}
			if (value is double)
			{
				double d = (double)value;
				if (double.IsNaN(d) || double.IsInfinity(d))
					builder.Append("null");
				else
					builder.Append(d.ToString("R", inv));
				return true;
			}
			return false;
		}

		static void WriteString(string text, StringBuilder builder)
		{
			builder.Append('"');
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				switch (c)
				{
					case '"': builder.Append("\\\""); break;
					case '\\': builder.Append("\\\\"); break;
					case '\b': builder.Append("\\b"); break;
					case '\f': builder.Append("\\f"); break;
					case '\n': builder.Append("\\n"); break;
					case '\r': builder.Append("\\r"); break;
					case '\t': builder.Append("\\t"); break;
					default:
						if (c < 0x20 || c > 0x7e)
						{
							builder.Append("\\u");
							builder.Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
						}
						else
						{
							builder.Append(c);
						}
						break;
				}
			}
			builder.Append('"');
		}
	}
}
