/*
 * Scales text and non-text sizes, exposes a scaler for each, and raises property change and text
 * size change events.
 */
using System;
using System.ComponentModel;

namespace AlmeTix.Shared.Forms
{
    public interface IDynamicTypeHelper
    {
        double ScaleText(double size);
        double ScaleNonText(double other);

        BaseDynamicTypeHelper.BaseScaler Text { get; }
        BaseDynamicTypeHelper.BaseScaler NonText { get; }

        event PropertyChangedEventHandler PropertyChanged;
        event EventHandler TextSizeChanged;
    }
}
