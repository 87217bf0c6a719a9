/*
 * Sets the view model's IsBusy flag on construction and clears it on Dispose, so a using block
 * marks the model busy for exactly its scope.
 */
using System;

namespace TelmeZo.ViewModels
{
    public class Busy : IDisposable
    {
        private readonly BaseViewModel _viewModel;
        private readonly object _sync = new object();

        public Busy(BaseViewModel viewModel)
        {
            _viewModel = viewModel;
            lock (_sync)
            {
                _viewModel.IsBusy = true;
            }
        }

        public void Dispose()
        {
            lock (_sync)
            {
                _viewModel.IsBusy = false;
            }
        }
    }
}
