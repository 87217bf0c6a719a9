/*
 * Shows a collection as a strip of templated cells and moves it on by one cell at a time on a
 * timer, wrapping back to the start. SetItemsSource rebuilds an AnimatedStripView child and a
 * PressableView overlay whenever the items change. It then starts a background loop that waits
 * PauseDelayMs, runs the translate animation on the main thread, and blocks on a ManualResetEvent
 * until CompleteAnimation signals that the move ended. Presses on the overlay stop the loop, and a
 * short press runs Command with the item now shown. With a screen reader on, the strip has no
 * wrapping cell and the loop never starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared.Controls;
using AlmeTix.Shared.Extensions;
using AlmeTix.Shared.PlatformServices;
using AlmeTix.Shared.Services.Interfaces;
using Xamarin.Forms;

namespace AlmeTix.Shared.CmsStorefront
{
	public class AnimatedScrollingControl : Layout<View>
	{
		#region Properties

		public static readonly BindableProperty ItemsSourceProperty =
			BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(AnimatedScrollingControl), null,
				BindingMode.OneWay, null, (bindable, oldvalue, newvalue) =>
				{
					var control = (AnimatedScrollingControl)bindable;
					control.SetItemsSource();
				});
		public IEnumerable ItemsSource
		{
			get { return (IEnumerable)GetValue(ItemsSourceProperty); }
			set { SetValue(ItemsSourceProperty, value); }
		}

		public static readonly BindableProperty ItemTemplateSelectorProperty = BindableProperty.Create(
			nameof(ItemTemplateSelector),
			typeof(DataTemplateSelector),
			typeof(AnimatedScrollingControl));
		public DataTemplateSelector ItemTemplateSelector
		{
			get { return (DataTemplateSelector)GetValue(ItemTemplateSelectorProperty); }
			set { SetValue(ItemTemplateSelectorProperty, value); }
		}

		public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate),
			typeof(DataTemplate),
			typeof(AnimatedScrollingControl));

		public DataTemplate ItemTemplate
		{
			get { return (DataTemplate)GetValue(ItemTemplateProperty); }
			set { SetValue(ItemTemplateProperty, value); }
		}

		public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation),
			typeof(StackOrientation),
			typeof(AnimatedScrollingControl));

		public StackOrientation Orientation
		{
			get { return (StackOrientation)GetValue(OrientationProperty); }
			set { SetValue(OrientationProperty, value); }
		}

		public static readonly BindableProperty PauseDelayMsProperty = BindableProperty.Create(nameof(PauseDelayMs),
			typeof(int),
			typeof(AnimatedScrollingControl),
			DefaultPauseDelayMs);

		public int PauseDelayMs
		{
			get { return (int)GetValue(PauseDelayMsProperty); }
			set { SetValue(PauseDelayMsProperty, value); }
		}

		public static readonly BindableProperty TransitionDelayMsProperty = BindableProperty.Create(
			nameof(TransitionDelayMs), typeof(int), typeof(AnimatedScrollingControl),
			DefaultTransitionDelayMs);

		public int TransitionDelayMs
		{
			get { return (int)GetValue(TransitionDelayMsProperty); }
			set { SetValue(TransitionDelayMsProperty, value); }
		}

		public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command),
			typeof(ICommand), typeof(AnimatedScrollingControl));

		public ICommand Command
		{
			get { return (ICommand)GetValue(CommandProperty); }
			set { SetValue(CommandProperty, value); }
		}

		public static readonly BindableProperty AspectRatioProperty = BindableProperty.Create(nameof(AspectRatio),
			typeof(AspectRatio?),
			typeof(AnimatedScrollingControl), AspectRatio.OneByOne, BindingMode.OneWay, null,
			(bindable, value, newValue) => { ((AnimatedScrollingControl)bindable).InvalidateMeasure(); });

		public AspectRatio AspectRatio
		{
			get { return (AspectRatio)GetValue(AspectRatioProperty); }
			set { SetValue(AspectRatioProperty, value); }
		}

		#endregion

		private readonly IEssentials _essentials = Ioc.Default.GetRequiredService<IEssentials>();
		private readonly IAccessibilityService _accessibilityService = Ioc.Default.GetRequiredService<IAccessibilityService>();
		private const int DefaultPauseDelayMs = 5000;
		private const int DefaultTransitionDelayMs = 1000;

		/// <summary>
		/// Reset by the rotation loop before each move and set by CompleteAnimation, so the
		/// background loop does not begin the next pause until the main-thread animation has ended.
		/// </summary>
		private readonly ManualResetEvent _animationComplete = new ManualResetEvent(false);
		private CancellationTokenSource _cancellationTokenSource;
		private IList<object> _items = new List<object>();
		/// <summary>
		/// Index into _items of the cell now in view; CompleteAnimation wraps it so that it stays
		/// in the range 0 to _items.Count - 1.
		/// </summary>
		private int _currentIndex;
		private AnimatedStripView _animatedStrip;
		private PressableView _pressableView;
		private bool _isPressed;
		/// <summary>
		/// True from the start of RotateToNextView until CompleteAnimation; the press handlers
		/// leave the loop alone while it is set.
		/// </summary>
		private bool _isRotating;
		/// <summary>
		/// Vertical mode keeps this height, 40 by default, while horizontal measuring replaces it
		/// with a height derived from the width and AspectRatio.
		/// </summary>
		private double _cellHeight = 40;
		/// <summary>
		/// Times a press from Pressed to Released to tell a tap from a hold.
		/// </summary>
		private Stopwatch _stopwatch;

		public AnimatedScrollingControl()
		{
			// The strip is laid out at its full length, so clipping keeps only the current cell
			// visible.
			IsClippedToBounds = true;
		}

		/// <summary>
		/// In horizontal mode the cell height follows the available width through AspectRatio and
		/// is pushed to the strip so its cells match; vertical mode requests the stored cell
		/// height.
		/// </summary>
		protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
		{
			if (Orientation == StackOrientation.Horizontal)
			{
				_cellHeight = AspectRatio.GetHeightFromWidth(widthConstraint);
				if (_animatedStrip != null)
				{
					_animatedStrip.CellHeight = _cellHeight;
				}
				return new SizeRequest(new Size(widthConstraint, _cellHeight), new Size(40, 40));
			}
			return new SizeRequest(new Size(widthConstraint, _cellHeight));
		}

		/// <summary>
		/// The strip gets its own measured length, e.g. 4 cells of width 300 give 1200, and
		/// translation slides it under the clipped window; the overlay, added after the strip,
		/// covers only the visible area.
		/// </summary>
		protected override void LayoutChildren(double x, double y, double width, double height)
		{
			if (_animatedStrip != null)
			{
				_animatedStrip.CellWidth = width;
				var request = _animatedStrip.Measure(width, height);
				LayoutChildIntoBoundingRegion(_animatedStrip, new Rectangle(x, y, request.Request.Width, height));
			}

			if (_pressableView != null)
			{
				LayoutChildIntoBoundingRegion(_pressableView, new Rectangle(x, y, width, height));
			}
		}

		/// <summary>
		/// Stops any running loop and drops the old children before copying ItemsSource into a
		/// list, so later indexing works on a fixed snapshot; null or empty input leaves the
		/// control with no children.
		/// </summary>
		private void SetItemsSource()
		{
			CancelRotateTask();
			RemovePressableOverlay();
			if (_animatedStrip != null)
			{
				Children.Remove(_animatedStrip);
			}
			_items = new List<object>();
			_currentIndex = 0;
			if (ItemsSource == null)
			{
				return;
			}
			foreach (var item in ItemsSource)
			{
				_items.Add(item);
			}
			if (_items.Count == 0)
			{
				return;
			}

			_animatedStrip = CreateStrip();
			Children.Add(_animatedStrip);

			AddPressableOverlay();

			InvalidateLayout();

			if (!_accessibilityService.IsScreenReaderEnabled)
			{
				StartRotateTask();
			}
		}

		private void AddPressableOverlay()
		{
			_pressableView = new PressableView();
			_pressableView.Pressed += PressableViewOnPressed;
			_pressableView.Released += PressableViewOnReleased;
			Children.Add(_pressableView);
		}

		private void RemovePressableOverlay()
		{
			if (_pressableView == null)
			{
				return;
			}
			Children.Remove(_pressableView);
			_pressableView.Pressed -= PressableViewOnPressed;
			_pressableView.Released -= PressableViewOnReleased;
			_pressableView = null;
		}

		/// <summary>
		/// A press stops the loop only between moves; a press during a move is handled by
		/// RotateAsync, which exits once that move ends.
		/// </summary>
		private void PressableViewOnPressed(object sender, EventArgs e)
		{
			_isPressed = true;
			if (!_isRotating)
			{
				CancelRotateTask();
				_stopwatch = new Stopwatch();
				_stopwatch.Start();
			}
		}

		private void PressableViewOnReleased(object sender, EventArgs e)
		{
			_isPressed = false;
			if (!_isRotating)
			{
				if (_stopwatch != null)
				{
					_stopwatch.Stop();
					// A release within 100 ms counts as a tap on the current item; longer holds
					// only resume rotation.
					if (_stopwatch.ElapsedMilliseconds < 100)
					{
						TapCurrentItem();
					}

					_stopwatch = null;
				}
				StartRotateTask();
			}
		}

		private void TapCurrentItem()
		{
			if (Command == null)
			{
				return;
			}
			Command.Execute(_items[_currentIndex]);
		}

		private void StartRotateTask()
		{
			// With zero or one item there is nothing to move to, so no loop starts.
			if (_items.Count <= 1)
			{
				return;
			}
			_cancellationTokenSource = new CancellationTokenSource();
			Task.Run(() => RotateAsync(_cancellationTokenSource.Token));
		}

		private void CancelRotateTask()
		{
			_cancellationTokenSource?.Cancel();
		}

		private async Task RotateAsync(CancellationToken cancellationToken)
		{
			while (!cancellationToken.IsCancellationRequested)
			{
				// Cancelling the token ends this delay with an OperationCanceledException, which
				// ends the task.
				await Task.Delay(PauseDelayMs, cancellationToken);
				if (!cancellationToken.IsCancellationRequested)
				{
					// Reset before dispatching so the wait below cannot pass on a signal left over
					// from the previous move.
					_animationComplete.Reset();
					await _essentials.InvokeOnMainThreadAsync(RotateToNextView);

					// Runs the blocking wait on a pool thread so it does not hold the thread this
					// loop resumed on.
					await Task.Run(WaitForAnimation, cancellationToken);

					// A press that arrived during the move ends the loop here; a later release
					// starts a new one.
					if (_isPressed)
					{
						return;
					}
				}
			}
		}

		private Task WaitForAnimation()
		{
			_animationComplete.WaitOne();
			return Task.CompletedTask;
		}

		private void RotateToNextView()
		{
			var xTranslation = 0.0;
			var yTranslation = 0.0;

			_isRotating = true;

			if (Orientation == StackOrientation.Vertical)
			{
				// Offsets are absolute, aiming at cell index + 1: with a cell height of 40 and 3
				// items, successive moves go to -40, -80 and -120.
				yTranslation = -(_currentIndex + 1) * _cellHeight;
			}
			else
			{
				xTranslation = -(_currentIndex + 1) * _animatedStrip.CellWidth;
				// In right-to-left layout the strip moves the other way, so the offset flips sign.
				if (this.IsRtl())
				{
					xTranslation = -xTranslation;
				}
			}

			_animatedStrip.TranslateTo(xTranslation, yTranslation, (uint)TransitionDelayMs).ContinueWith(animation =>
			{
				_essentials.BeginInvokeOnMainThread(() =>
				{
					// TranslateTo yields true when the animation was cancelled, so the negation is
					// true when it ran to the end, which CompleteAnimation takes as success.
					var animationCancelled = !animation.Result;
					CompleteAnimation(animationCancelled);
				});
			});
		}

		private void CompleteAnimation(bool success)
		{
			if (success)
			{
				_currentIndex++;
				// Reaching Count means the extra copy of the first item is in view, so jumping
				// back to offset 0 shows the real first cell with no visible change; with 3 items,
				// the move to -120 lands on the copy and then resets to 0.
				if (_currentIndex == _items.Count)
				{
					_currentIndex = 0;
					_animatedStrip.TranslationX = 0;
					_animatedStrip.TranslationY = 0;
				}
			}
			_isRotating = false;
			_animationComplete.Set();
		}

		private AnimatedStripView CreateStrip()
		{
			var animatedStripView = new AnimatedStripView()
			{
				CellHeight = _cellHeight,
				Orientation = Orientation
			};

			foreach (var item in GetAllItems())
			{
				// ItemTemplate takes precedence over the selector; items with no template, or
				// whose template yields no View, get no cell.
				var itemTemplate = ItemTemplate ?? ItemTemplateSelector?.SelectTemplate(item, this);
				var view = itemTemplate?.CreateContent() as View;
				if (view == null)
				{
					continue;
				}
				view.BindingContext = item;
				animatedStripView.Children.Add(view);
			}

			return animatedStripView;
		}

		private IEnumerable<object> GetAllItems()
		{
			foreach (var item in _items)
			{
				yield return item;
			}

			// The trailing copy of the first item lets the last move wrap seamlessly; it is left
			// out when rotation is off for screen readers.
			if (!_accessibilityService.IsScreenReaderEnabled)
			{
				yield return _items.First();
			}
		}
	}
}
