/*
 * A bag cell fixed to the GiftBanner type that holds banner text, button text and the command the
 * button runs.
 */
using System.Windows.Input;
using AlmeTix.Shared.Providers;

namespace AlmeTix.Shared.ShoppingBag;

public class GiftBannerCellItem : BagCellItem
{
    public GiftBannerCellItem(ITranslationProvider translationProvider, string text, string buttonText, ICommand command) :
        base(translationProvider, BagCellType.GiftBanner)
    {
        Text = text;
        ButtonText = buttonText;
        Command = command;
    }

    public string Text { get; }
    public string ButtonText { get; }
    public ICommand Command { get; }
}
