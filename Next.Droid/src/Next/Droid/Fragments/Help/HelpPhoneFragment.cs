/*
 * Shows help topics as an accordion: each topic becomes a tappable row in a vertical layout, and
 * tapping one inserts a list of its sections just below it, with at most one topic open at a time.
 * LoadData builds the rows from the view model's HelpTopics and reopens the topic matching
 * SelectedHelpTopicId, and a watcher set in OnStart reruns it when HelpTopics changes. Row click
 * handlers are attached in OnResume and detached in OnPause, and LoadData attaches them itself
 * only while the fragment is resumed. selectedGroupIndex and topicViews are the shared state:
 * topicViews holds only the row views, so its indices stay fixed while an open detail view shifts
 * later children of the layout by one.
 */
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using TelmeZo.Enumerations;
using TelmeZo.Extensions;
using TelmeZo.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using TinyMessenger;
using AlmeTix.Shared;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using Next.Droid.Adapters.Help;
using AlmeTix.Shared.Messages.Analytics;

namespace Next.Droid.Fragments.Help
{
    /// <summary>
    /// Help Fragment for Phone
    /// </summary>
    public class HelpPhoneFragment : HelpBaseFragment
    {
        // <summary>
        /// The analytics service
        /// </summary>
        private readonly IAnalyticsService _analyticsService = Ioc.Default.GetRequiredService<IAnalyticsService>();

        /// <summary>
        /// The message hub
        /// </summary>
        private readonly ITinyMessengerHub _messageHub = Ioc.Default.GetRequiredService<ITinyMessengerHub>();

        /// <summary>
        /// The translation provider
        /// </summary>
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();

        private LinearLayout lstHelpTopics;
        private LinearLayout loaderLayout;
        private List<View> topicViews = new List<View>();
        private HelpTopicSectionsAdapter adapter;

        /// <summary>
        /// Index in topicViews of the open topic, or null when none is open; its detail view sits
        /// at this index plus one among lstHelpTopics' children.
        /// </summary>
        private int? selectedGroupIndex;

        protected override int LayoutResource => Resource.Layout.fragment_help;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            this.inflater = inflater;
            var
            view = base.OnCreateView(inflater, container, savedInstanceState);
            lstHelpTopics = view.FindViewById<LinearLayout>(Resource.Id.lstHelpTopics);
            loaderLayout = view.FindViewById<LinearLayout>(Resource.Id.loaderLayout);
            LoadData();

            var activity = this.Activity;
            return view;
        }

        public override void OnStop()
        {
            base.OnStop();
            ToolbarController?.ToggleToolbarScrolling(false);
            ToolbarController?.RemoveToolbarTitleText();
        }

        public override void OnStart()
        {
            base.OnStart();
            ToolbarController?.ToggleToolbarScrolling(true);
            ToolbarController?.AddToolbarTitleText(_translationProvider.Translate("Customer Service"));
            // Rebuilds the rows whenever HelpTopics is set to a non-null list, which also drops
            // any open detail view and reopens the preselected topic.
            ViewModel.WatchProperty(nameof(ViewModel.HelpTopics), () =>
            {
                if (ViewModel.HelpTopics != null)
                    LoadData();
            });
        }

        public override void OnResume()
        {
            base.OnResume();
            // Restores the handlers removed in OnPause, so rows respond to taps only between
            // resume and pause.
            topicViews.ForEach(v => v.Click += topicView_Click);
            ToolbarController?.UpdateCogVisibility(false);
            ToolbarController?.UpdateBellButtonVisibility(false,false);
            ToolbarController?.UpdateOrderTrackingVisibility(false);
            ToolbarController?.AddToolbarTitleText(_translationProvider.Translate("Customer Service"));
           TrackTopicScreenName();
        }

        private void TrackTopicScreenName()
        {
            Dictionary<string, string> properties = new Dictionary<string, string>();
            // Sends the view model's SelectedHelpTopicId, or an empty string when it is null;
            // tapping a row does not change this id.
            properties.Add("CustomerServiceDescription", ViewModel.SelectedHelpTopicId ?? string.Empty);
            _messageHub.PublishMessage(new AnalyticsMessage("CustomerService", properties));
        }

        public override void OnPause()
        {
            topicViews.ForEach(v => v.Click -= topicView_Click);
            base.OnPause();
        }

        void LoadData()
        {
            // The rows and the list are both reset here, so the HelpTopics watcher rebuilds
            // a single set of rows.
            lstHelpTopics.RemoveAllViews();
            selectedGroupIndex = null;
            topicViews = new List<View>();
            if (ViewModel.HelpTopics != null)
            {

                foreach (var topic in ViewModel.HelpTopics)
                {
                    // Inflated without attaching so it can be added explicitly below; while
                    // building, no detail view is open, so each row's child index equals its index
                    // in topicViews.
                    var topicView = inflater.Inflate(Resource.Layout.view_help_topic, lstHelpTopics, false);

                    TextView labelName = topicView.FindViewById<TextView>(Resource.Id.labelName);
                    ImageView arrowImageView = topicView.FindViewById<ImageView>(Resource.Id.rotative_arrow);

                    labelName.Text = topic.Name;
                    arrowImageView.SetImageResource(Resource.Drawable.right_arrow);
                    topicViews.Add(topicView);
                    // Attached right away only while resumed; otherwise OnResume attaches it.
                    if (IsResumed)
                        topicView.Click += topicView_Click;
                    lstHelpTopics.AddView(topicView);
                } 
                loaderLayout.Visibility = ViewStates.Gone;
                // Runs after all rows exist, because OpenGroup inserts the detail view relative to
                // a row's position.
                SetSelectedGroup(ViewModel.SelectedHelpTopicId);
            }
        }

        protected void topicView_Click(object sender, EventArgs e)
        {
            int? selectedGroup = selectedGroupIndex;

            TrackTopicScreenName();

            // close previously selected idGroup
            if (selectedGroup != null)
            {
                // Closing first removes the old detail view, so child indices match topicViews
                // again before OpenGroup inserts at index plus one.
                CloseGroup((int)selectedGroup);
            }

            // open or close current selection
            int selectedIndex = topicViews.IndexOf((View)sender);
            // Example: with topic 2 open, tapping row 2 closes it and it stays closed; tapping row
            // 4 closes 2, then opens 4 with its detail inserted as child 5.
            if (selectedGroup != selectedIndex)
            {
                OpenGroup(selectedIndex);
            }
        }

        private void OpenGroup(int currentOpenGroup)
        {
            if (ViewModel?.HelpTopics?.Count > 0)
            {
                View newView = inflater.Inflate(Resource.Layout.view_help_topic_detail, lstHelpTopics,
                                false);
                ListView sectionsList = newView.FindViewById<ListView>(Resource.Id.listDetail);
                // The adapter shows the Sections of the topic at this index, so HelpTopics and
                // topicViews must be in the same order.
                adapter = new HelpTopicSectionsAdapter(Activity, ViewModel.HelpTopics[currentOpenGroup].Sections);
                sectionsList.Adapter = adapter;

                // Placed directly after the topic's row; this relies on no other detail view being
                // open.
                lstHelpTopics.AddView(newView, currentOpenGroup + 1);
                RotateArrow(currentOpenGroup, 0,90);
                selectedGroupIndex = currentOpenGroup;
            }
        }

        private void CloseGroup(int groupIndex)
        {
            // Precondition: this group's detail view is the child right after its row, as
            // OpenGroup placed it.
            lstHelpTopics.RemoveViewAt(groupIndex + 1);
            RotateArrow(groupIndex, 90,0);
            selectedGroupIndex = null;
        }

        private void RotateArrow(int arrowIndex, float startAngle, float endAngle)
        {
            var arrowImage = topicViews[arrowIndex].FindViewById<ImageView>(Resource.Id.rotative_arrow);

            // The pivot is given as fractions of the arrow image's own size; FillAfter keeps the
            // end angle after the 200 ms run, so an open topic's arrow stays turned 90 degrees.
            using (var rotateAnimation = new RotateAnimation(startAngle, endAngle, Dimension.RelativeToSelf, (float)0.13461538, Dimension.RelativeToSelf, (float)0.40625))
            {
                rotateAnimation.Duration = 200L;
                rotateAnimation.Interpolator = new LinearInterpolator();
                rotateAnimation.FillAfter = true;
                arrowImage.StartAnimation(rotateAnimation);
            }
        }

        private void SetSelectedGroup(string helpTopicId)
        {
            // No match, including a null id, leaves every topic closed.
            var helpTopic = ViewModel.HelpTopics.FirstOrDefault(x => x.Id == helpTopicId);
            if (helpTopic != null)
            {
                var selectedTopicIndex = ViewModel.HelpTopics.IndexOf(helpTopic);
                OpenGroup(selectedTopicIndex);
            }
        }
    }
}
