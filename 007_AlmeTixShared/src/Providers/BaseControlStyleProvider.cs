using System.Collections.Generic;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Resources;

namespace AlmeTix.Shared.Providers
{
    public partial class BaseControlStyleProvider : IControlStyleProvider
    {
        #region Fields

        /// <summary>
        /// The reference cannot be reassigned, but entries can still be added or replaced; each key
        /// holds one style.
        /// </summary>
        private readonly IDictionary<string, ControlStyle> _items;

        #endregion

        #region Dependencies

        /// <summary>
        /// Get-only, so these can only be assigned while the provider is constructed.
        /// </summary>
        protected PlatformType PlatformType { get; }
        protected IdiomType IdiomType { get; }
        protected IFontProvider FontProvider { get; }
        protected IColorResources ColorResources { get; }

        #endregion
    }
}
