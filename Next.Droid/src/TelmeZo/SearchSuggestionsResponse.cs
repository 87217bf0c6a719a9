/*
 * Shape of the unwrapped "response" object: the query text, suggestion and product lists, and the
 * total number found.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace TelmeZo
{
  public class SearchSuggestionsResponse
  {
    [JsonProperty("q")]
    public string Query { get; set; }
    public List<Suggestion> Suggestions { get; set; }
    [JsonProperty("numfound")]
    public int NumberFound { get; set; }
    public List<Product> Products { get; set; }
  }
}
