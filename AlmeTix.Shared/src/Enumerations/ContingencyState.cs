/*
 * NoIssue is zero, so a default state reads as NoIssue.
 */
namespace AlmeTix.Shared.Enumerations
{
    public enum ContingencyState
    {
        NoIssue,
        NoInternet,
        ForcedContingency,
        FullOutage,
        Redirection
    }
}
