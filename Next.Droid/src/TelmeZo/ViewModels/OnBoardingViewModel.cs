/*
 * Supplies an onboarding prompt's two text lines, its highlighted phrase and each line's length to
 * a view. A tap on hints and tips publishes a help-item message carrying helpURL and then closes
 * the view, while a tap on close only closes it.
 */
using TelmeZo.Infrastructure;

namespace TelmeZo.ViewModels
{
    public class OnBoardingViewModel
    {
        readonly IOnBoardView _viewDelegate;
        readonly string onBoardingLineTwo = "VIEW OUR GETTING STARTED HINTS AND TIPS";
        readonly string onBoardingLineOne = "NEED HELP USING THIS APP?";
        public string OnBoardingHighlightedtext = "GETTING STARTED";
        public string helpURL = "http://www.retailer.example/content/common/items/default/default/sitemaps/X56/storefronts/getting-started/1/getting-started.jpg";

        public OnBoardingViewModel(IOnBoardView viewDelegate)
        {
            _viewDelegate = viewDelegate;
        }

        public string OnBoardingText()
        {
            return onBoardingLineOne + "\n" + onBoardingLineTwo;
        }

        /// <summary>
        /// OnBoardingText puts line one first, so this length plus one for the newline is the index
        /// where line two starts.
        /// </summary>
        public int LineOneLength()
        {
            return onBoardingLineOne.Length;
        }

        public int LineTwoLength()
        {
            return onBoardingLineTwo.Length;
        }

        public void DidTapForHintsAndTips()
        {
            // PublishAsync is not awaited, so didClose runs straight after the message is handed
            // to the hub.
            MessageHub.Current.PublishAsync(new Messages.HelpPopoverItemSelectedMessage(helpURL));
            _viewDelegate.didClose();
        }

        public void DidTapForClose()
        {
            _viewDelegate.didClose();
        }
    }
}
