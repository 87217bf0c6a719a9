/*
 * Builds the view from its XAML markup, supplies a label template for address lines bound to each
 * listed item, and gives keyboard focus to the sender when it is an Entry.
 */
using System;
using Xamarin.Forms;

namespace AlmeTix.Shared.CollectInStore
{
    public partial class CollectInStoreView : ContentView
    {
        private Grid LoadingSpinnerGrid;

        public CollectInStoreView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// One line of a store's address, as StoreDetailsRow.StoreDetails lists them.
        /// </summary>
        private object LoadStoreDetailLineTemplate()
        {
            var line = new Label { TextColor = (Color)FindResource("PrimaryTextColor") };
            // The "." path binds the label's text to the item itself.
            line.SetBinding(Label.TextProperty, ".");
            return line;
        }

        void CollectInStore_Loaded(System.Object sender, System.EventArgs e)
        {
            // Senders that are not an Entry become null here, so no focus is set for them.
            var entry = sender as Entry;
            if (entry != null) entry.Focus();
        }
    }
}
