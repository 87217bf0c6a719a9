using System.ComponentModel;
using Android.Content;
using Android.OS;
using static Android.App.ActionBar;
using System;
using Android.Views;

namespace AlmeTix.Android.Views;

/// <summary>
/// The base view class to share common UI elements from iOS & Android
/// </summary>
/// <typeparam name="TViewModel">ViewModel for the Shared UI element</typeparam>
public abstract class BaseTPView<TViewModel> : BaseTPView
{
    /// <summary>
    /// Binded ViewModel
    /// </summary>
    public TViewModel ViewModel { get; private set; }

    protected BaseTPView(Context context) : base(context)
    {
        // This calls the abstract LayoutResource from the base constructor, before the derived
        // class's constructor has run, so that property must not depend on fields it sets.
        Inflate(Context, LayoutResource, this);
    }

    public override void AttachViewModelObject(object viewModelObject)
    {
        // Throws InvalidCastException when the object is not a TViewModel.
        AttachViewModel((TViewModel)viewModelObject);
    }

    /// <summary>
    /// Attaches the ViewModel to this view.
    /// </summary>
    /// <param name="viewModel">The ViewModel.</param>
    public virtual void AttachViewModel(TViewModel viewModel)
    {
        if (viewModel == null)
        {
            throw new ArgumentNullException(nameof(viewModel));
        }

        ViewModel = viewModel;

        // Handlers add up: attaching the same or another model again does not remove the earlier
        // subscription.
        if (ViewModel is INotifyPropertyChanged npc)
        {
            npc.PropertyChanged += ViewModel_PropertyChanged;
        }
    }

    protected virtual void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {

    }
}
