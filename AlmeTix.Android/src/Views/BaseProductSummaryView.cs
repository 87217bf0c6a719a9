/*
 * Base view for product summary views. It keeps the translation, session, label styling, control
 * style and string format dependencies in protected fields for subclasses.
 */
using System;
using Android.Content;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.ViewModels.Interfaces;
using static Android.Views.View;
using AlmeTix.Android.Providers.SupportProviders;

namespace AlmeTix.Android.Views;

public class BaseProductSummaryView : BaseTPView<IProductSummaryViewModel>
{
    protected IClientSession clientSession;
    protected IAndroidLabelStyleApplicator labelApplicator;
    protected IControlStyleProvider controlStyleProvider;
    protected ITranslationProvider translationProvider;
    protected IStringFormatProvider stringFormatProvider;

    public BaseProductSummaryView(
        Context context,
        ITranslationProvider translationProvider,
        IClientSession clientSession,
        IAndroidLabelStyleApplicator labelApplicator,
        IControlStyleProvider controlStyleProvider,
        IStringFormatProvider stringFormatProvider) : base(context)
    {
        // These fields are set only after the base constructor, which already inflates
        // LayoutResource. They are therefore still null inside any LayoutResource override.
        this.translationProvider = translationProvider;
        this.clientSession = clientSession;
        this.labelApplicator = labelApplicator;
        this.controlStyleProvider = controlStyleProvider;
        this.stringFormatProvider = stringFormatProvider;
    }

    protected override int LayoutResource
    {
        get
        {
            // A subclass must override LayoutResource, because the base constructor reads it and
            // this getter throws.
            throw new NotImplementedException();
        }
    }
}
