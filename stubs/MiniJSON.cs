// Stand-in for the MiniJSON script library: Json.Deserialize, with the parsing handed on to
// Newtonsoft.Json and its result turned into MiniJSON's types.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiniJSON {
	public static class Json {
		/// <summary>
		/// Arrays as List&lt;object&gt;, objects as Dictionary&lt;string, object&gt;, integers as long,
		/// other numbers as double; null when the text is not JSON.
		/// </summary>
		public static object Deserialize(string json) {
			try {
				return Plain(JsonConvert.DeserializeObject<JToken>(json, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }));
			}
			catch (JsonException) {
				return null;
			}
		}

		static object Plain(JToken token) {
			if (token is JObject obj) {
				return obj.Properties().ToDictionary(p => p.Name, p => Plain(p.Value));
			}
			if (token is JArray array) {
				return array.Select(Plain).ToList();
			}
			JValue value = (JValue)token;
			switch (value?.Type) {
				case JTokenType.Integer: return Convert.ToInt64(value.Value);
				case JTokenType.Float: return Convert.ToDouble(value.Value);
				default: return value?.Value;
			}
		}
	}
}
