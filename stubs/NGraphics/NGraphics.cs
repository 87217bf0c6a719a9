// Stands in for NGraphics' SVG reading as the app's BaseSvgProvider calls it: SvgReader reads an SVG
// document and gives its Graphic with the size the root <svg> declares (width/height in any SVG unit at
// the given pixels-per-inch, else the viewBox); Color parses hex strings; IImage is what a drawing gives.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace NGraphics
{
    public struct Size
    {
        public double Width;
        public double Height;

        public Size(double width, double height)
        {
            Width = width;
            Height = height;
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0}x{1}", Width, Height);
    }

    public struct Color
    {
        public byte R;
        public byte G;
        public byte B;
        public byte A;

        public Color(byte r, byte g, byte b, byte a = 255)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        // "#RGB", "#RGBA", "#RRGGBB" or "#RRGGBBAA".
        public Color(string colorString)
        {
            var hex = (colorString ?? throw new ArgumentNullException(nameof(colorString))).Trim().TrimStart('#');
            if (hex.Length == 3 || hex.Length == 4)
                hex = string.Concat(hex.Select(c => new string(c, 2)));
            if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var value))
                throw new ArgumentException($"Bad color string: {colorString}", nameof(colorString));
            if (hex.Length == 6)
                value = (value << 8) | 0xFF;
            R = (byte)(value >> 24);
            G = (byte)(value >> 16);
            B = (byte)(value >> 8);
            A = (byte)value;
        }
    }

    public interface IImage
    {
        void SaveAsPng(Stream stream);
    }

    public class Graphic
    {
        public Graphic(Size size)
        {
            Size = size;
        }

        public Size Size { get; set; }
    }

    public class SvgReader
    {
        private readonly double _pixelsPerInch;

        public SvgReader(TextReader reader, double pixelsPerInch = 160.0)
        {
            _pixelsPerInch = pixelsPerInch;
            var root = XDocument.Load(reader).Root ?? throw new FormatException("Empty SVG document");
            var viewBox = ((string)root.Attribute("viewBox") ?? string.Empty)
                .Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            var width = ReadLength((string)root.Attribute("width"), viewBox.Length == 4 ? viewBox[2] : 0);
            var height = ReadLength((string)root.Attribute("height"), viewBox.Length == 4 ? viewBox[3] : 0);
            Graphic = new Graphic(new Size(width, height));
        }

        public Graphic Graphic { get; }

        private double ReadLength(string value, double fallback)
        {
            if (string.IsNullOrWhiteSpace(value) || value.Trim().EndsWith("%"))
                return fallback;
            value = value.Trim();
            var unitStart = value.Length;
            while (unitStart > 0 && char.IsLetter(value[unitStart - 1]))
                unitStart--;
            var number = double.Parse(value.Substring(0, unitStart), CultureInfo.InvariantCulture);
            switch (value.Substring(unitStart).ToLowerInvariant())
            {
                case "in": return number * _pixelsPerInch;
                case "cm": return number * _pixelsPerInch / 2.54;
                case "mm": return number * _pixelsPerInch / 25.4;
                case "pt": return number * _pixelsPerInch / 72.0;
                case "pc": return number * _pixelsPerInch / 6.0;
                default: return number;
            }
        }
    }
}
