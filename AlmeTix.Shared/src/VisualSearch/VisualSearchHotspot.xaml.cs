/*
 * A Xamarin.Forms view that draws a tappable visual-search hotspot pin, which pulses while
 * ShowPulseAnimation is true and toggles between selected and unselected when tapped. A pin tap
 * flips the selection, then raises HotspotTapped. A label tap raises HotspotLabelTapped only while
 * the pin is selected. SelectHotspot and DeselectHotspot run on the main thread through
 * IEssentials, stop the pulse, and then animate or reset the pin body and outline.
 */
using System;
using System.CodeDom.Compiler;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.Services.Interfaces;
using AlmeTix.Shared.Services.Syte;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.VisualSearch
{
    public partial class VisualSearchHotspot : ContentView
    {
        /// <summary>
        /// Resolved from the default Ioc container when the view is constructed, so creating the
        /// view fails if IEssentials is not registered.
        /// </summary>
        private readonly IEssentials _essentials = Ioc.Default.GetRequiredService<IEssentials>();

        public static readonly BindableProperty VisualSearchObjectProperty = BindableProperty.Create(
            propertyName: "VisualSearchObject",
            returnType: typeof(SyteVisualSearchObject),
            declaringType: typeof(VisualSearchHotspot),
            defaultValue: default(SyteVisualSearchObject),
            defaultBindingMode: BindingMode.OneWay
        );

        public SyteVisualSearchObject VisualSearchObject
        {
            get { return (SyteVisualSearchObject) GetValue(VisualSearchObjectProperty); }
            set { SetValue(VisualSearchObjectProperty, value); }
        }

        public static readonly BindableProperty ShowPulseAnimationProperty = BindableProperty.Create(
            propertyName: "ShowPulseAnimation",
            returnType: typeof(bool),
            declaringType: typeof(VisualSearchHotspot),
            defaultValue: null,
            defaultBindingMode: BindingMode.OneWay
        );

        public bool ShowPulseAnimation
        {
            get { return (bool) GetValue(ShowPulseAnimationProperty); }
            set { SetValue(ShowPulseAnimationProperty, value); }
        }

        private bool _isSelected;
        /// <summary>
        /// A plain property, not a bindable one: it raises OnPropertyChanged, which reaches the
        /// override below, but that override ignores it.
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                OnPropertyChanged();
            }
        }
        
        private LabelRowPosition _labelRowPosition = LabelRowPosition.Bottom;

        public LabelRowPosition LabelRowPosition
        {
            get => _labelRowPosition;
            set
            {
                _labelRowPosition = value;
                OnPropertyChanged();
            }
        }

        private LabelColumnPosition _labelColumnPosition = LabelColumnPosition.Center;

        public LabelColumnPosition LabelColumnPosition
        {
            get => _labelColumnPosition;
            set
            {
                _labelColumnPosition = value;
                OnPropertyChanged();
            }
        }

        private const string HotspotPulseAnimationName = "HotspotPulseAnimation";
        private readonly Animation _pulseAnimation;

        public event EventHandler HotspotTapped;
        public event EventHandler HotspotLabelTapped;

        public VisualSearchHotspot()
        {
            InitializeComponent();

            // The outline stays hidden at scale 0 until SelectHotspot grows it.
            HotspotPinOutline.Scale = 0;

            var animation1 = new Animation(v => HotspotPinBody.Scale = v, 1, 1.2);
            var animation2 = new Animation(v => HotspotPinBody.Scale = v, 1.2, 1);
            var animation3 = new Animation(v => HotspotPinBody.Opacity = v, 1, 0.7);
            var animation4 = new Animation(v => HotspotPinBody.Opacity = v, 0.7, 1);

            // One cycle grows the body from 1 to 1.2 and fades it from 1 to 0.7 over the first
            // half, then reverses both over the second half. Each cycle ends where it began, so
            // repeats join smoothly. At a quarter of a cycle (375 ms of 1500), the scale is about
            // 1.1 and the opacity about 0.85.
            _pulseAnimation = new Animation();
            _pulseAnimation.Add(0, 0.5, animation1);
            _pulseAnimation.Add(0, 0.5, animation3);
            _pulseAnimation.Add(0.5, 1, animation2);
            _pulseAnimation.Add(0.5, 1, animation4);
        }

        protected override void OnPropertyChanged (string propertyName = null)
        {
            base.OnPropertyChanged (propertyName);
            // The pulse starts or stops only when the ShowPulseAnimation bindable property
            // changes.
            if (propertyName == ShowPulseAnimationProperty.PropertyName)
            {
                if (ShowPulseAnimation)
                {
                    // The finished callback always returns true, so the 1500 ms cycle repeats
                    // until AbortAnimation is called with the same name.
                    _pulseAnimation.Commit(this, HotspotPulseAnimationName, 16, 1500, Easing.Linear, null, () => true);
                }
                else
                {
                    this.AbortAnimation(HotspotPulseAnimationName);
                }
            }
        }

        private void HotspotTapped_OnClicked(object sender, EventArgs e)
        {
            if (IsSelected)
            {
                DeselectHotspot();
            }
            else
            {
                SelectHotspot();
            }

            // The selection is flipped before the event is raised, so handlers already see the new
            // IsSelected value.
            HotspotTapped?.Invoke(this, EventArgs.Empty);
        }

        private void HotspotLabelTapped_OnClicked(object sender, EventArgs e)
        {
            if (IsSelected)
            {
                HotspotLabelTapped?.Invoke(this, EventArgs.Empty);
            }
        }

        public void SelectHotspot()
        {
            _essentials.BeginInvokeOnMainThread(() =>
            {
                // Stops the pulse so it does not keep overwriting the body's scale and opacity
                // while they are animated back to 1.
                this.AbortAnimation(HotspotPulseAnimationName);

                IsSelected = true;

                // Fired without awaiting. All four animations run in parallel: the body returns to
                // full size and opacity in 100 ms, while the outline fades and grows in over 300
                // ms.
                Task.Run(async () =>
                {
                    await Task.WhenAll(
                        HotspotPinBody.ScaleTo(1, 100),
                        HotspotPinBody.FadeTo(1, 100),
                        HotspotPinOutline.FadeTo(1, 300, Easing.SinOut),
                        HotspotPinOutline.ScaleTo(1, 300, Easing.SinOut));
                });
            });
        }

        public void DeselectHotspot()
        {
            _essentials.BeginInvokeOnMainThread(() =>
            {
                this.AbortAnimation(HotspotPulseAnimationName);

                IsSelected = false;

                // The reset happens instantly, with no animation. The pulse is not restarted here,
                // even if ShowPulseAnimation is still true.
                HotspotPinBody.Scale = 1;
                HotspotPinOutline.Scale = 0;
                HotspotPinOutline.Opacity = 0;
            });
        }
    }
}
