/*
 * Three alert kinds; SignInRegister is zero, the default value.
 */
namespace AlmeTix.Shared.Enumerations
{
    public enum AlertType
    {
        SignInRegister,
        FavouritesFull,
        Error,
    }
}
