using System.Collections.Generic;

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
    }
}
