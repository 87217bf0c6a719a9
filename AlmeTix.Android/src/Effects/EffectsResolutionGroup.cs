// The group this assembly's platform effects are exported under: a RoutingEffect resolves
// "AlmeTix.RoundedBorderEffect", "AlmeTix.RemoveBorderPlatformEffect" or "AlmeTix.HelpBubbleShadowEffect".
[assembly: Xamarin.Forms.ResolutionGroupName("AlmeTix")]
