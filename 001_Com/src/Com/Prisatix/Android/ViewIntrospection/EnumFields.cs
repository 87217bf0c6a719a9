namespace Com.Prisatix.Android.ViewIntrospection {
}

namespace Prisatix.Xamarin.Binding.Android {
}
