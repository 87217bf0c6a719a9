/*
 * Feeds a fixed set of fragments and their titles to a view pager, pairing fragments[i] with
 * titles[i]. The page count comes from fragments alone, so titles must be at least as long.
 */
using AndroidX.Fragment.App;
using Java.Lang;

namespace Next.Droid.Adapters.StoreLocator
{
    public class StoreViewPagerAdapter : FragmentPagerAdapter
    {
        Fragment[] fragments;
        ICharSequence[] titles;

        public StoreViewPagerAdapter(FragmentManager fm, Fragment[] fragments, ICharSequence[] titles) : base(fm)
        {
            this.fragments = fragments;
            this.titles = titles;
        }

        public override int Count => fragments.Length;

        public override Fragment GetItem(int position)
        {
            return fragments[position];
        }

        public override ICharSequence GetPageTitleFormatted(int position)
        {
            return titles[position];
        }
    }
}
