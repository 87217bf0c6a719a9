namespace AlmeTix.Shared.Enumerations
{
    /// <summary>
    /// Font weights; each weight has an italic form, and CompressedMedium stands alone.
    /// </summary>
    public enum ValvaVexFontWeight
    {
        Regular,
        RegularItalic,
        Thin,
        ThinItalic,
        Light,
        LightItalic,
        Medium,
        MediumItalic,
        Bold,
        BoldItalic,
        Black,
        BlackItalic,
        CompressedMedium,
    }
}
