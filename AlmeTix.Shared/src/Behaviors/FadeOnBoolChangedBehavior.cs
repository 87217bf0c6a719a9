using System.Threading.Tasks;
using Xamarin.Forms;

namespace AlmeTix.Shared.Behaviors
{
    /// <summary>
    /// When ShouldFade turns true the view fades out and back in, then ShouldFade is set false
    /// again (two-way, so the view model's flag is cleared). OptionalVisibility only carries the
    /// bound value; the fade does not read it.
    /// </summary>
    public class FadeOnBoolChangedBehavior : Behavior<View>
    {
        private const uint HalfFadeLength = 150;
        private View _view;

        public static readonly BindableProperty ShouldFadeProperty = BindableProperty.Create(nameof(ShouldFade), typeof(bool), typeof(FadeOnBoolChangedBehavior), false,
            BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) => ((FadeOnBoolChangedBehavior)bindable).OnShouldFadeChanged((bool)newValue));

        public static readonly BindableProperty OptionalVisibilityProperty = BindableProperty.Create(nameof(OptionalVisibility), typeof(bool?), typeof(FadeOnBoolChangedBehavior), null, BindingMode.TwoWay);

        public bool ShouldFade
        {
            get => (bool)GetValue(ShouldFadeProperty);
            set => SetValue(ShouldFadeProperty, value);
        }

        public bool? OptionalVisibility
        {
            get => (bool?)GetValue(OptionalVisibilityProperty);
            set => SetValue(OptionalVisibilityProperty, value);
        }

        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            _view = bindable;
        }

        protected override void OnDetachingFrom(View bindable)
        {
            _view = null;
            base.OnDetachingFrom(bindable);
        }

        private async void OnShouldFadeChanged(bool shouldFade)
        {
            if (!shouldFade || _view is null)
                return;
            await _view.FadeTo(0, HalfFadeLength);
            await (_view?.FadeTo(1, HalfFadeLength) ?? Task.CompletedTask);
            ShouldFade = false;
        }
    }
}
