/*
 * Numbers the product description sections explicitly from 0 to 11, so each member's integer value
 * stays fixed even if members are reordered.
 */
namespace AlmeTix.Shared.Pdp
{
    public enum DescriptionField
    {
        ToneOfVoice = 0,
        Multibuy = 1,
        Measurements = 2,
        WashingInstructions = 3,
        Composition = 4,
        CountryOfOrigin = 5,
        CareInstructions = 6,
        CompositionData = 7,
        TermsAndConditions = 8,
        ProductInformationList = 9,
        Logos = 10,
        Links = 11
    }
}
