using System;
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Android.Widget;
using AlmeTix.Android.Views;
using AlmeTix.Shared.LingeriePass;

namespace AlmeTix.Android.Multiselect
{
    /// <summary>
    /// A tick list of the lingerie pass lifestyles laid over the options page. Done writes the
    /// ticks into the lifestyles, reports them through UpdateLifestylesList and closes the list.
    /// </summary>
    public class MultiselectFragment : BaseTPFragment<MultiselectViewModel>
    {
        private readonly List<CheckBox> _checkBoxes = new List<CheckBox>();

        public Action<List<LingeriePassLifestyle>> UpdateLifestylesList { get; set; }

        public List<LingeriePassLifestyle> LingeriePassLifestyles { get; set; }

        protected override int LayoutResource => Resource.Layout.multiselect_fragment;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            var options = view.FindViewById<LinearLayout>(Resource.Id.MultiselectOptions);
            _checkBoxes.Clear();
            foreach (var lifestyle in LingeriePassLifestyles ?? new List<LingeriePassLifestyle>())
            {
                var checkBox = new CheckBox(Context) { Text = lifestyle.Title, Checked = lifestyle.Selected };
                options.AddView(checkBox);
                _checkBoxes.Add(checkBox);
            }

            var doneButton = view.FindViewById<Button>(Resource.Id.MultiselectDoneButton);
            doneButton.Text = ViewModel?.DoneButtonText;
            doneButton.Click += DoneButton_Click;

            return view;
        }

        private void DoneButton_Click(object sender, EventArgs e)
        {
            if (LingeriePassLifestyles != null)
            {
                for (int i = 0; i < _checkBoxes.Count && i < LingeriePassLifestyles.Count; i++)
                {
                    LingeriePassLifestyles[i].Selected = _checkBoxes[i].Checked;
                }

                UpdateLifestylesList?.Invoke(LingeriePassLifestyles);
            }

            ParentFragmentManager.BeginTransaction()
                .SetCustomAnimations(Resource.Animation.abc_slide_in_bottom, Resource.Animation.abc_slide_out_bottom)
                .Remove(this)
                .Commit();
        }
    }
}
