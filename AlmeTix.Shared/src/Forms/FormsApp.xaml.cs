/*
 * Builds the Xamarin.Forms application object once, lazily through the default IoC container, and
 * fills its resources in the constructor. Fonts for every weight are added first, then extra font
 * families for each weight, then the color and style dictionaries are merged in. Afterwards
 * several pages and views are created on a background task and discarded.
 */
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.DependencyInjection;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Pages.BrandsDirectory;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Resources;
using Xamarin.Forms;

namespace AlmeTix.Shared.Forms
{
    public partial class FormsApp : Application
    {
        private static FormsApp s_current;
        /// <summary>
        /// The first read builds the app with Ioc.Default and caches it in s_current; later reads
        /// return that instance.
        /// </summary>
        public static FormsApp Singleton => s_current ?? (s_current = DependencyInjectionExtensions.Construct<FormsApp>(Ioc.Default));

        public FormsApp(IFontProvider fontProvider, IColorResources colorResources, System.Lazy<IStyleResources> styleResources)
        {
            InitializeComponent();

            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Application.SetHandleControlUpdatesOnMainThread(On<Xamarin.Forms.PlatformConfiguration.iOS>(), true);

            AddFonts(fontProvider);
            AddAdditionalFonts(fontProvider);
            AddColors(colorResources);
            // Value is read here, so the lazy style resources are created only after fonts and
            // colors are already in Resources.
            AddStyles(styleResources.Value);
            // Warmup runs on a pool thread, and the constructor does not wait for it.
            Task.Run(Warmup);
        }

        private void Warmup()
        {
            _ = new BrandsDirectoryPage();
            _ = new BrandListView();
            _ = new CharacterSelectorView();
            _ = new DepartmentView();
            _ = new LogosView();
        }

        private void AddFonts(IFontProvider fontProvider)
        {
            foreach (var value in System.Enum.GetValues(typeof(Enumerations.ValvaVexFontWeight)))
            {
                Resources.AddFont(fontProvider, (Enumerations.ValvaVexFontWeight)value);
            }
        }

        private void AddAdditionalFonts(IFontProvider fontProvider)
        {
            // With no FontPaths, no extra families are added; otherwise each key is used as a
            // family name with every weight.
            if (fontProvider.FontPaths is null)
                return;

            foreach (var family in fontProvider.FontPaths.Keys)
            {
                foreach (var value in System.Enum.GetValues(typeof(Enumerations.ValvaVexFontWeight)))
                {
                    Resources.AddAdditionalFontFamily(fontProvider, (Enumerations.ValvaVexFontWeight)value, family);
                }
            }
        }

        private void AddColors(IColorResources colorResources)
            => Resources.MergedDictionaries.Add((ResourceDictionary)colorResources);

        private void AddStyles(IStyleResources styleResources)
            => Resources.MergedDictionaries.Add((ResourceDictionary)styleResources);
    }
}
