/*
 * Renders a row of segmented switches, one equal-width slot for each entry in Switches, made of a
 * styled RoundedCornerView with a transparent Button laid over it. Assigning Switches rebuilds
 * every child through CreateButtons and indexes each pair by its SizeGuideSwitch in _buttons. The
 * style and corner-radius properties then restyle those pairs in place. Changing SelectedSwitch
 * swaps the background style of the old and new pairs, brings the new pair to the front and
 * reports the new switch's title to analytics.
 */
using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.Controls;
using AlmeTix.Shared.Models.SizeGuide;
using AlmeTix.Shared.SizingGuide.Rows;
using Xamarin.Forms;

namespace AlmeTix.Shared.SizingGuide.Controls
{
    public class SizingGuideSwitchRow : Layout<View>
    {
        /// <summary>
        /// The callback runs only when a different list is assigned, so adding items to or removing
        /// them from the current list does not rebuild the buttons.
        /// </summary>
        public static readonly BindableProperty SwitchesProperty = BindableProperty.Create("Switches", typeof(IList<SizingGuideControlRowSwitch>), typeof(SizingGuideSwitchRow), null, BindingMode.TwoWay, null, (bindable, oldvalue, newvalue) => ((SizingGuideSwitchRow)bindable).CreateButtons());

        public IList<SizingGuideControlRowSwitch> Switches
        {
            get
            {
                return (IList<SizingGuideControlRowSwitch>)GetValue(SwitchesProperty);
            }
            set
            {
                SetValue(SwitchesProperty, value);
            }
        }

        /// <summary>
        /// The callback gets both the old and the new value, so UpdateSelectedSwitch restyles just
        /// those two pairs instead of all of them.
        /// </summary>
        public static readonly BindableProperty SelectedSwitchProperty = BindableProperty.Create("SelectedSwitch", typeof(SizeGuideSwitch), typeof(SizingGuideSwitchRow), null, BindingMode.TwoWay, null, (bindable, oldvalue, newvalue) => ((SizingGuideSwitchRow)bindable).UpdateSelectedSwitch((SizeGuideSwitch)oldvalue, (SizeGuideSwitch)newvalue));

        public SizeGuideSwitch SelectedSwitch
        {
            get
            {
                return (SizeGuideSwitch)GetValue(SelectedSwitchProperty);
            }
            set
            {
                SetValue(SelectedSwitchProperty, value);
            }
        }

        /// <summary>
        /// Each of the three style properties calls UpdateStyles, which reapplies all three styles
        /// to every existing pair.
        /// </summary>
        public static readonly BindableProperty UnselectedSwitchStyleProperty = BindableProperty.Create("UnselectedSwitchStyle", typeof(Style), typeof(SizingGuideSwitchRow), null, BindingMode.TwoWay, null, (bindable, oldvalue, newvalue) => ((SizingGuideSwitchRow)bindable).UpdateStyles());

        public Style UnselectedSwitchStyle
        {
            get
            {
                return (Style)GetValue(UnselectedSwitchStyleProperty);
            }
            set
            {
                SetValue(UnselectedSwitchStyleProperty, value);
            }
        }

        public static readonly BindableProperty SelectedSwitchStyleProperty = BindableProperty.Create("SelectedSwitchStyle", typeof(Style), typeof(SizingGuideSwitchRow), null, BindingMode.TwoWay, null, (bindable, oldvalue, newvalue) => ((SizingGuideSwitchRow)bindable).UpdateStyles());

        public Style SelectedSwitchStyle
        {
            get
            {
                return (Style)GetValue(SelectedSwitchStyleProperty);
            }
            set
            {
                SetValue(SelectedSwitchStyleProperty, value);
            }
        }

        public static readonly BindableProperty SwitchTextStyleProperty = BindableProperty.Create("SwitchTextStyle", typeof(Style), typeof(SizingGuideSwitchRow), null, BindingMode.TwoWay, null, (bindable, oldvalue, newvalue) => ((SizingGuideSwitchRow)bindable).UpdateStyles());

        public Style SwitchTextStyle
        {
            get
            {
                return (Style)GetValue(SwitchTextStyleProperty);
            }
            set
            {
                SetValue(SwitchTextStyleProperty, value);
            }
        }


        /// <summary>
        /// Defaults to 5.0 and is applied only to the outer sides of the first and last views, so
        /// the whole row reads as one rounded pill.
        /// </summary>
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create("CornerRadius", typeof(double), typeof(SizingGuideSwitchRow), 5.0, BindingMode.TwoWay, null, (bindable, oldvalue, newvalue) => ((SizingGuideSwitchRow)bindable).UpdateCornerRadius());

        public double CornerRadius
        {
            get
            {
                return (double)GetValue(CornerRadiusProperty);
            }
            set
            {
                SetValue(CornerRadiusProperty, value);
            }
        }

        /// <summary>
        /// Each pair takes the larger of its view's and its button's size in each dimension. Widths
        /// add up and the height is the tallest pair. For example, pairs of 40x30 and 60x20 give a
        /// 100x30 request. Every child is measured against the full width constraint.
        /// </summary>
        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            Size size = new Size();
            foreach (var button in _buttons.Values)
            {
                var viewsize = button.View.Measure(widthConstraint, heightConstraint);
                var textsize = button.Button.Measure(widthConstraint, heightConstraint);
                var framesize = new SizeRequest(new Size(System.Math.Max(viewsize.Request.Width, textsize.Request.Width), System.Math.Max(viewsize.Request.Height, textsize.Request.Height)));
                // Caches the measured pair size on the InternalButton.
                button.Size = framesize.Request;
                size.Width += framesize.Request.Width;
                size.Height = System.Math.Max(size.Height, framesize.Request.Height);
            }
            return new SizeRequest(size);
        }

        /// <summary>
        /// Splits the width evenly by Switches.Count, not by measured sizes. With width 300 and
        /// three switches, the slots start at x, x+100 and x+200.
        /// </summary>
        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            if (Switches == null)
                return;
            var cx = x;
            for (int index = 0; index < Switches.Count; index++)
            {
                // A switch with no pair in _buttons is skipped without advancing cx, so the later
                // slots move left while keeping the width/Count size.
                if (_buttons.ContainsKey(Switches[index].Switch))
                {
                    var button = _buttons[Switches[index].Switch];
                    var rect = new Rectangle(cx, y, width / Switches.Count, height);
                    button.View.Layout(rect);
                    // The view and the button get the same rectangle, so the button covers its
                    // background exactly.
                    button.Button.Layout(rect);
                    cx += rect.Width;
                }
            }
        }
        /// <summary>
        /// Returning false here and on removal stops every Add or RemoveAt in CreateButtons from
        /// invalidating the layout. CreateButtons calls InvalidateLayout once at its end instead.
        /// </summary>
        protected override bool ShouldInvalidateOnChildAdded(View child)
        {
            return false;
        }

        protected override bool ShouldInvalidateOnChildRemoved(View child)
        {
            return false;
        }

        /// <summary>
        /// Discards all existing pairs and children before building new ones, so old buttons never
        /// outlive a replaced Switches list.
        /// </summary>
        void CreateButtons()
        {
            _buttons.Clear();
            while (Children.Count > 0)
            {
                Children.RemoveAt(0);
            }
            if (Switches == null)
            {
                return;
            }
            var cornerradius = this.CornerRadius;
            foreach (var control in Switches)
            {
                RoundedCornerView view = new RoundedCornerView()
                {
                    Style = ((control.Switch == SelectedSwitch) ? SelectedSwitchStyle : UnselectedSwitchStyle)
                };
                // The CornerRadius order is top-left, top-right, bottom-left, bottom-right, so
                // this rounds the left side. The last branch rounds the right side, and middle
                // views stay square.
                if (control == Switches[0])
                {
                    view.CornerRadius = new CornerRadius(cornerradius, 0, cornerradius, 0);
                }
                else if (control == Switches.Last())
                {
                    view.CornerRadius = new CornerRadius(0, cornerradius, 0, cornerradius);
                }
                // The transparent background lets the styled RoundedCornerView show through. The
                // command receives the whole row entry, not just its Switch.
                Button button = new Button()
                {
                    Command = control.SelectedCommand,
                    CommandParameter = control,
                    Text = control.Switch.Value,
                    Style = SwitchTextStyle,
                    BackgroundColor = Color.Transparent
                };
                var internalbutton = new InternalButton(view, button);
                // Dictionary.Add throws if two entries share the same Switch.
                _buttons.Add(control.Switch, internalbutton);
                // The view is added before the button so the button sits above it and receives the
                // taps.
                Children.Add(internalbutton.View);
                Children.Add(internalbutton.Button);
            }
            InvalidateLayout();
        }

        /// <summary>
        /// Mirrors the corner logic in CreateButtons. When Switches is null or empty, or the pairs
        /// have not been built yet, nothing changes.
        /// </summary>
        private void UpdateCornerRadius()
        {
            var cornerradius = this.CornerRadius;
            var firstcontrol = Switches?.FirstOrDefault();
            var lastcontrol = Switches?.LastOrDefault();
            if (firstcontrol != null)
            {
                if (_buttons.TryGetValue(firstcontrol.Switch, out InternalButton button))
                {
                    button.View.CornerRadius = new CornerRadius(cornerradius, 0, cornerradius, 0);
                }
            }
            if (lastcontrol != null)
            {
                if (_buttons.TryGetValue(lastcontrol.Switch, out InternalButton button))
                {
                    button.View.CornerRadius = new CornerRadius(0, cornerradius, 0, cornerradius);
                }
            }
        }

        /// <summary>
        /// Selection is worked out again here from SelectedSwitch, so a style change never loses
        /// the highlight on the current switch.
        /// </summary>
        void UpdateStyles()
        {
            foreach (var control in _buttons.Keys)
            {
                _buttons[control].View.Style = (control == SelectedSwitch ? SelectedSwitchStyle : UnselectedSwitchStyle);
                _buttons[control].Button.Style = SwitchTextStyle;
            }
        }

        void UpdateSelectedSwitch(SizeGuideSwitch oldvalue, SizeGuideSwitch newvalue)
        {
            if (oldvalue != null && _buttons.ContainsKey(oldvalue))
            {
                _buttons[oldvalue].View.Style = UnselectedSwitchStyle;
            }
            if (newvalue != null && _buttons.ContainsKey(newvalue))
            {
                var button = _buttons[newvalue];
                button.View.Style = SelectedSwitchStyle;
                // The view is raised before the button, so the button stays above its own
                // background after both are brought to the front.
                RaiseChild(button.View);
                RaiseChild(button.Button);
            }
            // The metric is recorded for any non-null new value, even one with no pair in
            // _buttons. GetRequiredService throws if no analytics service is registered.
            if (newvalue != null)
            {
                SizingGuideAnalytics.TrackSizeGuideMetric(Ioc.Default.GetRequiredService<Providers.Interfaces.IAnalyticsService>(), newvalue.Title);
            }
        }

        /// <summary>
        /// Lookups depend on SizeGuideSwitch equality, which must match between Switches entries
        /// and the SelectedSwitch value.
        /// </summary>
        private readonly IDictionary<SizeGuideSwitch, InternalButton> _buttons = new Dictionary<SizeGuideSwitch, InternalButton>();
        /// <summary>
        /// Keeps a switch's background view and its button together so that measure, layout,
        /// styling and z-order always treat them as one unit.
        /// </summary>
        private class InternalButton
        {
            public RoundedCornerView View { get; }
            public Button Button { get; }

            public Size Size { get; set; }

            public InternalButton(RoundedCornerView view, Button button)
            {
                View = view;
                Button = button;
            }
        }
    }
}
