using AlmeTix.Shared.Providers;

namespace AlmeTix.Android.Multiselect
{
    /// <summary>
    /// The texts of the multiselect list; the options themselves are handed to the fragment.
    /// </summary>
    public class MultiselectViewModel
    {
        private readonly ITranslationProvider _translationProvider;

        public MultiselectViewModel(ITranslationProvider translationProvider)
        {
            _translationProvider = translationProvider;
        }

        public string DoneButtonText => _translationProvider.Translate("Done");
    }
}
