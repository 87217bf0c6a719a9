using System;
using Xamarin.Forms;

namespace AlmeTix.Shared.CollectInStore
{
    public partial class CollectInStoreView : ContentView
    {
        public CollectInStoreView()
        {
            InitializeComponent();
        }

        void CollectInStore_Loaded(System.Object sender, System.EventArgs e)
        {
            // Only an Entry sender takes focus; any other sender is ignored.
            var entry = sender as Entry;
            if (entry != null) entry.Focus();
        }
    }
}
