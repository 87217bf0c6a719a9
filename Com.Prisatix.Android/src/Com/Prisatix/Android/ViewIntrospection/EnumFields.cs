namespace Com.Prisatix.Android.ViewIntrospection {
}

namespace Prisatix.Xamarin.Binding.Android {
}

namespace Com.Prisatix.Android.DispatcherManager {
}
