/*
 * Fetches a URL of the game's web service (through the system's proxy setting) and gives its JSON
 * reply as a dictionary of strings. Any failure gives an empty dictionary, never null.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;

namespace JsonServiceParser
{
	public static class ServiceResult
	{
		public static Dictionary<string, string> GetData(string url)
		{
			Dictionary<string, string> result = new Dictionary<string, string>();
			try
			{
				using (HttpClient client = new HttpClient())
				{
					client.Timeout = TimeSpan.FromSeconds(15);
					string json = client.GetStringAsync(url).GetAwaiter().GetResult();
					using (JsonDocument document = JsonDocument.Parse(json))
					{
						foreach (JsonProperty property in document.RootElement.EnumerateObject())
						{
							switch (property.Value.ValueKind)
							{
								case JsonValueKind.String:
									result[property.Name] = property.Value.GetString();
									break;
								case JsonValueKind.Null:
									result[property.Name] = string.Empty;
									break;
								default:
									result[property.Name] = property.Value.GetRawText();
									break;
							}
						}
					}
				}
			}
			catch (Exception)
			{
				result.Clear();
			}
			return result;
		}
	}
}
