using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.Providers.SupportProviders
{
    /// <summary>
    /// Hit testing of image map areas ("rect" and "poly" shapes). Coordinates drawn against
    /// imageMapCoordsWidth are scaled to the image's width, keeping their aspect ratio.
    /// </summary>
    public class ImageMapProvider : IImageMapProvider
    {
        private const string RectShape = "rect";
        private const string PolyShape = "poly";

        public bool WasAnyHotspotTapped(
            Point touchPoint, Rectangle imagePosition, Tuple<string, string> areaShapeAndCoords,
            int imageMapCoordsWidth)
        {
            if (imageMapCoordsWidth <= 0)
            {
                return false;
            }

            var points = ScaleImageMapCoords(areaShapeAndCoords.Item2, (float)imagePosition.Width / imageMapCoordsWidth);
            switch (areaShapeAndCoords.Item1?.ToLowerInvariant())
            {
                case RectShape:
                    return points.Length == 2 && IsPointInRect(touchPoint, points[0], points[1]);
                case PolyShape:
                    return points.Length >= 3 && IsPointInPolygon(touchPoint, points);
                default:
                    return false;
            }
        }

        public MapArea WasSpecificHotspotTapped(
            Point touchPoint, Rectangle imagePosition, List<MapArea> mapAreas, int imageMapCoordsWidth)
        {
            return mapAreas?.FirstOrDefault(area => WasAnyHotspotTapped(
                touchPoint, imagePosition, new Tuple<string, string>(area.Shape, area.Coords), imageMapCoordsWidth));
        }

        public Point[] ScaleImageMapCoords(string originalCoords, float scaleFactor)
        {
            var values = (originalCoords ?? string.Empty)
                .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .Select(value => int.TryParse(value, out var number) ? number : 0)
                .ToArray();

            var points = new Point[values.Length / 2];
            for (var i = 0; i < points.Length; i++)
            {
                points[i] = new Point((int)(values[2 * i] * scaleFactor), (int)(values[2 * i + 1] * scaleFactor));
            }

            return points;
        }

        public Point[] GeneratePolyCoordsFromRect(Point topLeft, Point bottomRight)
        {
            return new[]
            {
                topLeft,
                new Point(bottomRight.X, topLeft.Y),
                bottomRight,
                new Point(topLeft.X, bottomRight.Y)
            };
        }

        public bool IsPointInRect(Point point, Point rectTopLeft, Point rectBottomRight)
        {
            return point.X >= rectTopLeft.X && point.X <= rectBottomRight.X
                && point.Y >= rectTopLeft.Y && point.Y <= rectBottomRight.Y;
        }

        public bool IsPointInPolygon(Point point, Point[] polyPoints)
        {
            // Even-odd rule: a ray from the point crosses the polygon's edges an odd number of
            // times when the point is inside.
            var inside = false;
            for (int i = 0, j = polyPoints.Length - 1; i < polyPoints.Length; j = i++)
            {
                var a = polyPoints[i];
                var b = polyPoints[j];
                if ((a.Y > point.Y) != (b.Y > point.Y)
                    && point.X < (double)(b.X - a.X) * (point.Y - a.Y) / (b.Y - a.Y) + a.X)
                {
                    inside = !inside;
                }
            }

            return inside;
        }
    }
}
