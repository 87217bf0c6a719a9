namespace AlmeTix.Shared.Services.Interfaces
{
    /// <summary>
    /// The logged in user's profile as IUserProfileService keeps it; a brand may store a derived
    /// profile (IUserProfileService&lt;T&gt;).
    /// </summary>
    public class UserProfile
    {
    }
}
