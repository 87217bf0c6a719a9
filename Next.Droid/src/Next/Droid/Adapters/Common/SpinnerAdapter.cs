/*
 * Spinner adapter that draws every dropdown entry in the primary text colour.
 */
using Android.Content;
using Android.Content.Res;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using System.Collections.Generic;

namespace Next.Droid.Adapters.Common
{
    public class SpinnerAdapter : ArrayAdapter<string>
    {
       private List<int> disabledSizesList = new List<int>();

        public SpinnerAdapter(Context context, int textViewResourceId, IList<string> objects) 
        : base(context, textViewResourceId, objects)
        {
        }

        /// <summary>
        /// base.GetDropDownView may reuse convertView, so the text colour is set on each call.
        /// </summary>
        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            View view = base.GetDropDownView(position, convertView, parent);

            // Relies on the item layout holding a TextView with the platform text1 id; otherwise
            // textview is null.
            TextView textview = view.FindViewById<TextView>(Android.Resource.Id.Text1);

            ColorStateList color = ContextCompat.GetColorStateList(Context, Resource.Color.primary_text);

            textview.SetTextColor(color);
            return view;
        }

        public override bool IsEnabled(int position)
        {
           return disabledSizesList.Contains(position) ? false : true ;
        }
    }
}
