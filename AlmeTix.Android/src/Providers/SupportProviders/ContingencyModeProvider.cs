/*
 * Android variant of the base contingency-mode provider. Initialisation returns an already
 * completed task, show and hide do nothing, and the view is always reported as not in the
 * hierarchy.
 */
using System.Threading.Tasks;
using TinyMessenger;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.SupportProviders;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Android.Providers.SupportProviders
{
    public class ContingencyModeProvider : BaseContingencyModeProvider
    {
        public ContingencyModeProvider(IEssentials essentials, IClientSession clientSession, ITinyMessengerHub messenger) : base(essentials, clientSession, messenger)
        {
        }

        protected override Task AttemptInitAsync()
        {
            return Task.CompletedTask;
        }

        protected override void ShowIfNeeded()
        {
        }

        protected override void HideIfNeeded()
        {
        }

        public override bool IsViewInHierarchy() => false;
    }
}
