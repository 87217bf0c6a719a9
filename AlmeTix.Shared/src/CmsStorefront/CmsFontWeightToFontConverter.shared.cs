/*
 * Turns a CmsTextStyle into a font family name stored in application resources, choosing the
 * lightest weight tier at or above the style's weight that has a matching resource. GetFont builds
 * the resource key from the family and tier, and unwraps either a plain string or a two-entry
 * OnPlatform value.
 */
using System;
using System.Globalization;
using AlmeTix.Shared.CmsContent.Models;
using AlmeTix.Shared.Enumerations;
using Xamarin.Forms;

namespace AlmeTix.Shared.CmsStorefront
{
	public class CmsFontWeightToFontConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value is CmsTextStyle cmsTextStyle)
			{
				// A missing weight counts as 400; only the part of FontFamily before the first
				// semicolon is used as the family.
				var fontWeight = cmsTextStyle.FontWeight ?? 400;
				var fontFamily = cmsTextStyle?.FontFamily?.Split(";")[0] ?? "default";
				// The checks are cumulative, so a weight of 250 tries Light, then Regular, Medium,
				// Bold and Black until one resolves; a weight above 900, or a value that is not a
				// CmsTextStyle, falls to the default Regular font.
				if (fontWeight <= 100)
				{
					var result = GetFont(ValvaVexFontWeight.Thin, fontFamily);
					if (result != null)
					{
						return result;
					}
				}
				if (fontWeight <= 300)
				{
					var result = GetFont(ValvaVexFontWeight.Light, fontFamily);
					if (result != null)
					{
						return result;
					}
				}
				if (fontWeight <= 400)
				{
					var result = GetFont(ValvaVexFontWeight.Regular, fontFamily);
					if (result != null)
					{
						return result;
					}
				}
				if (fontWeight <= 500)
				{
					var result = GetFont(ValvaVexFontWeight.Medium, fontFamily);
					if (result != null)
					{
						return result;
					}
				}

				if (fontWeight <= 700)
				{
					var result = GetFont(ValvaVexFontWeight.Bold, fontFamily);
					if (result != null)
					{
						return result;
					}
				}
				if (fontWeight <= 900)
				{
					var result = GetFont(ValvaVexFontWeight.Black, fontFamily);
					if (result != null)
					{
						return result;
					}
				}
			}
			return GetFont(ValvaVexFontWeight.Regular);
		}

		private string GetFont(ValvaVexFontWeight fontWeight, string fontFamily = "")
		{

			// An empty or "default" family gives keys like CMSFontBold; any other family becomes
			// the prefix, so Serif with Bold gives SerifBold.
			var fontKey = string.IsNullOrEmpty(fontFamily) || fontFamily == "default" ? $"CMSFont{fontWeight}" : $"{fontFamily}{fontWeight}";
			if (Application.Current.Resources.TryGetValue(fontKey, out var value))
			{
				if (value is string result)
				{
					return result;
				}
				else if (value is OnPlatform<string> onPlatform)
				{
					var platforms = onPlatform.Platforms;
					// Only an OnPlatform with exactly two string entries is read, taking the first
					// on Android and the second elsewhere; any other shape returns null.
					if (platforms != null && platforms.Count == 2 &&
					    platforms[0].Value is string valueString1 && platforms[1].Value is string valueString2)
					{
						if (Device.RuntimePlatform == "Android")
						{
							return valueString1;
						}
						else
						{
							return valueString2;
						}
					}
				}
			}
			return null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
