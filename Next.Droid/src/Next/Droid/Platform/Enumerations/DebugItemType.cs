namespace Next.Droid.Platform.Enumerations
{
    /// <summary>
    /// Row kinds of the debug settings list: a section divider, a plain option, and the two rows
    /// that ask for input (a deep link to publish, an item code to open).
    /// </summary>
    public enum DebugItemType
    {
        DebugOption,
        Divider,
        PublishDeepLink,
        PdpItemCode
    }
}
