/*
 * Size dropdown adapter that hides the last string, paints entries containing "sold out" red and
 * disables them once they have been shown.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using System.Collections.Generic;

namespace Next.Droid.Adapters.Common
{
    public class SizeSpinnerAdapter : ArrayAdapter<string>
    {
       /// <summary>
       /// Positions marked sold out by GetDropDownView; IsEnabled reads it, so a row is only
       /// disabled after its dropdown view has been built.
       /// </summary>
       private List<int> disabledSizesList = new List<int>();

        public SizeSpinnerAdapter(Context context, int textViewResourceId, IList<string> objects) 
        : base(context, textViewResourceId, objects)
        {
        }

        public override int Count
        {
            get
            {
               
                int count = base.Count;

                // Reports one fewer than the list when non-empty, so five strings give four rows
                // and the last is never shown; zero stays zero.
                return count <= 0 ? count : count - 1;
            }
        }
    
        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {

            View view = base.GetDropDownView(position, convertView, parent);

            TextView textview = view.FindViewById<TextView>(Android.Resource.Id.Text1);

            // The match ignores case, so "Sold Out" counts too; base.GetDropDownView may recycle
            // convertView, so the colour is reset on every call.
            if (textview.Text.ToLower().Contains("sold out"))
            {
                if (!disabledSizesList.Contains(position))
                {
                    disabledSizesList.Add(position);
                }

                textview.SetTextColor(Color.Red);
                return view;
            }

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
