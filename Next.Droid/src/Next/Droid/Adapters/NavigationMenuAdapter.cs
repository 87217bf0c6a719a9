/*
 * Feeds an ExpandableListView with a two-level menu built from the Departments list. Each
 * Department is a group whose header row shows its name in upper case, and each of its Categories
 * is a child row showing the category name. Row views are inflated from the two row layouts only
 * when the list offers no recycled view to reuse.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Java.Lang;
using System;
using System.Collections.Generic;
using AlmeTix.Shared.Helpers;
using AlmeTix.Shared.Models;

namespace Next.Droid.Adapters
{
    class NavigationMenuAdapter : BaseExpandableListAdapter
    {
        private LayoutInflater inflator;
        private Context context;

        /// <summary>
        /// Setting this list changes GroupCount and every child count together, but nothing here
        /// tells the list to redraw after it is replaced.
        /// </summary>
        public List<Department> Departments { get; set; } = new List<Department>();
        public override int GroupCount => Departments.Count;
        public override bool HasStableIds => false;

        public NavigationMenuAdapter(Context context)
        {
            this.context = context;
            this.inflator = context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
        }

        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            return null;
        }

        public override long GetChildId(int groupPosition, int childPosition)
        {
            return 1;
        }

        public override int GetChildrenCount(int groupPosition)
        {
            // Indexes Departments directly, so groupPosition must lie within 0 to Count - 1.
            return Departments[groupPosition].Categories.Count;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            // Reuses the recycled row when one is given. Inflating with attachToRoot false leaves
            // attaching the row to the list itself.
            convertView = convertView ?? inflator.Inflate(Resource.Layout.navigation_list_child_row, parent, false);
            convertView.FindViewById<TextView>(Resource.Id.listTitle).Text = this.Departments[groupPosition].Categories[childPosition].Name;
            return convertView;
        }

        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return null;
        }

        public override long GetGroupId(int groupPosition)
        {
            return 1;
        }

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            convertView = convertView ?? inflator.Inflate(Resource.Layout.navigation_list_header_row, parent, false);
            // ToUpper uses the current culture, so header casing follows the device locale.
            convertView.FindViewById<TextView>(Resource.Id.lblListHeader).Text = this.Departments[groupPosition].Name.ToUpper();
            return convertView;
        }

        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return true;
        }


    }
}
