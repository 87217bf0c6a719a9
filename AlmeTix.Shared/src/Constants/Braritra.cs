/*
 * Stores the prompt text, page titles, a relative sign-in path, a tooltip key and two JavaScript
 * snippets for the storepay card screens.
 */
namespace AlmeTix.Shared.Constants
{
    public class Braritra
    {
        public const string EnableCardAlertTextTitle = "Would you like to enable your card?";
        public const string EnableCardAlertTextMessage = "A storepay card may also be posted to your home address if you do not already have one.";
        /// <summary>
        /// The path has no leading slash, so a base address without a trailing slash would run
        /// straight into it when the two are joined.
        /// </summary>
        public const string BrariTraSignInURL = "secure/account/myaccount/braritra/signin";    
        public const string CreditPageTitle = "Store Credit";
        public const string AlmostThereTitle = "Almost There…";
        public const string AlmostThereSubtitle = "We will need to complete some additional security checks. Please place an order online or using the Store app so that we can activate your storepay card.";
        public const string AlmostThereContent = "We may contact you to confirm a few details once you have placed your order. Simply click the link below to continue.";
        public const string AlmostThereCTA = "SHOP IN APP";
        /// <summary>
        /// Both snippets are the same expression: it needs jQuery on the page, reads the text of
        /// the first nx-alertbody element and fails with a script error when there is none.
        /// </summary>
        public const string TemporaryHoldAccountJavaScript = "$('.nx-alertbody')[0].innerText";
        public const string IDIQPageJavaScript = "$('.nx-alertbody')[0].innerText";
        public const string ToolTipVariableKey = "ToolTipBlobKey";
    }
}
