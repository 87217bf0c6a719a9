namespace AlmeTix.Shared.CmsStorefront.MultiTeaser
{
    public class MultiTeaserViewModel
    {
    }
}
