using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Welrera.Albevio {

	[global::Android.Runtime.Register ("com/welrera/albevio/AlbevioMomentsListener", "", "Com.Welrera.Albevio.IAlbevioMomentsListenerInvoker")]
	public partial interface IAlbevioMomentsListener : IJavaObject, IJavaPeerable {
		[global::Android.Runtime.Register ("albevioMoments", "(Ljava/lang/String;)V", "GetAlbevioMoments_Ljava_lang_String_Handler:Com.Welrera.Albevio.IAlbevioMomentsListenerInvoker, Com.Welrera.Albevio")]
		void AlbevioMoments (string eventName);
	}

	// event args for com.welrera.albevio.AlbevioMomentsListener.albevioMoments
	public partial class AlbevioMomentsEventArgs : global::System.EventArgs {

		public AlbevioMomentsEventArgs (string eventName)
		{
			this.eventName = eventName;
		}

		string eventName;
		public string EventName {
			get { return eventName; }
		}
	}

	[global::Android.Runtime.Register ("mono/com/welrera/albevio/AlbevioMomentsListenerImplementor")]
	internal sealed partial class IAlbevioMomentsListenerImplementor : global::Java.Lang.Object, IAlbevioMomentsListener {

		object sender;

		public IAlbevioMomentsListenerImplementor (object sender)
			: base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/welrera/albevio/AlbevioMomentsListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

#pragma warning disable 0649
		public EventHandler<AlbevioMomentsEventArgs>? Handler;
#pragma warning restore 0649

		public void AlbevioMoments (string eventName)
		{
			var __h = Handler;
			if (__h != null)
				__h (sender, new AlbevioMomentsEventArgs (eventName));
		}

		internal static bool __IsEmpty (IAlbevioMomentsListenerImplementor value)
		{
			return value.Handler == null;
		}
	}
}
