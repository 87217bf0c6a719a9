/*
 * Declares image preloading, cache invalidation and task cancellation. One preload variant passes
 * a float and caller-supplied data to a success callback.
 */
namespace AlmeTix.Shared.Services.Interfaces
{
	public interface IImageService
    {
		void ExecuteCancelPendingTasks();

		void ExecutePreloadImage(string imageUrl);

        void ExecuteInvalidateCache();

        void ExecutePreloadImageWithDataSuccess<T>(string imageUrl, int padding, T callBackDataObject, System.Action<float, T> successAction);
    }
}
