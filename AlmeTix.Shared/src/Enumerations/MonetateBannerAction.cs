/*
 * Banner actions; ViewProduct is zero, so a default value reads as ViewProduct.
 */
namespace AlmeTix.Shared.Enumerations
{
    public enum MonetateBannerAction
    {
        ViewProduct,
        NextCreditWebPage,
        OtherWebPage,
        Link,
        NextCredit,
        StartBrariTraApplication
    }
}
