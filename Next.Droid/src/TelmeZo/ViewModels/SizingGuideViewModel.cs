/*
 * Holds one size guide's data and turns it into an ordered list of display elements for a table
 * view. InitializeSizingGuide copies the guide into bindable properties, BuildElementList flattens
 * them into indexed elements, and GetCellToScrollTo maps an anchor id back to one of those
 * indexes. Separately, LoadSizingGuide picks which web page to open and hands its address to
 * LoadCallback, and NavRemovalScripts gives JavaScript that hides site navigation on the loaded
 * page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo.Services.Interfaces;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.SizeGuide;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;

namespace TelmeZo.ViewModels
{
    public class SizingGuideViewModel : BaseViewModel
    {
        /// <summary>
        /// Hides the top navigation and footer only when the page address contains 'zendesk'; the
        /// empty catch keeps a missing element from raising a page error.
        /// </summary>
        private const string RemoveZendeskHeaderScript =
            "try { if (window.location.href.indexOf('zendesk') > -1) { document.getElementsByClassName('topnav')[0].style.display = 'none'; document.getElementsByClassName('next-modern-footer')[0].style.display = 'none'; } } catch { }";

        /// <summary>
        /// Runs on every page, with no address check.
        /// </summary>
        private const string RemovePlatformModernisationHeaderScript =
            "try { document.getElementById('platform_modernisation_header').style.display = 'none'; } catch { }";

        /// <summary>
        /// This script and the next hide the same two elements, each only on pages whose address
        /// contains its own host fragment.
        /// </summary>
        private const string RemoveLordeTroHeaderScript =
            "try { if (window.location.href.indexOf('lordetro.') > -1) { document.getElementById('nav-headers').style.display = 'none'; document.getElementById('nav-headers-spacer').style.display = 'none'; } } catch { }";

        private const string RemoveBravanexHeaderScript =
            "try { if (window.location.href.indexOf('bravanex.') > -1) { document.getElementById('nav-headers').style.display = 'none'; document.getElementById('nav-headers-spacer').style.display = 'none'; } } catch { }";

        /// <summary>
        /// Joined with spaces so one injection runs all four; each is its own try statement, so one
        /// failing does not stop the rest.
        /// </summary>
        public static readonly string NavRemovalScripts =
            RemoveZendeskHeaderScript +
            " " +
            RemovePlatformModernisationHeaderScript +
            " " +
            RemoveLordeTroHeaderScript +
            " " +
            RemoveBravanexHeaderScript;


        public delegate void UrlLoadFunction(string url);

        /// <summary>
        /// Resolved from the default container when the object is built, so these services must
        /// already be registered or construction throws.
        /// </summary>
        private readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();

        private readonly IAppValueProvider _valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();

        private readonly ICatalogueService _catalogueService = Ioc.Default.GetRequiredService<ICatalogueService>();

        private bool valid;

        private HowToMeasure measureInstructions;

        private BrandLogo logo;

        private IList<SizeGuideLinks> links;

        private IList<SizeGuideSwitch> switches;

        private IList<SizeGuideTable> sizeGuideTables;

        /// <summary>
        /// Must be set before LoadSizingGuide, which calls it without a null check.
        /// </summary>
        public UrlLoadFunction LoadCallback { get; set; }

        /// <summary>
        /// Null until BuildElementList runs and replaced on each call to it.
        /// </summary>
        public SizingGuideTableElementList sizeGuideElementList { get; set; }

        public Department TargetDept { get; set; }
        public string ViewTitle { get; set; }
        
        public bool Valid
        {
            get => valid;
            set => RaiseAndUpdate(ref valid, value);
        }
        
        public IList<SizeGuideLinks> Links
        {
            get => links;
            set => RaiseAndUpdate(ref links, value);
        }
        
        public HowToMeasure MeasureInstructions
        {
            get => measureInstructions;
            set => RaiseAndUpdate(ref measureInstructions, value);
        }
        
        public BrandLogo Logo
        {
            get => logo;
            set => RaiseAndUpdate(ref logo, value);
        }
        
        public IList<SizeGuideSwitch> Switches
        {
            get => switches;
            set => RaiseAndUpdate(ref switches, value);
        }
        
        public IList<SizeGuideTable> SizeGuideTables
        {
            get => sizeGuideTables;
            set => RaiseAndUpdate(ref sizeGuideTables, value);
        }

        public SizingGuideViewModel()
        {
            ScreenName = "Sizing Guide";
            PixelScreenName = "sizingguide";
        }

        /// <summary>
        /// Strips every '#' from the anchor (for example "#abc" becomes "abc") and returns the
        /// TableIDNumber of the last element whose LinkId matches, or 0 if none does. Call only
        /// after BuildElementList, because the foreach needs a non-null list.
        /// </summary>
        public int GetCellToScrollTo(string index)
        {
            var indexToReturn = 0;
            var workingIndexString = index.Replace("#", "");
            foreach (var element in sizeGuideElementList?.Elements)
            {
                element?.LinkId();
                if (element?.LinkId() != workingIndexString) continue;
                indexToReturn = element.TableIDNumber;
            }
            return indexToReturn;
        }

        public void LoadSizingGuide()
        {
            // Precedence is: storefront fallback flag, then a GB country, then an English
            // language, then the native help page. A missing help URL is passed on as an empty
            // string.
            if (_valueProvider.UseSizingGuideStorefrontFallback)
            {
                LoadCallback(_catalogueService.GetCMSPageIdUrl("sizeguide"));
            }
            else if (_clientSession?.Country?.CountryCode.Equals("gb", StringComparison.OrdinalIgnoreCase) == true)
            {
                LoadCallback("https://zendesk.retailer.example/hc/en-gb/sections/4406804235153-Product-Information");
            }
            else if ((_clientSession?.Country?.SelectedLanguage?.LanguageCode)?.Contains("en",StringComparison.OrdinalIgnoreCase) == true)
            {
                LoadCallback(_clientSession?.Country?.HelpUrlEnglishLanguage ?? "");
            }
            else
            {
                LoadCallback(_clientSession?.Country?.HelpUrlNativeLanguage ?? "");
            }
        }

        public void InitializeSizingGuide(SizingGuide sizingGuide)
        {
            // A null guide counts as invalid. When the guide is invalid, the other properties keep
            // whatever values they had before.
            Valid = sizingGuide?.Valid ?? false;
            if (Valid)
            {
                Links = sizingGuide?.Links;
                MeasureInstructions = sizingGuide?.MeasureInstructions;
                Logo = sizingGuide?.Logo;
                Switches = sizingGuide?.Switches;
                // The first switch is selected by default. This changes the switch object shared
                // with the passed guide.
                var firstSwitch = Switches?.ElementAtOrDefault(0);
                if (firstSwitch != null)
                {
                    firstSwitch.Selected = true;
                }
                SizeGuideTables = sizingGuide?.SizeGuideTables;
            }
        }

        /// <summary>
        /// Reads the backing fields filled by InitializeSizingGuide, so that call should come
        /// first.
        /// </summary>
        public void BuildElementList(bool isError = false)
        {
            sizeGuideElementList = new SizingGuideTableElementList();

            if (isError)
            {
                // Error mode yields a single Error element at index 0 and nothing else.
                var elementErrorMessage = new SizingGuideTableElement(SizingGuideElementType.Error, 0);
                sizeGuideElementList?.Elements?.Add(elementErrorMessage);
                return;
            }

            // Indexes are assigned in sequence, so positions shift with what is present. With a
            // logo, switches and links, and two tables, the order is logo 0, switches 1, tables 2
            // and 3, instructions 4. Without the logo, the tables start at 1.
            var currentIndex = 0;
            if (logo != null)
            {
                var elementLogo =  new SizingGuideTableElement(SizingGuideElementType.Logo, currentIndex) { Logo = logo };
                sizeGuideElementList?.Elements?.Add(elementLogo);
                currentIndex++;
            }
            // The combined row is added only when both links and switches are non-null.
            if (links != null && switches != null)
            {
                var elementSwitchesLinks = new SizingGuideTableElement(SizingGuideElementType.SwitchesLinks, currentIndex) { Switches = switches, links = links };
                sizeGuideElementList?.Elements.Add(elementSwitchesLinks);
                currentIndex++;
            }

            if (sizeGuideTables != null)
            {
                foreach (var sizeGuideTable in sizeGuideTables)
                {
                    var elementTable = new SizingGuideTableElement(SizingGuideElementType.Table, currentIndex)
                        {sizeGuideTables = sizeGuideTable};
                    sizeGuideElementList?.Elements?.Add(elementTable);
                    currentIndex++;
                }
            }

            // Instructions always come last, so the index is not advanced after them.
            if (measureInstructions != null)
            {
                var elementMeasureInstructions  = new SizingGuideTableElement(SizingGuideElementType.Instructions, currentIndex)
                {
                    measureInstructions = measureInstructions
                };
                sizeGuideElementList?.Elements?.Add(elementMeasureInstructions);
            }
        }
    }
}
