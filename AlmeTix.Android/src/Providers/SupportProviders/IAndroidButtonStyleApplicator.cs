using Android.Widget;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;

namespace AlmeTix.Android.Providers.SupportProviders
{
    public interface IAndroidButtonStyleApplicator : IControlStyleApplicator<Button, ButtonControlStyle>
    {
    }
}
