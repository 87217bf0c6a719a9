using Xamarin.Forms;

namespace AlmeTix.Shared.Plp
{
    /// <summary>
    /// Quick filters show as pictures with a title when UseImages is set (QuickFiltersView sets it
    /// when every filter of the list has a picture), otherwise as pills.
    /// </summary>
    public class QuickFilterDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate ImageTemplate { get; set; }

        public DataTemplate PillTemplate { get; set; }

        public bool UseImages { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container) =>
            UseImages ? ImageTemplate : PillTemplate;
    }
}
