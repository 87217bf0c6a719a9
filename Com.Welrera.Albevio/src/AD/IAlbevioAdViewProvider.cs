using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Welrera.Albevio.AD {

	[global::Android.Runtime.Register ("com/welrera/albevio/ad/AlbevioAdViewProvider", "", "Com.Welrera.Albevio.AD.IAlbevioAdViewProviderInvoker")]
	public partial interface IAlbevioAdViewProvider : IJavaObject, IJavaPeerable {
	}
}
