/*
 * Builds a view model of type T from the service provider and shows the fragment made for it
 * inside an AnimatedDialog under the given tag. It wires the view model's close command to tear
 * the dialog down on the UI thread: close the popup, clean up the fragment, clear the command,
 * then run the caller's action.
 */
using System;

using AndroidX.Fragment.App;

using CommunityToolkit.Mvvm.Input;

using AlmeTix.Android.Controls;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Core;
using AlmeTix.Shared.DependencyInjection;

namespace AlmeTix.Android.Core
{
    public static class ViewModelExtensions
    {
        public static (T viewModel, Fragment fragment) ConstructViewModelAndShowDialog<T>(
          this IServiceProvider serviceProvider,
          FragmentActivity activity,
          IFragmentProvider fragmentProvider,
          string fragmentTag,
          Action afterCloseAction,
          params object[] parameters)
          where T : class, IHasCloseCommand
        {
            var viewModel = serviceProvider.Construct<T>(parameters);
            AnimatedDialog dialog = null;
            Fragment fragment = null;

            // The lambda captures the dialog and fragment variables, not their current null
            // values, so a later close sees the instances assigned below.
            viewModel.CloseCommand = new RelayCommand(() =>
            {
                activity.RunOnUiThread(() =>
                {
                    dialog?.ClosePopup();

                    fragmentProvider.CleanUpFormsPageFragment(fragment);

                    viewModel.CloseCommand = null;

                    afterCloseAction?.Invoke();
                });
            });

            fragment = fragmentProvider.CreateFragment(viewModel, activity);

            dialog = new AnimatedDialog(fragment);

            dialog.Show(activity.SupportFragmentManager, fragmentTag);

            return (viewModel, fragment);
        }
    }
}
