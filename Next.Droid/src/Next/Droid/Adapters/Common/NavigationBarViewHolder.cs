/*
 * View holder for one department tab in the primary navigation bar. The constructor applies
 * horizontal text padding and sends each click to the callback along with the toggled selection
 * state and the current adapter position. Update sets the label text, automation id, style, colour
 * and background for a department. The text colour is the department's own TextColor when it
 * parses; otherwise it comes from the selected style for a selected or highlighted tab, and is
 * white for any other tab.
 */
using System;

using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using Android.Widget;

using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;

using Microsoft.Extensions.DependencyInjection;

using TelmeZo.Models;

using AlmeTix.Android.Controls;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;

using Xamarin.Forms.Platform.Android;

namespace Next.Droid.Adapters.Common
{
    public class NavigationBarViewHolder : RecyclerView.ViewHolder
    {
        /// <summary>
        /// Set only by Update, so a click reports the opposite of the state last bound.
        /// </summary>
        private bool isSelected;
        private readonly ConstraintLayout layout;
        private readonly TextView departmentName;
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly IControlStyleProvider styleProvider = Ioc.Default.GetRequiredService<IControlStyleProvider>();

        public NavigationBarViewHolder(View itemView, int textPadding, Action<bool, int> onClick) : base(itemView)
        {
            layout = itemView.FindViewById<ConstraintLayout>(Resource.Id.root_layout);
            departmentName = itemView.FindViewById<TextView>(Resource.Id.department_name);
            departmentName.SetPadding(textPadding, 0, textPadding, 0);

            itemView.Click += (s, e) =>
            {
                // AdapterPosition is read at click time, so it gives the holder's current position
                // rather than the position it had when bound.
                onClick(!isSelected, AdapterPosition);
            };
        }

        public void Update(AlmeTix.Shared.Models.Department department, bool selected, bool highlighted = false)
        {
            // A highlighted tab draws like a selected one but keeps isSelected false, so clicking
            // it reports true.
            bool bold = selected || highlighted;

            isSelected = selected;
            Color textColor;
            if (!string.IsNullOrWhiteSpace(department.TextColor))
            {
                try
                {
                    // For example "#FF0000" parses. An unrecognized string throws, and the catch
                    // falls back to the style colour.
                    textColor = Color.ParseColor(department.TextColor);
                }
                catch(Exception)
                {
                    textColor = GetTextColor(bold);
                }
            }
            else
            {
                textColor = GetTextColor(bold);
            }

            departmentName.SetViewIdResourceName(department.AutomationId);
            departmentName.Text = department.GetDisplayNameForPrimaryNav().ToUpper();
            // SetTextColor runs after ApplyStyle, so the colour chosen above is the last one set
            // on the label.
            _labelStyleApplicator.ApplyStyle(departmentName, "PrimaryNavTitleStyle");
            departmentName.SetTextColor(textColor);

            // With no outline provider the view has no outline to cast an elevation shadow.
            layout.OutlineProvider = null;
            layout.SetBackgroundResource(bold ? Resource.Drawable.bg_navnbar_departmentnavbar_highlighted : Resource.Drawable.bg_navnbar_departmentnavbar_normal);
        }

        /// <summary>
        /// The parameter receives the bold flag from Update, not the isSelected field.
        /// </summary>
        private Color GetTextColor(bool isSelected)
        {
            var titleStyle = styleProvider.GetStyle<LabelControlStyle>("PrimaryNavTitleSelectedStyle");
            return isSelected ? titleStyle.TextColor.Value.ToAndroid() : Color.White;
        }
    }
}
