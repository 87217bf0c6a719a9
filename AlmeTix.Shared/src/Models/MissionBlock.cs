namespace AlmeTix.Shared.Models
{
    /// <summary>
    /// A promotional tile of a department page: its caption, its image and the API URL it opens.
    /// </summary>
    public class MissionBlock
    {
        public string Name { get; set; }
        public string Image { get; set; }
        public string ApiUrl { get; set; }
    }
}
