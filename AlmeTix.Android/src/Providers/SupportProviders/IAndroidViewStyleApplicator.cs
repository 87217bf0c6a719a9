using Android.Views;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;

namespace AlmeTix.Android.Providers.SupportProviders
{
    public interface IAndroidViewStyleApplicator : IControlStyleApplicator<View, ViewControlStyle>
    {
    }
}
