using System;
using System.Collections.Generic;
using System.Drawing;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Models;

namespace AlmeTix.Shared.Providers.SupportProviders
{
    /// <summary>
    /// Point and Rectangle here are the System.Drawing types with int members, not the
    /// Xamarin.Forms types of the same name, so touch and image positions arrive as whole numbers.
    /// Example from the documented cases: an image starting at X 40 gets a screen touch at X 200
    /// passed as 160, and with coordinates scaled to 500 a mapped point {300, 200} stands for {150,
    /// 100}. Every area check works in image-relative coordinates with Y growing downwards from the
    /// top left.
    /// </summary>
    public interface IImageMapProvider
    {
        /// <summary>
        /// <para>
        /// Checks if a given touch point is within some defined mapping area coordinates given an image size.<br/>
        /// This allows us to use zoomable images for image maps.
        /// </para>
        /// </summary>
        /// <param name="touchPoint">Point of interest</param>
        /// <param name="imagePosition">
        /// <para>
        /// The image position should be given relative to the top left origin of the given image.
        /// i.e. If you measure the position of an image that starts from the top left corner of the screen, the
        /// your <paramref name="imagePosition"/> rect will be {0, 0, height, width} and the
        /// <paramref name="touchPoint"/> should be relative to that too.
        /// </para>
        /// <para>
        /// If the image is not the full width of the screen, you should position the touch point relative to the
        /// start of the image and not the screen origin.<br/>
        /// i.e. If an image starts at 40px on X axis, a touch point of 200px on X axis should be treated as 160 on
        /// X axis in the <paramref name="touchPoint"/> within this method.
        /// </para>
        /// </param>
        /// <param name="areaShapeAndCoords">
        /// <para>
        /// This parameter is for shape and coords of the mapped area. The first item (Item1) should be the shape and
        /// the second (Item2) should be the shapes mapping coordinates. see:
        /// https://validator.w3.org/feed/docs/warning/AreaDimension.html#:~:text=A%20close%20inset%20does%20not,a%20measurement%20without%20a%20unit.&amp;text=They%20must%20always%20have%20the,elements%2C%20then%20changing%20it%20here.
        /// </para>
        /// </param>
        /// <param name="imageMapCoordsWidth">
        /// <para>
        /// This should be the width you would normally scale your imagemap too. Normally this number will be 1000.
        /// If this number was 500, then each coordinate would be scaled down to a max of 500 points, so a point of
        /// {300, 200} would represent {150, 100} but we still need the rects aspect ratio to be watched and
        /// applied to the image's aspect ratio.
        /// </para>
        /// <para>
        /// This way, we can scale images back down to more dense values if needed e.g. 1000.
        /// </para>
        /// </param>
        bool WasAnyHotspotTapped(
            Point touchPoint, Rectangle imagePosition, Tuple<string, string> areaShapeAndCoords,
            int imageMapCoordsWidth);

        /// <summary>
        /// <para>
        /// Checks if a given touch point is within some defined mapping area coordinates given an image size.<br/>
        /// This allows us to use zoomable images for image maps.
        /// </para>
        /// </summary>
        /// <param name="touchPoint">Point of interest</param>
        /// <param name="imagePosition">
        /// <para>
        /// The image position should be given relative to the top left origin of the given image.
        /// i.e. If you measure the position of an image that starts from the top left corner of the screen, the
        /// your <paramref name="imagePosition"/> rect will be {0, 0, height, width} and the
        /// <paramref name="touchPoint"/> should be relative to that too.
        /// </para>
        /// <para>
        /// If the image is not the full width of the screen, you should position the touch point relative to the
        /// start of the image and not the screen origin.<br/>
        /// i.e. If an image starts at 40px on X axis, a touch point of 200px on X axis should be treated as 160 on
        /// X axis in the <paramref name="touchPoint"/> within this method.
        /// </para>
        /// </param>
        /// <param name="mapAreas">
        /// <para>
        /// This parameter is for the entire collection of MapArea objects. For every MapArea object we'll check
        /// if the point was in the coords and return the object if it was.
        /// </para>
        /// </param>
        /// <param name="imageMapCoordsWidth">
        /// <para>
        /// This should be the width you would normally scale your imagemap too. Normally this number will be 1000.
        /// If this number was 500, then each coordinate would be scaled down to a max of 500 points, so a point of
        /// {300, 200} would represent {150, 100} but we still need the rects aspect ratio to be watched and
        /// applied to the image's aspect ratio.
        /// </para>
        /// <para>
        /// This way, we can scale images back down to more dense values if needed e.g. 1000.
        /// </para>
        /// </param>
        MapArea WasSpecificHotspotTapped(
            Point touchPoint, Rectangle imagePosition, List<MapArea> mapAreas, int imageMapCoordsWidth);

        /// <summary>
        /// Results are int Points while scaleFactor is a float, so fractions cannot be kept: at
        /// factor 0.5, 301 would be 150.5, which no Point can hold.
        /// </summary>
        Point[] ScaleImageMapCoords(string originalCoords, float scaleFactor);

        /// <summary>
        /// Returns a rectangle as polygon corners, so a rectangular area can also be tested with
        /// IsPointInPolygon.
        /// </summary>
        Point[] GeneratePolyCoordsFromRect(Point topLeft, Point bottomRight);

        /// <summary>
        /// Checks if a specified point is within a bounding rectangle
        /// </summary>
        /// <param name="point">Point of interest</param>
        /// <param name="rectTopLeft">Rect vertex at top left</param>
        /// <param name="rectBottomRight">Rect vertex at bottom right</param>
        bool IsPointInRect(Point point, Point rectTopLeft, Point rectBottomRight);

        /// <summary>
        /// This has been implemented so that it does NOT include tolerance. The Android implementation of this has included tolerance.
        /// </summary>
        bool IsPointInPolygon(Point point, Point[] polyPoints);
    }
}
