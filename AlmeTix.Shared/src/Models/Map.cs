/*
 * Holds one map area's alt text, coordinates, shape, type and two URLs, all as strings.
 */
using System;

namespace AlmeTix.Shared.Models
{
	public class Map
	{
		public string Alt { get; set; }
		public string ApiUrl { get; set; }
		public string Coords { get; set; }
		public string Shape { get; set; }
		public string Type { get; set; }
		public string Url { get; set; }
		public Map()
		{
		}
	}
}
