/*
 * Generic fragment base that inflates a layout supplied by the subclass and binds a typed view
 * model. AttachViewModelObject casts a plain object to TViewModel and hands it to AttachViewModel.
 * AttachViewModel stores it and, when the view model raises property changes, routes them to
 * ViewModel_PropertyChanged for subclasses to override.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;

namespace AlmeTix.Android.Views;

public abstract class BaseTPFragment<TViewModel> : BaseTPFragment where TViewModel : class
{
    /// <summary>
    /// Binded ViewModel
    /// </summary>
    public TViewModel ViewModel { get; private set; }

    /// <summary>
    /// Layout that the fragment will use
    /// </summary>
    protected abstract int LayoutResource { get; }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        // Passing false leaves attaching the view to the container up to the fragment manager.
        var view = inflater.Inflate(LayoutResource, container, false);

        return view;
    }

    public override void AttachViewModelObject(object viewModelObject)
    {
        // An object of another type throws InvalidCastException here.
        AttachViewModel((TViewModel)viewModelObject);
    }

    /// <summary>
    /// Attaches the ViewModel to this fragment.
    /// </summary>
    /// <param name="viewModel">The ViewModel.</param>
    /// <exception cref="ArgumentNullException">If viewModel is null.</exception>
    public virtual void AttachViewModel(TViewModel viewModel)
    {
        if (viewModel == null)
        {
            throw new ArgumentNullException(nameof(viewModel));
        }

        ViewModel = viewModel;

        if(ViewModel is INotifyPropertyChanged npc)
        {
            npc.PropertyChanged += ViewModel_PropertyChanged;
        }
    }

    protected virtual void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
    }
}
