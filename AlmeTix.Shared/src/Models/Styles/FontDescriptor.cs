namespace AlmeTix.Shared.Models.Styles
{
    /// <summary>
    /// One font face: the file Android loads (FontPath, with FontFamilyName after '#') and the
    /// PostScript name iOS asks for.
    /// </summary>
    public class FontDescriptor
    {
        public FontDescriptor(string fontPath, string fontPostScriptName, string fontFamilyName)
        {
            FontPath = fontPath;
            FontPostScriptName = fontPostScriptName;
            FontFamilyName = fontFamilyName;
        }

        public string FontPath { get; }
        public string FontPostScriptName { get; }
        public string FontFamilyName { get; }
    }
}
