using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace AlmeTix.Shared.Controls
{
    /// <summary>
    /// A ContentPresenter that keeps its content's layout direction: it takes the FlowDirection of
    /// the content it presents, so content that sets its own direction is not laid out in the
    /// template's.
    /// </summary>
    public class RtlSafeContentPresenter : ContentPresenter
    {
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == ContentProperty.PropertyName && Content != null)
            {
                FlowDirection = Content.FlowDirection;
            }
        }
    }
}
