/*
 * A mutable data holder for one debug settings menu entry: its type, texts, optional image, and
 * optional tap and long-press actions, all set by the constructor and settable afterwards.
 */
using Android.Graphics.Drawables;
using Next.Droid.Platform.Enumerations;
using System;

namespace Next.Droid.Platform.Models
{
	public class DebugSettingsMenuItem
	{
		public DebugSettingsMenuItem(DebugItemType type, string title, string subtitle, Action action = null, Drawable image = null, Action longPressAsction = null)
		{
			Action = action;
			Type = type;
			Title = title;
			Subtitle = subtitle;
			Image = image;
			LongPressAction = longPressAsction;
		}

		public DebugItemType Type { get; set; }
		public Drawable Image { get; set; }
		public System.Action Action { get; set; }
		public System.Action LongPressAction { get; set; }
		public string Title { get; set; }
		public string Subtitle { get; set; }
	}
}
