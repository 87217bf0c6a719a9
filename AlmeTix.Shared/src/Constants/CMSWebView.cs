/*
 * Holds JavaScript snippets, minimum content heights and URL pieces for CMS pages shown in a web
 * view.
 */
namespace AlmeTix.Shared.Constants
{
    public class CMSWebView
    {
        //Javascript 
        public const string CMSDocumentOffsetHeightJS = "document.body.scrollHeight;";
        public const int CMSMinimumHomepageContentHeight = 5500;
        public const int CMSiPadMinimumHomepageContentHeight = 4000;
        /// <summary>
        /// Swapping each .hp-btn-invert element for its deep clone drops listeners added through
        /// addEventListener, because cloneNode does not copy them.
        /// </summary>
        public const string CMSRemoveHoverEffectJS = "$('.hp-btn-invert').each(function(){var e=$(this)[0],n=e.cloneNode(!0);e.parentNode.replaceChild(n,e)});";

        //Url generation
        public const string CmsUrlRelativePath = "/service/fragment/next/";
        /// <summary>
        /// The {0} slot takes a page id, so formatting with CmsPageId gives pageId=root; the
        /// parameter part is the percent-encoded form of {"displayMode":"mobile"}.
        /// </summary>
        public const string CmsHtmlUrlRelativePathSuffix = "/params;view=webview;pageId={0};parameter=%7B%22displayMode%22%3A%22mobile%22%7d;";
        public const string CmsPageId = "root";

        //Api Parameters
        public const string MASId = "MASId";

        //IDs
        public const string StoreLocatorStorefrontPageId = "store-locator";
    }
}
