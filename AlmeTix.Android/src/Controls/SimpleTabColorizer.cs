/*
 * Returns tab indicator colors by cycling through a set array: with three colors, position 5 uses
 * index 2.
 */
namespace AlmeTix.Android.Controls
{
    class SimpleTabColorizer : ITabColorizer
    {
        int[] indicatorColors;

        public int GetIndicatorColor(int position)
        {
            return indicatorColors[position % indicatorColors.Length];
        }

        public void SetIndicatorColors(int[] colors)
        {
            indicatorColors = colors;
        }
    }
}
