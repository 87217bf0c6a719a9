/*
 * Non-generic fragment base that lets view models be attached as plain objects.
 */
using AndroidX.Fragment.App;

namespace AlmeTix.Android.Views;

public abstract class BaseTPFragment : Fragment
{
    public abstract void AttachViewModelObject(object viewModelObject);
}
