namespace AlmeTix.Shared.Effects
{
    /// <summary>
    /// Resolution group and names the platform effects are exported under.
    /// </summary>
    public static class EffectIds
    {
        public const string GroupName = "AlmeTix";
        public const string RoundedBorder = GroupName + ".RoundedBorderEffect";
        public const string RemoveBorder = GroupName + ".RemoveBorderPlatformEffect";
        public const string CollectionViewCellShiftFix = GroupName + ".CollectionViewCellShiftFixEffect";
    }
}
