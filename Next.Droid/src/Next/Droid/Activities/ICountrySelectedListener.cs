namespace Next.Droid.Activities
{
    /// <summary>
    /// Told when a country has been picked in the country list.
    /// </summary>
    public interface ICountrySelectedListener
    {
        void CountrySelected();
    }
}
