using Android.App;
using Android.OS;
using Android.Views;
using AndroidX.Core.View;
using AndroidX.Core.View.Accessibility;
using AndroidX.CustomView.Widget;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using AlmeTix.Shared;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers.SupportProviders;
using Rect = Android.Graphics.Rect;

namespace AlmeTix.Android.Extensions
{
    /// <summary>
    /// Attaches one virtual accessibility node per map area to a view showing an image map, so a
    /// screen reader can focus, announce and click each area.
    /// </summary>
    public static class MappedAccessibilityDelegateExtensions
    {
        /// <summary>
        /// Simple way to hook up accessibility and required hover event on a view element.
        /// </summary>
        public static MappedAccessibilityDelegateToken SetMappedAccessibilityDelegate(this View view, IEnumerable<MapArea> imageMap, int imageMapCoordsRelativeTo,
            Action<MapArea> clickCallback)
        {
            // The map is copied to a list once. Its indices become the virtual view ids, so later
            // changes to the passed sequence are not seen.
            var accessibilityDelegate = new MappedImageViewAccessibilityDelegate(view, imageMap.ToList(), imageMapCoordsRelativeTo, clickCallback);
            ViewCompat.SetAccessibilityDelegate(view, accessibilityDelegate);
            // ExploreByTouchHelper only finds virtual views under the finger when hover events
            // reach DispatchHoverEvent, so this hook is needed.
            EventHandler<View.HoverEventArgs> handler = (sender, args) => accessibilityDelegate.DispatchHoverEvent(args.Event);
            view.Hover += handler;
            // The token holds only the hover handler, and disposing it removes that handler.
            return new MappedAccessibilityDelegateToken(view, handler);
        }

        /// <summary>
        /// Helper for caller to keep track of the hooked up event for removal later.
        /// </summary>
        public class MappedAccessibilityDelegateToken : IDisposable
        {
            private readonly View _view;
            private readonly EventHandler<View.HoverEventArgs> _handler;

            public MappedAccessibilityDelegateToken(View view, EventHandler<View.HoverEventArgs> handler)
            {
                _view = view;
                _handler = handler;
            }

            public void Dispose()
            {
                _view.Hover -= _handler;
            }
        }

        /// <summary>
        /// Have not figured out how to avoid the hover event hook, this overrides the ExploreByTouchHelper's
        /// methods and other logic in order to make each mapped area specified a focusable/clickable element.
        /// </summary>
        private class MappedImageViewAccessibilityDelegate : ExploreByTouchHelper
        {
            /// <summary>
            /// -1 marks a node whose parent is the host view itself, which ends the walk up through
            /// virtual parents.
            /// </summary>
            private const int NoVirtualParentId = -1;

            /// <summary>
            /// Reset value for the reused temp node, so bounds left from an earlier pass are not
            /// read as fresh ones.
            /// </summary>
            private static readonly Rect INVALID_BOUNDS = new Rect(int.MaxValue, int.MaxValue, int.MinValue, int.MinValue);

            private readonly View _host;
            private readonly Action<MapArea> _clickedCallback;

            private readonly IImageMapProvider _imageMapProvider = Ioc.Default.GetRequiredService<IImageMapProvider>();

            // Virutal view id -> MapArea
            private readonly Dictionary<int, (MapArea, Rect)> _imageMap = new Dictionary<int, (MapArea, Rect)>();

            // Position of the top left of the image (0,pos[1] is the top left of the image)
            private readonly int[] mTempGlobalRect = new int[2]; // 0,1 are view locations

            /// <summary>
            /// Width is read once here, so the view must already be laid out, and a width of 0
            /// scales every area to nothing. For example, a host 540 px wide with a map drawn
            /// against 1080 gives a ratio of 0.5.
            /// </summary>
            public MappedImageViewAccessibilityDelegate(View view, IReadOnlyList<MapArea> imageMap, int imageMapCoordsRelativeTo, Action<MapArea> clickedCallback) : base(view)
            {
                _host = view;
                _clickedCallback = clickedCallback;

                // Calculated to scale the keys/buttons for the given image
                var ratio = (float) _host.Width / imageMapCoordsRelativeTo;

                // Save the image map keyed by virtual view id required by ExploreByTouchHelper, turn "shape" areas into rects
                for (var i = 0; i < imageMap.Count; i++)
                {
                    // Areas whose scaled coords are not exactly two points get an empty rect. They
                    // still appear in the focus order but can never be hit by touch.
                    _imageMap.Add(i, (imageMap[i], PointsToRect(_imageMapProvider.ScaleImageMapCoords(imageMap[i].Coords, ratio))));
                }
            }

            // https://github.com/googlearchive/android-Accessibility/blob/master/ExploreByTouchSample/src/com/example/android/accessibility/ExploreByTouchSampleActivity.java
            public void SetBoundsInScreenFromBoundsInParent(AccessibilityNodeInfoCompat node, Rect boundsInParent)
            {
                node.SetBoundsInParent(boundsInParent);

                // Starts from the bounds in parent, adds each virtual ancestor's offset, and then
                // adds the host's screen position.
                var boundsInScreen = new Rect();
                boundsInScreen.Set(boundsInParent);

                if (node.MParentVirtualDescendantId != NoVirtualParentId)
                {
                    var temp = AccessibilityNodeInfoCompat.Obtain();
                    var tempBounds = new Rect();
                    var virtualViewId = node.MParentVirtualDescendantId;

                    while (virtualViewId != NoVirtualParentId)
                    {
                        // temp is reused on every pass, so its parent and bounds are reset before
                        // each populate.
                        temp.SetParent(_host, NoVirtualParentId);
                        temp.SetBoundsInParent(INVALID_BOUNDS);

                        OnPopulateNodeForVirtualView(virtualViewId, temp);

                        temp.GetBoundsInParent(tempBounds);
                        boundsInScreen.Offset(tempBounds.Left, tempBounds.Top);

                        virtualViewId = temp.MParentVirtualDescendantId;
                    }

                    temp.Recycle();
                }

                // Offset by somewhere between the global and local view location or screen and window.
                _host.GetLocationOnScreen(mTempGlobalRect);
                // Scroll is subtracted because bounds in parent are in content coordinates, which
                // move as the host scrolls.
                boundsInScreen.Offset(mTempGlobalRect[0] - _host.ScrollX, mTempGlobalRect[1] - _host.ScrollY);

                node.SetBoundsInScreen(boundsInScreen);
            }

            // Work out which virtual view (MapArea) was passed, required by Android GetVirtualViewAt
            protected override int GetVirtualViewAt(float x, float y)
            {
                // On a miss, FirstOrDefault yields a default pair with id 0 and both items null.
                // The null check below is what tells a miss from a real hit on id 0. Where rects
                // overlap, the first match wins.
                var (virtualViewId, (mapArea, rect)) = _imageMap.FirstOrDefault(m => m.Value.Item2.Contains((int) x, (int) y));

                if (mapArea != null || rect != null)
                {
                    return virtualViewId;
                }

                return InvalidId;
            }

            // All virtual views (MapArea) that could need focus
            protected override void GetVisibleVirtualViews(IList<Java.Lang.Integer> virtualViews)
            {
                foreach (var virtualViewId in _imageMap.Keys)
                {
                    virtualViews.Add(new Java.Lang.Integer(virtualViewId));
                }
            }

            // Execute action and optional arguments for a given virtual view
            protected override bool OnPerformActionForVirtualView(int virtualViewId, int action, Bundle arguments)
            {
                // Only click reaches the callback. Select is advertised but does not call it.
                if (action == AccessibilityNodeInfoCompat.ActionClick)
                {
                    _clickedCallback?.Invoke(FindMapById(virtualViewId));
                }

                return true;
            }

            // Provide the accessibility data about a given virtual view, add key actions, provide required bounds
            protected override void OnPopulateNodeForVirtualView(int virtualViewId, AccessibilityNodeInfoCompat node)
            {
                var mapArea = FindMapById(virtualViewId);

                node.Text = mapArea.Alt;
                node.ContentDescription = mapArea.Alt;
                node.AddAction(AccessibilityNodeInfoCompat.ActionClick);
                node.AddAction(AccessibilityNodeInfoCompat.ActionSelect);
                node.Clickable = true;

                _host.Clickable = true;

                // Bounds come from the scaled rect stored in the constructor and are not
                // recomputed.
                SetBoundsInScreenFromBoundsInParent(node, _imageMap[virtualViewId].Item2);
            }

            private MapArea FindMapById(int virtualViewId)
            {
                return _imageMap[virtualViewId].Item1;
            }

            /// <summary>
            /// Expects two points, top-left then bottom-right.
            /// </summary>
            private static Rect PointsToRect(Point[] points)
            {
                if (points.Length != 2)
                {
                    return new Rect();
                }

                return new Rect(points[0].X, points[0].Y, points[1].X, points[1].Y);
            }
        }
    }
}
