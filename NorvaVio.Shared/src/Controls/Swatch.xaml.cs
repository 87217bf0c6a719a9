/*
 * Shows a strip of fixed-width images with an indicator that slides to the selected position.
 * Image views are added to the stack only as far as the control's width and the current position
 * need. A position change animates the indicator and, when the images overflow the width, also
 * scrolls the strip. A change of binding context or width resets the image sources and trims extra
 * views.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using AlmeTix.Shared.Extensions;
using Xamarin.Forms;

namespace NorvaVio.Shared.Controls;

public partial class Swatch
{
	public const double ImageWidth = 24;

	public static readonly BindableProperty ImagesProperty = BindableProperty.Create(nameof(Images), typeof(IReadOnlyList<string>), typeof(Swatch), Array.Empty<string>(), BindingMode.OneWay);

	public static readonly BindableProperty PositionProperty = BindableProperty.Create(nameof(Position), typeof(int), typeof(Swatch), null, BindingMode.OneWay, propertyChanged: OnPositionChanged);

	public Swatch()
	{
		InitializeComponent();
	}

	public IReadOnlyList<string> Images
	{
		get => (IReadOnlyList<string>)GetValue(ImagesProperty);
		set => SetValue(ImagesProperty, value);
	}

	public int Position
	{
		get => (int)GetValue(PositionProperty);
		set => SetValue(PositionProperty, value);
	}

	private static void OnPositionChanged(BindableObject bindable, object oldvalue, object newvalue)
	{
		((Swatch)bindable).PositionChangedAsync().FireAndForget();
	}

	private async Task PositionChangedAsync()
	{
		// Width is -1 until the first layout, so offsets cannot be computed yet.
		if (Width == -1)
		{
			return;
		}

		// In right-to-left layouts every translation is mirrored.
		var flowDirectionMultiplier = this.IsRtl() ? -1 : 1;

		AddImages();

		var totalWidth = Images.Count * ImageWidth;

		if (totalWidth > Width)
		{
			var imageMargin = Images.Count - 1;
			var totalOffset = totalWidth - Width;
			// Spreads the overflow across positions so the last position aligns the last image
			// with the right edge. For example, 10 images give 240 total width; a width of 200
			// leaves 40 over, so position 9 shifts the strip by 9*40/9 = 40.
			var imageOffset = Position * totalOffset / imageMargin;
			var indicatorOffset = Position * (Width - Indicator.Width) / imageMargin;

			await Task.WhenAll(
				ImageStack.TranslateTo(-imageOffset * flowDirectionMultiplier, 0, length: 300, easing: Easing.Linear),
				Indicator.TranslateTo(indicatorOffset * flowDirectionMultiplier, 0, length: 300, easing: Easing.Linear))
				.ConfigureAwait(false);
		}
		else
		{
			await Indicator.TranslateTo(Position * ImageWidth * flowDirectionMultiplier, 0, length: 300, easing: Easing.Linear).ConfigureAwait(false);
		}
	}

	protected override void OnBindingContextChanged()
	{
		base.OnBindingContextChanged();

		InitImages();
	}

	protected override void OnPropertyChanged([CallerMemberName] string? propertyName = null)
	{
		base.OnPropertyChanged(propertyName);

		if (propertyName == nameof(Width))
		{
			InitImages();
		}
	}

	private void InitImages()
	{
		Indicator.IsVisible = Images.Count > 1;

		ImageStack.WidthRequest = Images.Count * ImageWidth;
		// Counts the fully visible images plus one partly visible image.
		var numImages = Width / ImageWidth + 1;

		for (var i = 0; i < ImageStack.Children.Count; i++)
		{
			if (i < numImages)
			{
				var image = (Image)ImageStack.Children[i];
				// A single image gets no source, matching the hidden indicator.
				if (i < Images.Count && Images.Count > 1)
				{
					image.Source = Images[i];
				}
				else
				{
					image.Source = null;
				}
			}
			else
			{
				// Views beyond the visible count are removed; AddImages recreates them on demand.
				TruncateChildren(i);
				break;
			}
		}

		AddImages();
	}

	private void AddImages()
	{
		if (Width == -1)
		{
			return;
		}

		if (Images.Count <= 1)
		{
			return;
		}

		// Adds Position so views exist for images scrolled into view. For example, width 100 at
		// position 2 gives 100/24+1+2 ≈ 7.2, which becomes 7 if enough images exist.
		var numImages = (int)Math.Min(Width / ImageWidth + 1 + Position, Images.Count);

		for (var i = ImageStack.Children.Count; i < numImages; i++)
		{
			var image = (Image)BindableLayout.GetItemTemplate(ImageStack).CreateContent();
			image.Source = Images[i];
			ImageStack.Children.Add(image);
		}
	}

	private void TruncateChildren(int count)
	{
		while (ImageStack.Children.Count > count)
		{
			ImageStack.Children.RemoveAt(ImageStack.Children.Count - 1);
		}
	}
}
