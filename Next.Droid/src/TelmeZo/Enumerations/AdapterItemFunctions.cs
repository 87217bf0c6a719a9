namespace TelmeZo.Enumerations
{
    /// <summary>
    /// What a list adapter must do after its items changed: build the list anew, or show one
    /// added item.
    /// </summary>
    public enum AdapterItemFunctions
    {
        Initialize,
        Add
    }
}
