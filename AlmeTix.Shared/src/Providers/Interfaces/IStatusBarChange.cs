/*
 * Sets the status bar's text colour, with isDarkContent choosing the dark variant when true.
 */
namespace AlmeTix.Shared.Providers.Interfaces
{
    public interface IStatusBarChange
    {
        void SetStatusBarTitleColor(bool isDarkContent);
    }
}
