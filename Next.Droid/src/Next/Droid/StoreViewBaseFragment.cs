/*
 * Base fragment whose ShowView and HideView switch the root view between visible and gone, with a
 * constructor flag stored for subclasses.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AlmeTix.Shared.Forms;

namespace Next.Droid
{
    public class StoreViewBaseFragment : Fragment
    {
        protected bool hidden;

        public StoreViewBaseFragment(bool hidden = false)
        {
            this.hidden = hidden;
        }
        
        public void ShowView()
        {
            View.Visibility = ViewStates.Visible;
        }

        public void HideView()
        {
            // Gone removes the view from layout space as well as hiding it.
            View.Visibility = ViewStates.Gone;
        }
    }
}
