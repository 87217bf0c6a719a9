// Stands in for the shop's HTTP API: reads the catalogue files in data/ once, as JSON nodes.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Text.Json.Nodes;

namespace ApiServer
{
    public static class Data
    {
        static readonly ConcurrentDictionary<string, JsonNode> files = new ConcurrentDictionary<string, JsonNode>();

        /// <summary>data/NAME.json, parsed once; each call gives a copy the caller may change.</summary>
        public static JsonNode Load(string name) =>
            files.GetOrAdd(name, n => JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", n + ".json")))).DeepClone();
    }
}
