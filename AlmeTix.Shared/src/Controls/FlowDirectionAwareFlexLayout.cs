/*
 * Lays children right-to-left under RTL by setting Direction to RowReverse, and to Row otherwise,
 * on construction and after every property change.
 */
using System.Runtime.CompilerServices;
using AlmeTix.Shared.Extensions;
using Xamarin.Forms;

namespace AlmeTix.Shared.Controls
{
    public class FlowDirectionAwareFlexLayout : FlexLayout
    {
        public FlowDirectionAwareFlexLayout()
        {
            UpdateDirection();
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            UpdateDirection();
        }

        private void UpdateDirection()
        {
            // Queued on the main thread, so Direction updates after the change that triggered it
            // has returned.
            Device.BeginInvokeOnMainThread(() =>
            {
                Direction = this.IsRtl() ? FlexDirection.RowReverse : FlexDirection.Row;
            });
        }
    }
}
