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
        /// <summary>
        /// Named by role rather than stroke: the brand's body text and first-level heading faces.
        /// </summary>
        Normal,
        Heading1,
    }
}
