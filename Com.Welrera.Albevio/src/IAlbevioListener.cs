using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Welrera.Albevio {

	[global::Android.Runtime.Register ("com/welrera/albevio/AlbevioListener", "", "Com.Welrera.Albevio.IAlbevioListenerInvoker")]
	public partial interface IAlbevioListener : IJavaObject, IJavaPeerable {
		[global::Android.Runtime.Register ("albevioActionClicked", "(Ljava/lang/String;)V", "GetAlbevioActionClicked_Ljava_lang_String_Handler:Com.Welrera.Albevio.IAlbevioListenerInvoker, Com.Welrera.Albevio")]
		void AlbevioActionClicked (string url);

		[global::Android.Runtime.Register ("albevioEvent", "(Ljava/lang/String;)V", "GetAlbevioEvent_Ljava_lang_String_Handler:Com.Welrera.Albevio.IAlbevioListenerInvoker, Com.Welrera.Albevio")]
		void AlbevioEvent (string eventName);

		[global::Android.Runtime.Register ("albevioLoadFailed", "(Ljava/lang/String;)V", "GetAlbevioLoadFailed_Ljava_lang_String_Handler:Com.Welrera.Albevio.IAlbevioListenerInvoker, Com.Welrera.Albevio")]
		void AlbevioLoadFailed (string message);

		[global::Android.Runtime.Register ("albevioLoaded", "(Ljava/util/List;)V", "GetAlbevioLoaded_Ljava_util_List_Handler:Com.Welrera.Albevio.IAlbevioListenerInvoker, Com.Welrera.Albevio")]
		void AlbevioLoaded (global::System.Collections.Generic.IList<global::Com.Welrera.Albevio.StoryGroup> storyGroupList);

		[global::Android.Runtime.Register ("albevioStoryDismissed", "(Lcom/welrera/albevio/StoryGroup;)V", "GetAlbevioStoryDismissed_Lcom_welrera_albevio_StoryGroup_Handler:Com.Welrera.Albevio.IAlbevioListenerInvoker, Com.Welrera.Albevio")]
		void AlbevioStoryDismissed (global::Com.Welrera.Albevio.StoryGroup storyGroup);

		[global::Android.Runtime.Register ("albevioStoryShowFailed", "(Ljava/lang/String;)V", "GetAlbevioStoryShowFailed_Ljava_lang_String_Handler:Com.Welrera.Albevio.IAlbevioListenerInvoker, Com.Welrera.Albevio")]
		void AlbevioStoryShowFailed (string message);

		[global::Android.Runtime.Register ("albevioStoryShown", "(Lcom/welrera/albevio/StoryGroup;)V", "GetAlbevioStoryShown_Lcom_welrera_albevio_StoryGroup_Handler:Com.Welrera.Albevio.IAlbevioListenerInvoker, Com.Welrera.Albevio")]
		void AlbevioStoryShown (global::Com.Welrera.Albevio.StoryGroup storyGroup);

		[global::Android.Runtime.Register ("albevioUserInteracted", "(Lcom/welrera/albevio/StoryGroup;Lcom/welrera/albevio/StoryComponent;)V", "GetAlbevioUserInteracted_Lcom_welrera_albevio_StoryGroup_Lcom_welrera_albevio_StoryComponent_Handler:Com.Welrera.Albevio.IAlbevioListenerInvoker, Com.Welrera.Albevio")]
		void AlbevioUserInteracted (global::Com.Welrera.Albevio.StoryGroup storyGroup, global::Com.Welrera.Albevio.StoryComponent storyComponent);
	}

	// event args for com.welrera.albevio.AlbevioListener.albevioActionClicked
	public partial class AlbevioActionClickedEventArgs : global::System.EventArgs {

		public AlbevioActionClickedEventArgs (string url)
		{
			this.url = url;
		}

		string url;
		public string Url {
			get { return url; }
		}
	}

	// event args for com.welrera.albevio.AlbevioListener.albevioEvent
	public partial class AlbevioEventEventArgs : global::System.EventArgs {

		public AlbevioEventEventArgs (string eventName)
		{
			this.eventName = eventName;
		}

		string eventName;
		public string EventName {
			get { return eventName; }
		}
	}

	// event args for com.welrera.albevio.AlbevioListener.albevioLoadFailed
	public partial class AlbevioLoadFailedEventArgs : global::System.EventArgs {

		public AlbevioLoadFailedEventArgs (string message)
		{
			this.message = message;
		}

		string message;
		public string Message {
			get { return message; }
		}
	}

	// event args for com.welrera.albevio.AlbevioListener.albevioLoaded
	public partial class AlbevioLoadedEventArgs : global::System.EventArgs {

		public AlbevioLoadedEventArgs (global::System.Collections.Generic.IList<global::Com.Welrera.Albevio.StoryGroup> storyGroupList)
		{
			this.storyGroupList = storyGroupList;
		}

		global::System.Collections.Generic.IList<global::Com.Welrera.Albevio.StoryGroup> storyGroupList;
		public global::System.Collections.Generic.IList<global::Com.Welrera.Albevio.StoryGroup> StoryGroupList {
			get { return storyGroupList; }
		}
	}

	// event args for com.welrera.albevio.AlbevioListener.albevioStoryDismissed
	public partial class AlbevioStoryDismissedEventArgs : global::System.EventArgs {

		public AlbevioStoryDismissedEventArgs (global::Com.Welrera.Albevio.StoryGroup storyGroup)
		{
			this.storyGroup = storyGroup;
		}

		global::Com.Welrera.Albevio.StoryGroup storyGroup;
		public global::Com.Welrera.Albevio.StoryGroup StoryGroup {
			get { return storyGroup; }
		}
	}

	// event args for com.welrera.albevio.AlbevioListener.albevioStoryShowFailed
	public partial class AlbevioStoryShowFailedEventArgs : global::System.EventArgs {

		public AlbevioStoryShowFailedEventArgs (string message)
		{
			this.message = message;
		}

		string message;
		public string Message {
			get { return message; }
		}
	}

	// event args for com.welrera.albevio.AlbevioListener.albevioStoryShown
	public partial class AlbevioStoryShownEventArgs : global::System.EventArgs {

		public AlbevioStoryShownEventArgs (global::Com.Welrera.Albevio.StoryGroup storyGroup)
		{
			this.storyGroup = storyGroup;
		}

		global::Com.Welrera.Albevio.StoryGroup storyGroup;
		public global::Com.Welrera.Albevio.StoryGroup StoryGroup {
			get { return storyGroup; }
		}
	}

	// event args for com.welrera.albevio.AlbevioListener.albevioUserInteracted
	public partial class AlbevioUserInteractedEventArgs : global::System.EventArgs {

		public AlbevioUserInteractedEventArgs (global::Com.Welrera.Albevio.StoryGroup storyGroup, global::Com.Welrera.Albevio.StoryComponent storyComponent)
		{
			this.storyGroup = storyGroup;
			this.storyComponent = storyComponent;
		}

		global::Com.Welrera.Albevio.StoryGroup storyGroup;
		public global::Com.Welrera.Albevio.StoryGroup StoryGroup {
			get { return storyGroup; }
		}

		global::Com.Welrera.Albevio.StoryComponent storyComponent;
		public global::Com.Welrera.Albevio.StoryComponent StoryComponent {
			get { return storyComponent; }
		}
	}

	[global::Android.Runtime.Register ("mono/com/welrera/albevio/AlbevioListenerImplementor")]
	internal sealed partial class IAlbevioListenerImplementor : global::Java.Lang.Object, IAlbevioListener {

		object sender;

		public IAlbevioListenerImplementor (object sender)
			: base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/welrera/albevio/AlbevioListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

#pragma warning disable 0649
		public EventHandler<AlbevioActionClickedEventArgs>? AlbevioActionClickedHandler;
#pragma warning restore 0649

		public void AlbevioActionClicked (string url)
		{
			var __h = AlbevioActionClickedHandler;
			if (__h != null)
				__h (sender, new AlbevioActionClickedEventArgs (url));
		}

#pragma warning disable 0649
		public EventHandler<AlbevioEventEventArgs>? AlbevioEventHandler;
#pragma warning restore 0649

		public void AlbevioEvent (string eventName)
		{
			var __h = AlbevioEventHandler;
			if (__h != null)
				__h (sender, new AlbevioEventEventArgs (eventName));
		}

#pragma warning disable 0649
		public EventHandler<AlbevioLoadFailedEventArgs>? AlbevioLoadFailedHandler;
#pragma warning restore 0649

		public void AlbevioLoadFailed (string message)
		{
			var __h = AlbevioLoadFailedHandler;
			if (__h != null)
				__h (sender, new AlbevioLoadFailedEventArgs (message));
		}

#pragma warning disable 0649
		public EventHandler<AlbevioLoadedEventArgs>? AlbevioLoadedHandler;
#pragma warning restore 0649

		public void AlbevioLoaded (global::System.Collections.Generic.IList<global::Com.Welrera.Albevio.StoryGroup> storyGroupList)
		{
			var __h = AlbevioLoadedHandler;
			if (__h != null)
				__h (sender, new AlbevioLoadedEventArgs (storyGroupList));
		}

#pragma warning disable 0649
		public EventHandler<AlbevioStoryDismissedEventArgs>? AlbevioStoryDismissedHandler;
#pragma warning restore 0649

		public void AlbevioStoryDismissed (global::Com.Welrera.Albevio.StoryGroup storyGroup)
		{
			var __h = AlbevioStoryDismissedHandler;
			if (__h != null)
				__h (sender, new AlbevioStoryDismissedEventArgs (storyGroup));
		}

#pragma warning disable 0649
		public EventHandler<AlbevioStoryShowFailedEventArgs>? AlbevioStoryShowFailedHandler;
#pragma warning restore 0649

		public void AlbevioStoryShowFailed (string message)
		{
			var __h = AlbevioStoryShowFailedHandler;
			if (__h != null)
				__h (sender, new AlbevioStoryShowFailedEventArgs (message));
		}

#pragma warning disable 0649
		public EventHandler<AlbevioStoryShownEventArgs>? AlbevioStoryShownHandler;
#pragma warning restore 0649

		public void AlbevioStoryShown (global::Com.Welrera.Albevio.StoryGroup storyGroup)
		{
			var __h = AlbevioStoryShownHandler;
			if (__h != null)
				__h (sender, new AlbevioStoryShownEventArgs (storyGroup));
		}

#pragma warning disable 0649
		public EventHandler<AlbevioUserInteractedEventArgs>? AlbevioUserInteractedHandler;
#pragma warning restore 0649

		public void AlbevioUserInteracted (global::Com.Welrera.Albevio.StoryGroup storyGroup, global::Com.Welrera.Albevio.StoryComponent storyComponent)
		{
			var __h = AlbevioUserInteractedHandler;
			if (__h != null)
				__h (sender, new AlbevioUserInteractedEventArgs (storyGroup, storyComponent));
		}

		internal static bool __IsEmpty (IAlbevioListenerImplementor value)
		{
			return value.AlbevioActionClickedHandler == null && value.AlbevioEventHandler == null && value.AlbevioLoadFailedHandler == null && value.AlbevioLoadedHandler == null && value.AlbevioStoryDismissedHandler == null && value.AlbevioStoryShowFailedHandler == null && value.AlbevioStoryShownHandler == null && value.AlbevioUserInteractedHandler == null;
		}
	}
}
