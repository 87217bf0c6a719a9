/*
 * Binds a CmsModulePicture to its Url for use as an image source; any other value gives null, and
 * converting back is not supported.
 */
using System;
using System.Globalization;
using AlmeTix.Shared.CmsContent.Module;
using Xamarin.Forms;

namespace AlmeTix.Shared.CmsStorefront
{
	public class CmsModulePictureToSourceConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var picture = value as CmsModulePicture;
			if (picture == null)
			{
				return null;
			}

			return picture.Url;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
