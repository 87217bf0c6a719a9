// Framework types the library callers need that the core does not have yet (for the lead to move into the core).
namespace Android.App
{
    public enum PopBackStackFlags
    {
        Inclusive = 1,
    }
}
