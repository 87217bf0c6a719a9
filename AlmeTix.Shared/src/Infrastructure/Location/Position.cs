namespace AlmeTix.Shared.Infrastructure.Location
{
    /// <summary>
    /// A place on the map in degrees, as ILocation finds and measures it.
    /// </summary>
    public class Position
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
