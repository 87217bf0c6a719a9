/*
 * Lets the user dismiss the color popup by dragging, and keeps its list at the top on iOS. On
 * Android, dragging the top bar moves the page down; releasing it below half the page's height
 * slides it off and asks the bound view model's listener to close the popup, otherwise it springs
 * back. On iOS, each size allocation scrolls the collection view to its first item.
 */
using System.Threading.Tasks;
using AlmeTix.Shared.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlmeTix.Shared.ColorPopup;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ColorPopupPage
{
    public ColorPopupPage()
    {
        InitializeComponent();

        if (DeviceInfo.Platform == DevicePlatform.Android)
        {
            var panGesture = new PanGestureRecognizer();

            // The handler returns a task, which is passed to FireAndForget rather than awaited.
            panGesture.PanUpdated += (sender, e) =>
                PanGestureRecognizer_OnPanUpdated(sender, e).FireAndForget();

            TopBarGrid.GestureRecognizers.Add(panGesture);
        }
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);

        if (DeviceInfo.Platform == DevicePlatform.iOS)
            ColorPopupCollectionView.ScrollTo(0, -1, ScrollToPosition.Start, true);
    }

    private async Task PanGestureRecognizer_OnPanUpdated(object sender, PanUpdatedEventArgs e)
    {
        var totalTranslationY = TranslationY + e.TotalY;

        switch (e.StatusType)
        {
            case GestureStatus.Running:
                // Only positive offsets are applied, so the page is never dragged above its
                // resting position.
                if (totalTranslationY > 0)
                {
                    await this.TranslateTo(0, totalTranslationY, 50);
                    TranslationY = totalTranslationY;
                }
                break;

            case GestureStatus.Completed:
                // With Height 800, a release at TranslationY 450 closes the popup, while one at
                // 300 returns it to 0.
                if (TranslationY > Height / 2)
                {
                    await this.TranslateTo(0, Height, 300);

                    (BindingContext as ColorPopupViewModel)?.ColorPopupListener?.ClosePopup();
                }
                else
                {
                    await this.TranslateTo(0, 0);
                }
                break;
        }
    }
}
