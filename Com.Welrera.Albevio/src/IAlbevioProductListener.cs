using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Welrera.Albevio {

	[global::Android.Runtime.Register ("com/welrera/albevio/AlbevioProductListener", "", "Com.Welrera.Albevio.IAlbevioProductListenerInvoker")]
	public partial interface IAlbevioProductListener : IJavaObject, IJavaPeerable {
		[global::Android.Runtime.Register ("albevioProductEvent", "(Ljava/lang/String;)V", "GetAlbevioProductEvent_Ljava_lang_String_Handler:Com.Welrera.Albevio.IAlbevioProductListenerInvoker, Com.Welrera.Albevio")]
		void AlbevioProductEvent (string eventName);

		[global::Android.Runtime.Register ("albevioHydration", "(Ljava/util/List;)V", "GetAlbevioHydration_Ljava_util_List_Handler:Com.Welrera.Albevio.IAlbevioProductListenerInvoker, Com.Welrera.Albevio")]
		void AlbevioHydration (global::System.Collections.Generic.IList<string> productIds);

		[global::Android.Runtime.Register ("albevioUpdateCartEvent", "(Lcom/welrera/albevio/data/managers/product/STRCart;)V", "GetAlbevioUpdateCartEvent_Lcom_welrera_albevio_data_managers_product_STRCart_Handler:Com.Welrera.Albevio.IAlbevioProductListenerInvoker, Com.Welrera.Albevio")]
		void AlbevioUpdateCartEvent (global::Com.Welrera.Albevio.Data.Managers.Product.STRCart cart);
	}

	// event args for com.welrera.albevio.AlbevioProductListener.albevioProductEvent
	public partial class AlbevioProductEventEventArgs : global::System.EventArgs {

		public AlbevioProductEventEventArgs (string eventName)
		{
			this.eventName = eventName;
		}

		string eventName;
		public string EventName {
			get { return eventName; }
		}
	}

	// event args for com.welrera.albevio.AlbevioProductListener.albevioHydration
	public partial class AlbevioHydrationEventArgs : global::System.EventArgs {

		public AlbevioHydrationEventArgs (global::System.Collections.Generic.IList<string> productIds)
		{
			this.productIds = productIds;
		}

		global::System.Collections.Generic.IList<string> productIds;
		public global::System.Collections.Generic.IList<string> ProductIds {
			get { return productIds; }
		}
	}

	// event args for com.welrera.albevio.AlbevioProductListener.albevioUpdateCartEvent
	public partial class AlbevioUpdateCartEventEventArgs : global::System.EventArgs {

		public AlbevioUpdateCartEventEventArgs (global::Com.Welrera.Albevio.Data.Managers.Product.STRCart cart)
		{
			this.cart = cart;
		}

		global::Com.Welrera.Albevio.Data.Managers.Product.STRCart cart;
		public global::Com.Welrera.Albevio.Data.Managers.Product.STRCart Cart {
			get { return cart; }
		}
	}

	[global::Android.Runtime.Register ("mono/com/welrera/albevio/AlbevioProductListenerImplementor")]
	internal sealed partial class IAlbevioProductListenerImplementor : global::Java.Lang.Object, IAlbevioProductListener {

		object sender;

		public IAlbevioProductListenerImplementor (object sender)
			: base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/welrera/albevio/AlbevioProductListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

#pragma warning disable 0649
		public EventHandler<AlbevioProductEventEventArgs>? AlbevioProductEventHandler;
#pragma warning restore 0649

		public void AlbevioProductEvent (string eventName)
		{
			var __h = AlbevioProductEventHandler;
			if (__h != null)
				__h (sender, new AlbevioProductEventEventArgs (eventName));
		}

#pragma warning disable 0649
		public EventHandler<AlbevioHydrationEventArgs>? AlbevioHydrationHandler;
#pragma warning restore 0649

		public void AlbevioHydration (global::System.Collections.Generic.IList<string> productIds)
		{
			var __h = AlbevioHydrationHandler;
			if (__h != null)
				__h (sender, new AlbevioHydrationEventArgs (productIds));
		}

#pragma warning disable 0649
		public EventHandler<AlbevioUpdateCartEventEventArgs>? AlbevioUpdateCartEventHandler;
#pragma warning restore 0649

		public void AlbevioUpdateCartEvent (global::Com.Welrera.Albevio.Data.Managers.Product.STRCart cart)
		{
			var __h = AlbevioUpdateCartEventHandler;
			if (__h != null)
				__h (sender, new AlbevioUpdateCartEventEventArgs (cart));
		}

		internal static bool __IsEmpty (IAlbevioProductListenerImplementor value)
		{
			return value.AlbevioProductEventHandler == null && value.AlbevioHydrationHandler == null && value.AlbevioUpdateCartEventHandler == null;
		}
	}
}
