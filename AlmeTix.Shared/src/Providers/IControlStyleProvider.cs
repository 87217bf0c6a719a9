/*
 * Looks up ControlStyle objects by identifier, typed as the requested subtype. TryGetStyle reports
 * through its bool result whether a value was produced.
 */
using AlmeTix.Shared.Models.Styles;

namespace AlmeTix.Shared.Providers
{
    public interface IControlStyleProvider
    {
        T GetStyle<T>(string styleId)
            where T : ControlStyle;

        bool TryGetStyle<T>(string styleId, out T value)
            where T : ControlStyle;
    }
}
