namespace TelmeZo.Enumerations
{
    /// <summary>
    /// A store's kind by its store type id, which picks its map pin; 0 is no type (no filter chosen).
    /// </summary>
    public enum StoreType
    {
        UNKNOWN,
        AllStore,
        Fashion,
        Home,
        Clerance
    }
}
