// Stand-in for Mono.Android's Android.Resource: the framework resource ids (android.R) the code uses.
namespace Android
{
    public sealed partial class Resource
    {
        public sealed class Id { public const int Content = 16908290, Home = 16908332, Text1 = 16908308, Text2 = 16908309, Message = 16908299, Title = 16908310, Icon = 16908294, Summary = 16908304, Edit = 16908291, List = 16908298; }
        public sealed class Color { public const int Transparent = 17170445, White = 17170443, Black = 17170444; }
        public sealed class Animation { public const int FadeIn = 17432576, FadeOut = 17432577, SlideInLeft = 17432578, SlideOutRight = 17432579; }
        public sealed class Attribute { public const int ActionBarSize = 16843499, SelectableItemBackground = 16843534, SelectableItemBackgroundBorderless = 16843868, TextColor = 16842904, StateSelected = 16842913, StatePressed = 16842919, StateEnabled = 16842910, StateChecked = 16842912, StateFocused = 16842908; }
        public sealed class Interpolator { public const int AccelerateDecelerate = 17563654, Linear = 17563659; }
        public sealed class Layout { public const int SimpleListItem1 = 17367043, SimpleSpinnerItem = 17367048, SimpleSpinnerDropDownItem = 17367049; }
        public sealed class Style { public const int ThemeTranslucentNoTitleBar = 16973839; }
    }
}
