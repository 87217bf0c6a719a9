/*
 * Fills the how-to-measure row. The constructor resolves the title, main image and instruction
 * container from the inflated item, styles the title, then populates everything once, so later
 * binds do not change it. The main image follows the same Glide pattern as the hero image: it is
 * shown on success and hidden with a transparent image on failure or when no URL is given. Each
 * instruction becomes a freshly inflated row with a numbered circular bullet and combined text,
 * appended in list order to a vertical LinearLayout. String style keys pick entries from the
 * injected style applicators and provider.
 */
using System;
using Android.Graphics;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Bumptech.Glide;
using Bumptech.Glide.Load;
using Square.OkHttp3;
using AlmeTix.Android.AndroidInterfaceImplementations;
using AlmeTix.Android.Controls;
using AlmeTix.Android.Helpers;
using AlmeTix.Android.Providers;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared.Models.SizeGuide;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;

namespace Next.Droid.Adapters.SizingGuide
{
    public class SizingGuideHowToMeasureViewHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder
    {
        /// <summary>
        /// These row fields are reassigned on every loop iteration, so after setup they hold only
        /// the last instruction's views.
        /// </summary>
        private View howToMeasureInstructionView;

        private ImageView howToMeasureCountImageView;
        private TextView howToMeasureCountTextView;
        private TextView howToMeasureContentTextView;

        private readonly LinearLayout howToMeasureInstructionsContainer;
        private readonly ResizableImageView howToMeasureMainImageView;
        private readonly TextView howToMeasureTitleTextView;
        private readonly LayoutInflater howToMeasureInstructionLayoutInflater;

        private readonly IAndroidLabelStyleApplicator labelStyleApplicator;
        private readonly IAndroidViewStyleApplicator viewStyleApplicator;
        private readonly IControlStyleProvider styleProvider;

        public SizingGuideHowToMeasureViewHolder(View parent, HowToMeasure howToMeasure, IAndroidLabelStyleApplicator labelStyleApplicator, IAndroidViewStyleApplicator viewStyleApplicator, IControlStyleProvider styleProvider) : base(parent)
        {
            this.labelStyleApplicator = labelStyleApplicator;
            this.viewStyleApplicator = viewStyleApplicator;
            this.styleProvider = styleProvider;

            howToMeasureMainImageView = parent.FindViewById<ResizableImageView>(Resource.Id.HowToMeasureMainImageView);
            howToMeasureTitleTextView = parent.FindViewById<TextView>(Resource.Id.HowToMeasureTitle);
            howToMeasureInstructionsContainer = parent.FindViewById<LinearLayout>(Resource.Id.HowToMeasureInstructionsContainer);

            // Built once from the item's context and reused for every instruction row.
            howToMeasureInstructionLayoutInflater = LayoutInflater.From(parent.Context);

            this.labelStyleApplicator.ApplyStyle(howToMeasureTitleTextView, "SizingGuideHowToMeasureTitle");

            SetUpUI(howToMeasure);
        }

        private void SetUpUI(HowToMeasure howToMeasure)
        {
            // Set in code so that instruction rows stack top to bottom.
            howToMeasureInstructionsContainer.Orientation = Orientation.Vertical;

            labelStyleApplicator.SetText(howToMeasureTitleTextView, "SizingGuideHowToMeasureTitle", howToMeasure.Header);

            if (howToMeasure?.ImageUrl != null)
            {
                GenericGlideRequestListener genericGlideRequestListener = new GenericGlideRequestListener();

                genericGlideRequestListener.SuccesAction = new Action(() =>
                {
                    this.howToMeasureMainImageView.Visibility = ViewStates.Visible;
                });

                genericGlideRequestListener.FailedAction = new Action(() =>
                {
                    this.howToMeasureMainImageView.Visibility = ViewStates.Gone;
                    this.howToMeasureMainImageView.SetImageResource(Android.Resource.Color.Transparent);
                });

                // An empty URL passes the null check above but skips loading here, which leaves
                // the image's visibility as the layout set it. A destroyed activity also skips the
                // Glide call.
                if (!string.IsNullOrEmpty(howToMeasure?.ImageUrl) && !Xamarin.Essentials.Platform.CurrentActivity.IsDestroyed)
                {

                    Glide.With(Xamarin.Essentials.Platform.CurrentActivity)
                        .Load(howToMeasure?.ImageUrl)
                        .Listener(genericGlideRequestListener)
                        .Into(this.howToMeasureMainImageView);
                }
            }

            else
            {
                this.howToMeasureMainImageView.Visibility = ViewStates.Gone;
                this.howToMeasureMainImageView.SetImageResource(Android.Resource.Color.Transparent);
            }


            foreach (var measureInstruction in howToMeasure.Instructions)
            {

                // Inflated with a null root, so the row is not attached yet and gets the
                // container's default layout parameters when it is added below.
                howToMeasureInstructionView = howToMeasureInstructionLayoutInflater.Inflate(Resource.Layout.item_how_to_measure_instruction_collection_view_cell, null);

                howToMeasureCountImageView = howToMeasureInstructionView.FindViewById<ImageView>(Resource.Id.HowToMesureCountImageView);
                howToMeasureCountTextView = howToMeasureInstructionView.FindViewById<TextView>(Resource.Id.HowToMeasureCountTextView);
                howToMeasureContentTextView = howToMeasureInstructionView.FindViewById<TextView>(Resource.Id.HowToMeasureContentText); 

                // Styling is posted so it runs after the bullet has been measured, because
                // MeasuredWidth is 0 before layout. Using half the width as the corner radius
                // turns a square bullet into a circle; for example, a bullet 48 px wide gets a
                // radius of 24.
                howToMeasureCountImageView.Post(new RunnableAction<ImageView>(imageView =>
                {
                    var countViewCircleStyle = styleProvider.GetStyle<ViewControlStyle>("SizingGuideHowToMeasureBullet");
                    countViewCircleStyle.CornerRadius = new Xamarin.Forms.CornerRadius(imageView.MeasuredWidth / 2);

                    viewStyleApplicator.ApplyStyle(imageView, countViewCircleStyle);

                }, howToMeasureCountImageView));

                // Shows the instruction's own Index value, not its position in the list.
                howToMeasureCountTextView.Text = measureInstruction.Index.ToString();
                // A null Title or Description interpolates as empty text. For example, Title
                // "Chest" with no Description gives "Chest " with a trailing space.
                howToMeasureContentTextView.Text = $"{measureInstruction?.Title} {measureInstruction?.Description}";


                labelStyleApplicator.ApplyStyle(howToMeasureCountTextView, "SizingGuideHowToMeasureBulletNumber");

                // Rows are appended in list order and the container is never cleared first, which
                // works because SetUpUI is called only from the constructor.
                howToMeasureInstructionsContainer.AddView(howToMeasureInstructionView);
            }
        }

    }
}
