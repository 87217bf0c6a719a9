/*
 * Binds one row of a country picker, drawn either as a country entry or as a letter heading, into
 * a recycled item view. UpdateUI is the entry point. It clears the old flag, loads a resized flag
 * with Glide, cross-fades the selection outline when the country's selection differs from the
 * state kept in the indicator's Tag, and then styles the row as a heading or as a country
 * depending on BaseUrl. ShowSelectedLanguage reads the country stored by UpdateUI, and UpdateUI
 * hides the language line, so ShowSelectedLanguage has to be called after UpdateUI for its text to
 * stay visible.
 */
using System;
using System.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using Bumptech.Glide;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Models.International;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Resources;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Android;
using AColor = Android.Graphics.Color;

namespace Next.Droid.Adapters.International;

public class CountrySelectorViewHolder : RecyclerView.ViewHolder
{
    private TextView countryNameTextView;
    private TextView languageTextView;
    private ImageView selectionIndicatorImageView;
    /// <summary>
    /// This is the indicator's background. UpdateUI runs it forward or backward, and the bool in
    /// the indicator's Tag records which end it was last sent to.
    /// </summary>
    private TransitionDrawable transitionDrawableOutline;
    private Android.Widget.ImageView flagFFimageView { get; set; }
    private View countryDivider, topCountryLetterDivider, bottomCountryLetterDivider;
    private Country country;
    private Android.Content.Context context;
    /// <summary>
    /// These services are resolved from Ioc.Default when the holder is constructed, and
    /// GetRequiredService throws if one is not registered.
    /// </summary>
    private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
    private readonly IColorResources _colorResources = Ioc.Default.GetRequiredService<IColorResources>();
    private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
    private readonly IPixelDipConverterProvider _pixelDipConverterProvider = Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();
    private readonly AlmeTix.Shared.ImageManagement.IAkamaiImageryHelper _akamaiImageryHelper = Ioc.Default.GetRequiredService<AlmeTix.Shared.ImageManagement.IAkamaiImageryHelper>();

    public CountrySelectorViewHolder(View itemView, Android.Content.Context context) : base(itemView)
    {
        flagFFimageView = itemView.FindViewById<ImageView>(Resource.Id.flagFFimageView);
        countryNameTextView = itemView.FindViewById<TextView>(Resource.Id.countryNameTextView);
        selectionIndicatorImageView = itemView.FindViewById<ImageView>(Resource.Id.selectionIndicatorImageView);
        languageTextView = itemView.FindViewById<TextView>(Resource.Id.languageTextView);
        countryDivider = itemView.FindViewById<View>(Resource.Id.countryDivider);
        topCountryLetterDivider = itemView.FindViewById<View>(Resource.Id.topCountryLetterDivider);
        bottomCountryLetterDivider = itemView.FindViewById<View>(Resource.Id.bottomCountryLetterDivider);
        // The Tag starts false, which matches a transition drawable that has not been started.
        // UpdateUI flips the Tag together with each transition so the outline state follows the
        // holder when it is recycled.
        selectionIndicatorImageView.Tag = false;
        // This cast throws if the layout gives the indicator a background that is not a
        // TransitionDrawable.
        transitionDrawableOutline = (TransitionDrawable)selectionIndicatorImageView.Background;
        // With cross-fade on, the first layer fades out while the second fades in, instead of the
        // second layer being drawn over the first.
        transitionDrawableOutline.CrossFadeEnabled = true;
        // This lets code that only has the view get back to its holder.
        itemView.Tag = this;
        this.context = context;         
    }

    public void UpdateUI(Country country, bool shouldShowDivider)
    {
        // The language line is hidden on every bind so a recycled row does not keep another
        // country's language text.
        languageTextView.Visibility = ViewStates.Gone;
        this.country = country;
        // The previous flag is cleared before the new load so a recycled row does not show the old
        // flag while Glide fetches.
        ReleaseImage();

        if (country != null)
        {
            // The resized URL, at size 60, is written back into the Country model itself.
            country.FlagImgUrl = _akamaiImageryHelper.Resize(country.FlagImgUrl, 60);
            Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Load(country.FlagImgUrl).Into(flagFFimageView);
            countryNameTextView.Text = country.Name;

            //Switch for Outline Transition Animation
            bool outlineState = (bool)selectionIndicatorImageView.Tag;
            // For example, a selected country bound to a row whose Tag is false runs a 120 ms
            // forward fade and sets the Tag to true. Binding the same selected country again finds
            // the Tag already true, so nothing animates. A deselected country on a true Tag
            // reverses the fade.
            if (country.Selected && !outlineState)
            {
                transitionDrawableOutline.StartTransition(120);
                selectionIndicatorImageView.Tag = true;
            }
            if (!country.Selected && outlineState)
            {
                transitionDrawableOutline.ReverseTransition(120);
                selectionIndicatorImageView.Tag = false;
            }
        }

        // Entries without a BaseUrl get heading styling, and the others get country styling.
        if (country.BaseUrl is null)
            SetItemUIForDivider();
        else
            SetItemUIForCountry(country);


        // The divider is set in both directions because the holder may still carry the visibility
        // from its last bind.
        if(shouldShowDivider)
            countryDivider.Visibility = ViewStates.Visible;
        else
            countryDivider.Visibility = ViewStates.Gone;


    }

    /// <summary>
    /// Heading styling shows both letter dividers, hides the flag and the indicator, and pads the
    /// text by 11 dp vertically and 8 dp horizontally, converted to pixels.
    /// </summary>
    private void SetItemUIForDivider()
    {
        topCountryLetterDivider.Visibility = ViewStates.Visible;
        bottomCountryLetterDivider.Visibility = ViewStates.Visible;
        selectionIndicatorImageView.Visibility = ViewStates.Gone;
        flagFFimageView.Visibility = ViewStates.Gone;

        countryNameTextView.SetTextColor(new AColor(ContextCompat.GetColor(context, Next.Droid.Resource.Color.DarkGrey)));
        _labelStyleApplicator.ApplyStyle(countryNameTextView, "CountrySelectorHeadingLabel");
        ItemView.SetBackgroundColor(new AColor(ContextCompat.GetColor(context, Next.Droid.Resource.Color.LightMainBkg)));

        int verticalPadding = _pixelDipConverterProvider.GetPixelFromDips(11);
        int horizontalPadding = _pixelDipConverterProvider.GetPixelFromDips(8);
        countryNameTextView.SetPadding(horizontalPadding, verticalPadding, horizontalPadding, verticalPadding);
    }

    /// <summary>
    /// This undoes each change the heading path makes (dividers, visibility, background, padding)
    /// because the same holder may have shown a heading before. The label style then depends on
    /// Selected.
    /// </summary>
    private void SetItemUIForCountry(Country country)
    {
        if (country is null)
            return;

        topCountryLetterDivider.Visibility = ViewStates.Gone;
        bottomCountryLetterDivider.Visibility = ViewStates.Gone;
        selectionIndicatorImageView.Visibility = ViewStates.Visible;
        flagFFimageView.Visibility = ViewStates.Visible;

        countryNameTextView.TextSize = 14f;
        countryNameTextView.LetterSpacing = 0.0f;
        countryNameTextView.SetTextColor(new AColor(ContextCompat.GetColor(context, Next.Droid.Resource.Color.DarkGrey)));
        ItemView.SetBackgroundColor(AColor.White);
        countryNameTextView.SetPadding(0, 0 ,0, 0);

        countryNameTextView.Text = country.Name;
        if (country.Selected) _labelStyleApplicator.ApplyStyle(countryNameTextView, "CountrySelectorListCountrySelectedLabel");
        else _labelStyleApplicator.ApplyStyle(countryNameTextView, "CountrySelectorListCountryLabel");
    }

    /// <summary>
    /// A country with one language shows that language's title. A country with several shows the
    /// title plus the change prompt. A country with no languages, a null list or no stored country
    /// hides the line again.
    /// </summary>
    public void ShowSelectedLanguage()
    {
        languageTextView.Visibility = ViewStates.Visible;

        if (country?.Languages?.Count == 1)
        {
            // GetCurrentLanguage can return null, in which case the text is set to null.
            languageTextView.Text = GetCurrentLanguage(country)?.LanguageTitle;
        }
        else if (country?.Languages?.Count > 1)
        {
            SetSelectCountryString();
        }
        else
        {
            languageTextView.Visibility = ViewStates.Gone;
        }
    }

    /// <summary>
    /// Builds the current language title in black, followed by the translated prompt in the primary
    /// colour. Exclusive-exclusive spans keep text inserted at a span's edges from taking its
    /// colour.
    /// </summary>
    private void SetSelectCountryString()
    {
        SpannableStringBuilder countryLanguageSpannableString = new();
        string countryLanguageString = GetCurrentLanguage(country)?.LanguageTitle ?? string.Empty;
        // If no language is selected or default the title is empty, and no colour span is set on it.
        SpannableString countryLanguageSpannableChars = new(countryLanguageString);
        if (countryLanguageString.Length > 0)
            countryLanguageSpannableChars.SetSpan(new ForegroundColorSpan(AColor.Black), 0, countryLanguageString.Length, SpanTypes.ExclusiveExclusive);
        countryLanguageSpannableString.Append(countryLanguageSpannableChars);

        // The leading space separates the prompt from the title and is included in the coloured
        // span. With an empty title, the text starts with that space.
        string dotSeparator = " " + _translationProvider.Translate("Change Language");
        SpannableString dotSeparatorSpannableChars = new(dotSeparator);
        dotSeparatorSpannableChars.SetSpan(new ForegroundColorSpan(_colorResources.PrimaryMainColor.ToAndroid()), 0, dotSeparator.Length, SpanTypes.ExclusiveExclusive);
        countryLanguageSpannableString.Append(dotSeparatorSpannableChars);

        languageTextView.SetText(countryLanguageSpannableString, TextView.BufferType.Normal);
    }

    /// <summary>
    /// Returns the first language marked IsSelected, otherwise the first marked IsDefault,
    /// otherwise null.
    /// </summary>
    private Language GetCurrentLanguage(Country country) =>
        country?.Languages?.FirstOrDefault(l => l.IsSelected.Equals(true)) ?? country?.Languages?.FirstOrDefault(l => l.IsDefault.Equals(true));

    /// <summary>
    /// Removes both the bitmap and the background resource, since resource 0 clears the background.
    /// </summary>
    public void ReleaseImage()
    {
        flagFFimageView.SetImageBitmap(null);
        flagFFimageView.SetBackgroundResource(0);
    }
}
