/*
 * Lets a view model ask its picker for a value: when the bound GiftCardOptionsComponentViewModel
 * raises GetValueEvent, an empty selection is set to the first option and ValueOptionPicker gets
 * focus.
 */
using System;
using Xamarin.Forms;

namespace AlmeTix.Shared.Pdp
{
    public partial class GiftCardOptionsView : ContentView
    {
        private GiftCardOptionsComponentViewModel _viewModel;

        public GiftCardOptionsView()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Detach from the previous view model first, so an old context no longer reaches this
            // view.
            if (_viewModel != null)
            {
                _viewModel.GetValueEvent -= GetValueEventHandler;
            }
            // A context of any other type becomes null, leaving nothing subscribed.
            _viewModel = BindingContext as GiftCardOptionsComponentViewModel;
            if (_viewModel != null)
            {
                _viewModel.GetValueEvent += GetValueEventHandler;
            }
        }

        private void GetValueEventHandler(object sender, EventArgs e)
        {
            if (_viewModel.SelectedOption == null)
            {
                // So default it in that case
                if (_viewModel?.ValueOptions.Count > 0)
                {
                    _viewModel.SelectedOption = _viewModel.ValueOptions[0];
                }
            }
            // Focus runs even when no option could be chosen.
            ValueOptionPicker.Focus();
        }
    }
}
