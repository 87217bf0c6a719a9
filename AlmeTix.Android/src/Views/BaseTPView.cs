using Android.Content;
using Android.Widget;
using AlmeTix.Shared.Services.Interfaces;
using FrameLayout = Android.Widget.FrameLayout;

namespace AlmeTix.Android.Views;

/// <summary>
/// Base (abstract) view class to interface all TP Views.
/// This allows a view to be instantiated in a dynamic way.
/// </summary>
public abstract class BaseTPView : FrameLayout
{
    /// <summary>
    /// Layout that the view will use
    /// </summary>
    protected abstract int LayoutResource { get; }

    /// <summary>
    /// Non-generic base, so views can be created and given a view model without knowing its type.
    /// </summary>
    protected BaseTPView(Context context) : base(context)
    {
    }

    public abstract void AttachViewModelObject(object viewModelObject);

    /// <summary>
    /// A hook for subclasses that runs after construction; it does nothing by default.
    /// </summary>
    public virtual void Initialize()
    {
    }
}
