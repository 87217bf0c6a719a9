using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.Providers.SupportProviders
{
    /// <summary>
    /// HTML image map areas ("rect": left,top,right,bottom; "poly": x1,y1,x2,y2,...) laid out for an
    /// image imageMapCoordsWidth wide, tested against touches on the image as shown. Coordinates are
    /// scaled by the shown width over imageMapCoordsWidth, so the map keeps the image's aspect.
    /// </summary>
    public class ImageMapProvider : IImageMapProvider
    {
        public bool WasAnyHotspotTapped(Point touchPoint, Rectangle imagePosition, Tuple<string, string> areaShapeAndCoords, int imageMapCoordsWidth)
        {
            if (areaShapeAndCoords == null || imageMapCoordsWidth <= 0)
                return false;

            var points = ScaleImageMapCoords(areaShapeAndCoords.Item2, (float)imagePosition.Width / imageMapCoordsWidth);
            switch (areaShapeAndCoords.Item1?.ToLowerInvariant())
            {
                case "rect":
                    return points.Length >= 2 && IsPointInRect(touchPoint, points[0], points[1]);
                case "poly":
                    return points.Length >= 3 && IsPointInPolygon(touchPoint, points);
                default:
                    return false;
            }
        }

        public MapArea WasSpecificHotspotTapped(Point touchPoint, Rectangle imagePosition, List<MapArea> mapAreas, int imageMapCoordsWidth) =>
            mapAreas?.FirstOrDefault(area => WasAnyHotspotTapped(touchPoint, imagePosition, new Tuple<string, string>(area.Shape, area.Coords), imageMapCoordsWidth));

        /// <summary>
        /// The comma separated coordinates as points, each scaled and cut to a whole number; a
        /// trailing odd value is dropped.
        /// </summary>
        public Point[] ScaleImageMapCoords(string originalCoords, float scaleFactor)
        {
            var values = (originalCoords ?? string.Empty)
                .Split(',', StringSplitOptions.RemoveEmptyEntries)
                .Select(v => float.TryParse(v.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : 0f)
                .ToArray();

            var points = new Point[values.Length / 2];
            for (var i = 0; i < points.Length; i++)
            {
                points[i] = new Point((int)(values[i * 2] * scaleFactor), (int)(values[i * 2 + 1] * scaleFactor));
            }
            return points;
        }

        public Point[] GeneratePolyCoordsFromRect(Point topLeft, Point bottomRight) => new[]
        {
            topLeft,
            new Point(bottomRight.X, topLeft.Y),
            bottomRight,
            new Point(topLeft.X, bottomRight.Y)
        };

        public bool IsPointInRect(Point point, Point rectTopLeft, Point rectBottomRight) =>
            point.X >= rectTopLeft.X && point.X <= rectBottomRight.X && point.Y >= rectTopLeft.Y && point.Y <= rectBottomRight.Y;

        /// <summary>
        /// Ray casting: a point is inside when a ray from it crosses the polygon's edges an odd
        /// number of times.
        /// </summary>
        public bool IsPointInPolygon(Point point, Point[] polyPoints)
        {
            var inside = false;
            for (int i = 0, j = polyPoints.Length - 1; i < polyPoints.Length; j = i++)
            {
                var pi = polyPoints[i];
                var pj = polyPoints[j];
                if ((pi.Y > point.Y) != (pj.Y > point.Y)
                    && point.X < (double)(pj.X - pi.X) * (point.Y - pi.Y) / (pj.Y - pi.Y) + pi.X)
                {
                    inside = !inside;
                }
            }
            return inside;
        }
    }
}
