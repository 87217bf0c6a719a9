using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models.Styles;
using Xamarin.Forms;

namespace AlmeTix.Shared.Providers
{
    public partial class BaseControlStyleProvider
    {
        //-----------Contingency-------------

        protected virtual LabelControlStyle GetContingencyTitleLargeLabelStyle()
        {
            return GetContingencyLabelStyle(ValvaVexFontWeight.Medium, 24);
        }

        protected virtual LabelControlStyle GetContingencyTitleLabelStyle()
        {
            var style = GetContingencyLabelStyle(ValvaVexFontWeight.Regular, 16);
            style.TextCase = TextCaseRequest.ForceCaps;
            return style;
        }

        protected virtual LabelControlStyle GetContingencyParagraph1LabelStyle()
        {
            return GetContingencyLabelStyle(ValvaVexFontWeight.Light, 14);
        }

        /// <summary>
        /// "Medium" is the size (16), not the weight.
        /// </summary>
        protected virtual LabelControlStyle GetContingencyParagraph1MediumLabelStyle()
        {
            return GetContingencyLabelStyle(ValvaVexFontWeight.Light, 16);
        }

        protected virtual LabelControlStyle GetContingencyParagraph2LabelStyle()
        {
            return GetContingencyLabelStyle(ValvaVexFontWeight.Light, 14);
        }

        protected virtual LabelControlStyle GetContingencyFooterLabelStyle()
        {
            return GetContingencyLabelStyle(ValvaVexFontWeight.Light, 12);
        }

        private LabelControlStyle GetContingencyLabelStyle(ValvaVexFontWeight fontWeight, float fontSize)
        {
            var style = GetLabelStyle(fontWeight, fontSize, ColorResources.TextPrimaryColor);
            style.TextAlignment = TextAlignment.Center;
            return style;
        }
    }
}
