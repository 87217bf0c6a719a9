/*
 * Adds swipe-to-delete to the app inbox RecyclerView through ItemTouchHelper. Swiping a row left
 * past 90% of its width deletes it, and a shorter left swipe reveals a 220-pixel delete button
 * behind it. OnChildDraw shifts the row and tracks across frames whether the button is shown.
 * While the button is shown, a chain of touch listeners waits for a lift and then the next press,
 * and deletes the row if that press lands inside the bounds recorded by DrawButton. The button
 * itself is painted only when the public OnDraw is called.
 */
using System;
using AlmeTix.Shared.Exponea.AppInbox;
using AlmeTix.Shared.ObjectModel;
using Android.Graphics;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Runtime;
using Java.Lang;
using Android.Graphics.Drawables;
using System.Linq;

namespace Next.Droid.Fragments.AppInbox
{
    public class SwipeController : ItemTouchHelper.Callback
    {
        /// <summary>
        /// Distance in pixels a row is shifted to reveal the button; also the button's drawn width.
        /// </summary>
        private const float DeleteButtonWidth = 220f;
        /// <summary>
        /// Once shown, the button stays until the offset shrinks below 10% of its width, which is
        /// 22 pixels.
        /// </summary>
        private const float DeleteButtonVisibilityThreshold = 0.1f;
        private string _removeButtonText;
        private readonly Action<ExponeaAppInboxMessage> _removeMessageAction;
        private readonly ObservableRangeCollection<ExponeaAppInboxMessage> _messages;
        private readonly object _lock = new object();
        private Color _buttonColor;
        private bool _touchAnimationStarted;
        private bool _isFurtherSwipeToRight;
        private bool _deleteButtonVisible;
        private bool _isRemoved;
        private RectF _deleteButtonBounds;
        private RecyclerView.ViewHolder _currentItemViewHolder;


        public SwipeController(ObservableRangeCollection<ExponeaAppInboxMessage> messages
                               , Action<ExponeaAppInboxMessage> removeMessageAction
                               , string removeButtonText
                               , Color buttonColor) 
        {
            _messages = messages;
            _removeMessageAction = removeMessageAction;
            _removeButtonText = removeButtonText;
            _buttonColor = buttonColor;
        }

        public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            // Gives no drag flags and allows swipes in both directions.
            return MakeMovementFlags(0, ItemTouchHelper.Left | ItemTouchHelper.Right);
        }

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
        {
            return false;
        }

        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            // Only a completed left swipe deletes. Right swipes are accepted as movement but
            // remove nothing.
            if (direction == ItemTouchHelper.Left)
            {
                DeleteItem(viewHolder);
            }
        }

        public override float GetSwipeThreshold(RecyclerView.ViewHolder viewHolder)
        {
            // A row must move 90% of its width before the swipe completes; shorter swipes only
            // reveal the button.
            return 0.90f;
        }

        public override void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
        {
            // When a different row is drawn while the previous one shows its button, the previous
            // row is redrawn at offset 0 and the button hidden, so at most one button is open.
            if (viewHolder != _currentItemViewHolder && _currentItemViewHolder != null && _deleteButtonVisible)
            {
                base.OnChildDraw(c, recyclerView, _currentItemViewHolder, 0, dY, actionState, false);
                _deleteButtonVisible = false;
            }

            if (actionState != ItemTouchHelper.ActionStateSwipe)
            {
                return;
            }

            if (isCurrentlyActive)
            {
                // _touchAnimationStarted holds the previous frame's isCurrentlyActive. A new press
                // on a row whose button is open starts from -220 rather than 0, so the row does
                // not jump back.
                if (!_touchAnimationStarted && _deleteButtonVisible)
                {
                    dX -= DeleteButtonWidth;
                    _isFurtherSwipeToRight = true;
                }
                else if (_isFurtherSwipeToRight)
                {
                    if (isCurrentlyActive && _deleteButtonVisible)
                    {
                        dX -= DeleteButtonWidth;
                    }
                    else
                    {
                        _isFurtherSwipeToRight = false;
                    }
                }

                // Hysteresis example: with the button hidden, dX -150 keeps it hidden because -150
                // is not below -220; with it shown, dX -150 keeps it shown because -150 is below
                // -22.
                if (_deleteButtonVisible == true)
                    _deleteButtonVisible = dX < -DeleteButtonWidth * DeleteButtonVisibilityThreshold;
                else
                    _deleteButtonVisible = dX < -DeleteButtonWidth;


                if (_deleteButtonVisible)
                {
                    // Installs the touch chain on every active frame while the button is shown.
                    // Each call replaces the RecyclerView's previous listener.
                    SetTouchListener(c, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive);
                }
            }


            if (!isCurrentlyActive)
            {
                // After release, a shown button keeps the row at least 220 pixels to the left;
                // otherwise the row cannot rest right of 0.
                dX = _deleteButtonVisible ? System.Math.Min(dX, -DeleteButtonWidth) : System.Math.Min(dX, 0);
            }

            // Caps rightward movement at 220 when the button is shown and at 0 otherwise.
            dX = System.Math.Min(dX, _deleteButtonVisible ? DeleteButtonWidth : 0);
            using (ColorDrawable background = new ColorDrawable(_buttonColor))
            {
                // Fills the whole row band in the button colour behind the item before the base
                // call draws the shifted item over it.
                background.SetBounds(0, viewHolder.ItemView.Top, recyclerView.Width, viewHolder.ItemView.Bottom);
                background.Draw(c);
                _currentItemViewHolder = viewHolder;
                _touchAnimationStarted = isCurrentlyActive;
                base.OnChildDraw(c, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive);
            }
        }

        private void DeleteItem(RecyclerView.ViewHolder viewHolder)
        {
            lock (_lock)
            {
                // _isRemoved makes the next DrawButton draw a zero-width rectangle, and OnDraw
                // clears it after that draw.
                _isRemoved = true;
                _deleteButtonVisible = false;
                var position = viewHolder.AbsoluteAdapterPosition;
                // The callback gets the message before RemoveAt, because afterwards position no
                // longer points to it.
                _removeMessageAction(_messages[position]);
                _messages.RemoveAt(position);
                viewHolder.BindingAdapter.NotifyItemRemoved(position);
            }
        }

        private void SetTouchListener(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
        {
            // First stage: any touch while the button is shown moves to waiting for a lift and
            // makes every row unclickable, so taps do not fire row clicks while the button is
            // open.
            var onTouch = new TouchListener(motionEvent => { if (_deleteButtonVisible) { SetTouchDownListener(c, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive); SetItemsClickable(recyclerView, false); } });
            recyclerView.SetOnTouchListener(onTouch);
        }
        private void SetTouchDownListener(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
        {
            // Second stage: waits for the finger to lift before listening for the next press.
            var onTouch = new TouchListener(motionEvent => { if (motionEvent != null && motionEvent.Action == MotionEventActions.Up) { SetTouchUpListener(c, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive); } });
            recyclerView.SetOnTouchListener(onTouch);
        }

        private void SetTouchUpListener(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
        {
            var onTouch = new TouchListener(motionEvent =>
            {
                // Third stage: the next press ends the chain, restores a no-op listener and
                // clickable rows, deletes only if the press lies inside the recorded button
                // bounds, and then redraws the row at offset 0.
                if (motionEvent != null && motionEvent.Action == MotionEventActions.Down)
                {
                    recyclerView.SetOnTouchListener(new TouchListener(null));
                    SetItemsClickable(recyclerView, true);
                    if (_deleteButtonBounds != null && _deleteButtonBounds.Contains(motionEvent.GetX(), motionEvent.GetY()) && _deleteButtonVisible)
                    {
                        DeleteItem(viewHolder);
                    }

                    dX = 0;
                    _deleteButtonVisible = false;
                    OnChildDraw(c, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive);
                    _currentItemViewHolder = null;
                }
            });
            recyclerView.SetOnTouchListener(onTouch);
        }

        private void SetItemsClickable(RecyclerView recyclerView, bool clickable)
        {
            for (var i = 0; i < recyclerView.ChildCount; ++i)
            {
                recyclerView.GetChildAt(i).Clickable = clickable;
            }
        }

        private class TouchListener : Java.Lang.Object, View.IOnTouchListener
        {
            private readonly Action<MotionEvent> _onTouch;

            public TouchListener(Action<MotionEvent> onTouch)
            {
                _onTouch = onTouch;
            }
            
            public bool OnTouch(View v, MotionEvent e)
            {
                _onTouch?.Invoke(e);
                // Returning false leaves the event unconsumed, so RecyclerView and ItemTouchHelper
                // still receive it.
                return false;
            }
        }

    
        public void OnDraw(Canvas canvas)
        {
            var viewHolder = _currentItemViewHolder as AppInboxViewHolder;
            // Draws only when the current holder is an inbox row whose message is still in the
            // collection, so a deleted row gets no button.
            if (viewHolder != null && viewHolder.ExponeaId != null && _messages.Any(x => x.Id == viewHolder.ExponeaId))
            {
                DrawButton(canvas, _currentItemViewHolder);
                _isRemoved = false;
            }
        }

        private void DrawButton(Canvas canvas, RecyclerView.ViewHolder viewHolder)
        {
            var itemView = viewHolder.ItemView;

            // Example: a row whose right edge is 1080 gets a button from 860 to 1080; after a
            // removal both edges are 1080.
            var buttonBounds = new RectF(_isRemoved ? itemView.Right : (itemView.Right - DeleteButtonWidth), itemView.Top, itemView.Right, itemView.Bottom);

            using (var p = new Paint { Color = _buttonColor })
            {
                canvas.DrawRoundRect(buttonBounds, 0, 0, p);
                DrawText(_removeButtonText, canvas, buttonBounds, p);
                // Bounds are recorded only while the button is visible, so the third touch stage
                // cannot hit a hidden button.
                _deleteButtonBounds = null;
                if (_deleteButtonVisible)
                {
                    _deleteButtonBounds = buttonBounds;
                }
            }
        }

        private static void DrawText(string text, Canvas c, RectF button, Paint p)
        {
            p.Color = Color.White;
            p.AntiAlias = true;
            p.TextSize = 35;
            p.FakeBoldText = true;
            var textWidth = p.MeasureText(text);
            // Centres the text horizontally by subtracting half its measured width. 17.5 is half
            // the 35 text size and lowers the baseline so the text sits near the vertical centre.
            c.DrawText(text, button.CenterX() - (textWidth / 2), button.CenterY() + 17.5f, p);
        }
        

    }

}
