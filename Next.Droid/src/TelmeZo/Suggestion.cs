/*
 * One suggestion entry: the query text and its display form.
 */
using Newtonsoft.Json;

namespace TelmeZo
{
  public class Suggestion
  {
    [JsonProperty("q")]
    public string Query { get; set; }
    [JsonProperty("dq")]
    public string QueryDescription { get; set; }
  }
}
