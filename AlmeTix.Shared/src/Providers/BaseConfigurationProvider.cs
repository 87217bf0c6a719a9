/*
 * Abstract base giving derived configuration providers two protected mode flags.
 */
namespace AlmeTix.Shared.Providers
{
    public abstract class BaseConfigurationProvider
    {
        protected BaseConfigurationProvider() { }

        #region Properties


        /// <summary>
        /// Both flags always return false.
        /// </summary>
        protected bool IsDebugMode => false;
        protected bool IsTestMode => false;

        #endregion
    }
}
