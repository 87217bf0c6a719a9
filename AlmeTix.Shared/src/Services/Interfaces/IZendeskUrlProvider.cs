/*
 * Supplies the Zendesk URL as a string through one parameterless method.
 */
namespace AlmeTix.Shared.Services.Interfaces
{
    public interface IZendeskUrlProvider
    {
        string GetZendeskUrl();
    }
}
