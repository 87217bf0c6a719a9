using System.Threading.Tasks;

namespace AlmeTix.Shared.Services.Interfaces
{
    /// <summary>
    /// Provides a handle to the logged in user profile, if available.
    /// </summary>
    public interface IUserProfileService
    {
        /// <summary>
        /// Get the profile for the logged in user, if available. Otherwise will return null.
        /// </summary>
        UserProfile UserProfile { get; }

        /// <summary>
        /// Saves the user to peristent storage and changes current login state.
        /// </summary>
        Task SaveAsync(UserProfile userProfile);
    }

    /// <summary>
    /// Typed view of the profile; the covariant T lets an IUserProfileService of a derived profile
    /// be used where one of a base profile is expected.
    /// </summary>
    public interface IUserProfileService<out T> : IUserProfileService where T : UserProfile
    {
        /// <summary>
        /// Get the profile for the logged in user, if available. Otherwise will return null.
        /// </summary>
        new T UserProfile { get; }
    }

    /// <summary>
    /// Lifecycle side of the profile service: InitAsync loads the profile and ClearAsync returns to
    /// the logged out state.
    /// </summary>
    public interface IUserProfileSetupService : IUserProfileService
    {
        /// <summary>
        /// Initialises the service to handle the data.
        /// </summary>
        /// <returns>Awaitable task.</returns>
        Task InitAsync();

        /// <summary>
        /// Resets to the logged out state.
        /// </summary>
        /// <returns>Awaitable task.</returns>
        Task ClearAsync();
    }
}
