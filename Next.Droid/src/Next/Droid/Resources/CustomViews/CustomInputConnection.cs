/*
 * Input-connection wrapper for an EditText that handles Delete key-down events itself, removing
 * one character before the cursor, and consumes them. All other key events go to the wrapped
 * connection.
 */
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace Next.Droid.Resources.CustomViews
{
    public class CustomInputConnection : InputConnectionWrapper
    {
        private EditText editText; 
        public CustomInputConnection(IInputConnection target, bool mutable, EditText control) : base(target, mutable) 
        {
            editText = control;
        }
        
        //ref: https://stackoverflow.com/questions/20873460/soft-keyboard-opening-and-closing-events-in-android
        //Soft Keyboard backspace detection
        public override bool SendKeyEvent(KeyEvent e)
        {
            // Only key-down is handled here; the matching key-up still reaches the base.
            if (e.Action == KeyEventActions.Down && e.KeyCode == Keycode.Del)
            {
                if (!string.IsNullOrEmpty(editText.Text))
                {
                    // When a range is selected, only the character before its start is removed.
                    var cursorPosition = editText.SelectionStart;

                    if (cursorPosition != 0)
                    {
                        //remove one character at a time instead of remove the whole content
                        editText.Text = editText.Text.Remove(cursorPosition - 1, 1);
                    
                        // Assigning Text resets the cursor, so it is moved back to just before the
                        // removed character; this step is skipped once the field is empty.
                        if (!string.IsNullOrEmpty(editText.Text))
                        {
                            editText.SetSelection(cursorPosition - 1);
                        }
                    }
                }
                
                // Returned even when nothing was removed, so Delete key-down never reaches the
                // wrapped connection.
                return true;
            }

            return base.SendKeyEvent(e);
        }
    }
}
