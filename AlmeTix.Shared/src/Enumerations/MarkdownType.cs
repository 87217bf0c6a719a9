/*
 * Markdown kinds; None is zero, so a default value means None.
 */
namespace AlmeTix.Shared.Enumerations
{
    public enum MarkdownType
    {
        None,
        Permanent,
        Temporary,
        Sale,
        Clearance,
        Vip,
    }
}
