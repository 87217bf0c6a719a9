/*
 * Keeps a label showing how many characters remain for a gift card message, recomputed when the
 * page appears and on every edit; it also passes help-button clicks to the help popup and moves
 * focus to the address picker.
 */
using System;
using AlmeTix.Shared.Providers.Interfaces;
using Xamarin.Forms;

namespace AlmeTix.Shared.GiftCards
{
    public partial class GiftCardDetailsSelectorPage : ContentPage
    {
        private readonly IStringProvider _stringProvider;

        /// <summary>
        /// Used only to work out the shown count; past 300 characters that count goes negative.
        /// </summary>
        private const int MessageMaxCharacters = 300;

        public GiftCardDetailsSelectorPage(
            IStringProvider stringProvider)
        {
            _stringProvider = stringProvider;

            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Runs on every appearance, so the label matches the editor's current text.
            InitialiseValues();
        }

        private void InitialiseValues()
        {
            UpdateCharactersRemainingText();
        }

        private void HelpButton_OnClicked(object sender, EventArgs e)
        {
            HelpPopupPresenter.ShowHelp(sender);
        }

        private void MultipleAddressesFound_Clicked(object sender, EventArgs e)
        {
            MultipleAddressesFoundPicker.Focus();
        }

        private void MessageEditor_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateCharactersRemainingText();
        }
        
        private void UpdateCharactersRemainingText()
        {
            // A null editor or text counts as 0; for example, 120 typed characters gives 300 - 120
            // = 180 in the provider's format string.
            CharactersRemainingLabel.Text = string.Format(_stringProvider.PdpEvoucherCharactersRemainingText,
                MessageMaxCharacters - (MessageEditor?.Text?.Length ?? 0));
        }
    }
}
