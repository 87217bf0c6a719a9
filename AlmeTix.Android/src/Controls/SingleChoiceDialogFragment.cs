/*
 * A retained dialog fragment that shows a single-choice list and reports the result through
 * events. Tapping an item only records its position. ChoiceSelected fires with that position when
 * the positive button is pressed, and CancelSelected fires from the negative button or when the
 * dialog is cancelled. Button labels pass through the translation provider. The caller's labels
 * are used only when both are given; otherwise the keys OK and CANCEL are used.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers;
using AndroidX.AppCompat.App;
using Dialog = Android.App.Dialog;

namespace AlmeTix.Android.Controls
{
    public class SingleChoiceDialogFragment : AndroidX.Fragment.App.DialogFragment
    {
        public delegate void ChoiceFunction(int choice);

        public event EventHandler<int> ChoiceSelected;
        public event EventHandler CancelSelected;

        private readonly string[] choiceItems;
        private readonly Context context;
        private string title;
        private readonly string positiveLabel;
        private readonly string negativeLabel;
        private int? defaultSelectedChoice;
        private int selectedChoicePosition = 0; // Required to persist this prop for it to be used in callback lambda when ok button is clicked

        private readonly int _resourceId;

        private readonly ITranslationProvider _translationProvider;

        public SingleChoiceDialogFragment(String[] choiceItems, Context context, int? selectedChoice = null, String dialogTitle = null, string dialoguePositive=null, string dialogueNegative = null, int resourceId = 0)
            : base()
        {
            this.choiceItems = choiceItems;
            this.context = context;
            title = dialogTitle;
            this.defaultSelectedChoice = selectedChoice;
            // Starting from the preselected index, or 0, means pressing the positive button
            // without tapping reports the item shown as checked.
            this.selectedChoicePosition = selectedChoice ?? 0;
            this.positiveLabel = dialoguePositive;
            this.negativeLabel = dialogueNegative;

            this._resourceId = resourceId;

            this._translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();

            // Keeps this instance, its items and its event handlers across configuration changes.
            RetainInstance = true;
        }

        /// <summary>
        /// This constructor leaves the items, labels and context unset; only the translation
        /// provider is obtained.
        /// </summary>
        public SingleChoiceDialogFragment() : base()
        {
            _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // A resource id of 0 lets the builder use the context's default alert dialog theme.
            // After a configuration change the original context may be gone, so the current activity is used.
            AlertDialog.Builder dialog = new AlertDialog.Builder(savedInstanceState == null ? context : RequireActivity(), _resourceId);

            // The title is optional; either branch checks the same initial item.
            if (title != null)
            {
                dialog.SetTitle(title)
                .SetSingleChoiceItems(choiceItems, defaultSelectedChoice ?? 0, HandleSingleChoiceClick);

            }
            else
            {

                dialog.SetSingleChoiceItems(choiceItems, defaultSelectedChoice ?? 0, HandleSingleChoiceClick);

            }

            // If only one of the two labels is supplied, both buttons fall back to the default
            // keys.
            if (negativeLabel != null && positiveLabel != null)
            {
                dialog.SetPositiveButton(_translationProvider.Translate(positiveLabel), (sender, e) => ChoiceSelected?.Invoke(this,selectedChoicePosition));

                dialog.SetNegativeButton(_translationProvider.Translate(negativeLabel), (sender, e) =>  CancelSelected?.Invoke(this, null));
            }
            else
            {
                dialog.SetPositiveButton(_translationProvider.Translate("OK"), (sender, e) => ChoiceSelected?.Invoke(this, selectedChoicePosition))

                    .SetNegativeButton(_translationProvider.Translate("CANCEL"), (sender, e) => CancelSelected?.Invoke(this, null));
            }

            return dialog.Create();
        }

        public override void OnCancel(IDialogInterface dialog)
        {
            base.OnCancel(dialog);

            // Cancelling with back or an outside tap raises the same event as the negative button.
            CancelSelected?.Invoke(this, EventArgs.Empty);
        }

        private void HandleSingleChoiceClick(object sender, DialogClickEventArgs e)
        {
            // Which is the index of the tapped item in choiceItems.
            selectedChoicePosition = e.Which;
        }
    }
}
