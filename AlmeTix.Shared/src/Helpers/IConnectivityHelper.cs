/*
 * Exposes one argument-free boolean check of the device's LTE status.
 */
namespace AlmeTix.Shared.Helpers
{
    public interface IConnectivityHelper
    {
        bool CheckLTEStatus();
    }
}
