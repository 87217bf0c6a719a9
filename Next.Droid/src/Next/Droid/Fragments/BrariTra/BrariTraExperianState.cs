namespace Next.Droid.Fragments.BrariTra
{
    /// <summary>
    /// How far the Experian check of a BrariTra application has gone.
    /// </summary>
    public enum BrariTraExperianState
    {
        AlmostThere
    }
}
