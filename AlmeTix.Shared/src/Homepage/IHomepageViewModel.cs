/*
 * Gives the homepage a title, change notifications and a read-only list of storefront view models
 * for its content.
 */
using System.Collections.Generic;
using System.ComponentModel;
using AlmeTix.Shared.CmsStorefront;
using AlmeTix.Shared.Core;


namespace AlmeTix.Shared.Homepage
{
    public interface IHomepageViewModel : IHasTitle, INotifyPropertyChanged
    {
        IReadOnlyList<ICmsStorefrontViewModel> CmsStorefrontViewModels { get; }
    }
}
