/*
 * Fragment factory that keeps, per class name, the first instance of each fragment implementing
 * IPersisted and hands that same instance back on later requests; other fragments are created anew
 * each time.
 */
using System.Collections.Generic;
using Android.Runtime;
using AndroidX.Fragment.App;
using AlmeTix.Android.AndroidInterfaceImplementations.Interfaces;

namespace Next.Droid.Platform.Infrastructure
{
	public class ValvaVexFragmentFactory : FragmentFactory
	{
		readonly Dictionary<string, Fragment> _persistedFragments = new Dictionary<string, Fragment>();

		public override Fragment Instantiate(Java.Lang.ClassLoader classLoader, string className)
		{
			if(!_persistedFragments.TryGetValue(className, out var fragment))
			{
				fragment = base.Instantiate(classLoader, className);
				if(fragment is IPersisted)
				{
					_persistedFragments.Add(className, fragment);
				}
			}

			return fragment;
		}
	}
}
