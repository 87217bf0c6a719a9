using System.Threading.Tasks;
using AlmeTix.Shared.Services;
using AlmeTix.Shared.Services.Interfaces;

namespace NorvaVio.Shared.Services
{
    /// <summary>
    /// Keeps the logged in user's profile in the user account storage, so it lasts between app
    /// starts and goes with the account. No stored profile means logged out.
    /// </summary>
    public class UserProfileService<T> : IUserProfileService<T>, IUserProfileSetupService where T : UserProfile
    {
        private const string UserProfileKey = "UserProfile";

        private readonly IKeyValueStorageService _keyValueStorageService;

        public UserProfileService(IKeyValueStorageService keyValueStorageService)
        {
            _keyValueStorageService = keyValueStorageService;
        }

        public T UserProfile { get; private set; }

        UserProfile IUserProfileService.UserProfile => UserProfile;

        public async Task InitAsync()
        {
            UserProfile = await _keyValueStorageService.UserAccountGetAsync<T>(UserProfileKey, null).ConfigureAwait(false);
        }

        /// <summary>
        /// A profile of another type than T, or null, logs out.
        /// </summary>
        public async Task SaveAsync(UserProfile userProfile)
        {
            if (userProfile is not T profile)
            {
                await ClearAsync().ConfigureAwait(false);
                return;
            }

            await _keyValueStorageService.UserAccountInsertAsync(UserProfileKey, profile).ConfigureAwait(false);
            UserProfile = profile;
        }

        public async Task ClearAsync()
        {
            await _keyValueStorageService.UserAccountRemoveAsync(UserProfileKey).ConfigureAwait(false);
            UserProfile = null;
        }
    }
}
