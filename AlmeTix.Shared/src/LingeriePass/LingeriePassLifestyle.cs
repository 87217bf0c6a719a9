namespace AlmeTix.Shared.LingeriePass
{
    /// <summary>
    /// One lingerie style from the lingerie pass config: its search path, and whether the shopper
    /// picked it. Styles switched off in the config are not offered.
    /// </summary>
    public class LingeriePassLifestyle
    {
        public string Id { get; set; }

        public string Title { get; set; }

        public string SearchUrl { get; set; }

        public bool IsVisible { get; set; } = true;

        public bool Selected { get; set; }
    }
}
