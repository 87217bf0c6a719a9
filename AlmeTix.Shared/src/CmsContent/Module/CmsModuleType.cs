/*
 * Lists the kinds of CMS module; Undefined is zero, so a default-initialised value never reads as
 * a real module.
 */
namespace AlmeTix.Shared.CmsContent.Module
{
    public enum CmsModuleType
    {
        Undefined = 0,
        /// <summary>
        /// Later members take implicit values from 1 upward, so reordering or inserting members
        /// changes their numbers.
        /// </summary>
        Teaser, 
        BabyCircularStack, 
        HorizontalService, 
        VerticalService, 
        BrandsAnimator,
        ButtonList,
        Text,
        KeepMeInTheLoop,
        BeInTheKnow,
        OnScreenAdvert,
        Albevio,
        SaleEventBanner,
        BannerAccordion,
        ThreeStep,
        SocialBar,
        CategoryBar,
        Footer
    }
}
