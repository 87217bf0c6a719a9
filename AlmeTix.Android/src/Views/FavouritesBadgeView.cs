using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.ViewModels.ShoppingListViewModels;
using Xamarin.Forms.Platform.Android;
using App = Android.App;

namespace AlmeTix.Android.Views
{
    /// <summary>
    /// Shows the favourites count on the favourites tab in the same badge as the bag's, and hides
    /// it when there are none.
    /// </summary>
    public class FavouritesBadgeView : FrameLayout
    {
        readonly App.Activity _currentActivity;
        readonly FavouritesBadgeViewModel _viewModel;
        readonly TextView _badgeTextView;

        public FavouritesBadgeView(Context context, FavouritesBadgeViewModel viewModel, App.Activity currentActivity, IControlStyleProvider controlStyleProvider) : base(context)
        {
            Inflate(Context, Context.Resources.GetIdentifier("bag_badge", "layout", Context.PackageName), this);
            _badgeTextView = FindViewById<TextView>(Context.Resources.GetIdentifier("notificationsBadgeTextView", "id", Context.PackageName));
            _badgeTextView?.Background?.SetColorFilter(new PorterDuffColorFilter(controlStyleProvider.GetStyle<TabBarControlStyle>("TabBar").BagBadgeColor.ToAndroid(), PorterDuff.Mode.SrcIn));

            _currentActivity = currentActivity;
            _viewModel = viewModel;
            _viewModel.PropertyChanged += ViewModel_PropertyChanged;
            ShowCount(_viewModel.ItemCount);
        }

        void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(_viewModel.ItemCount))
            {
                var itemCount = _viewModel.ItemCount;
                _currentActivity?.RunOnUiThread(() => ShowCount(itemCount));
            }
        }

        void ShowCount(int itemCount)
        {
            if (_badgeTextView == null)
            {
                return;
            }

            _badgeTextView.Visibility = itemCount == 0 ? ViewStates.Invisible : ViewStates.Visible;
            _badgeTextView.Text = itemCount.ToString();
        }
    }
}
