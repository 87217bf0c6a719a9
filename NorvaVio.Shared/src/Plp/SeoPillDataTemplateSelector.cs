using Xamarin.Forms;

namespace NorvaVio.Shared.Plp
{
    /// <summary>
    /// Сelector  для разметки тайла с Seo-посадочными
    /// </summary>
    public class SeoPillDataTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Разметка шапки тайла
        /// </summary>
        public DataTemplate HeaderTemplate { get; set; }
        
        
        /// <summary>
        /// Разметка одного элемента тайла
        /// </summary>
        public DataTemplate ItemTemplate { get; set;}
        
        
        /// <summary>
        /// A null item stands for the header slot, and any non-null item gets the link item layout.
        /// This pairs with the null that SeoPillOptionsConverter puts at index 0.
        /// </summary>
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item != null)
            {
                return this.ItemTemplate;
            }
            return this.HeaderTemplate;
        }
	}
}
