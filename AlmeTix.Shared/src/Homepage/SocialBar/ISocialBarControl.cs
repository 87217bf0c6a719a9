/*
 * Exposes the social buttons as a read-only list and a single command for taps on them.
 */
using System.Collections.Generic;
using System.Windows.Input;

namespace AlmeTix.Shared.Homepage.SocialBar
{
    public interface ISocialBarControl
    {
        IReadOnlyList<SocialBarButton> SocialButtons { get; }

        ICommand SocialButtonTappedCommand { get; }
    }
}
