using System.Collections.Generic;
using System.Linq;

namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// One shot of a catalogue spread, at its place (Sequence) in the spread: the styles shown in
    /// it and their images (Media for the shot itself, AltMedia for the alternative item images).
    /// </summary>
    public class Shot
    {
        public string Sequence { get; set; }
        public List<ProductStyle> Styles { get; set; } = new List<ProductStyle>();
        public ShotMedia Media { get; set; }
        public ShotMedia AltMedia { get; set; }
        /// <summary>
        /// Predefined gift card messages, each keyed PredefinedMessageShortDescription and
        /// PredefinedMessageDescription.
        /// </summary>
        public List<Dictionary<string, string>> Messages { get; set; }

        /// <summary>
        /// The item number of the shot's first colour, or null when the shot has none.
        /// </summary>
        public string GetItemCode() => Styles?.FirstOrDefault()?.SubStyle?.FirstOrDefault()?.Colours?.FirstOrDefault()?.ItemNumber;
    }
}
