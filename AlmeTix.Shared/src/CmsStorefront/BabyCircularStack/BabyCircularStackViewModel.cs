using System.Collections.Generic;
using System.Windows.Input;
using AlmeTix.Shared.CmsContent.Module;

namespace AlmeTix.Shared.CmsStorefront.BabyCircularStack
{
    /// <summary>
    /// A circular stack module as its view binds it: the title over the circles, its items and
    /// what a tap on an item does.
    /// </summary>
    public class BabyCircularStackViewModel : ICmsStorefrontViewModel
    {
        public BabyCircularStackViewModel(ICmsModule module, ICommand itemTappedCommand)
        {
            CollectionTitle = module.CollectionTitle;
            Items = module.Items;
            ItemTappedCommand = itemTappedCommand;
        }

        public string CollectionTitle { get; }
        public IReadOnlyList<CmsModuleItem> Items { get; }
        public ICommand ItemTappedCommand { get; }
    }
}
