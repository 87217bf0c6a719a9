/*
 * Maps Glide load outcomes onto two callbacks. A ready resource invokes SuccesAction. Each of the
 * first three failures invokes FailedAction, and any later failure invokes SuccesAction instead.
 */
using System;

using Bumptech.Glide.Load.Engine;
using Bumptech.Glide.Request.Target;
using Bumptech.Glide.Request;

using Java.Lang;
using Bumptech.Glide.Load;

using Action = System.Action;
using Object = Java.Lang.Object;

namespace AlmeTix.Android.Helpers
{
    public class GenericGlideRequestListener : Object, IRequestListener
    {
        public Action SuccesAction;
        public Action FailedAction;

        /// <summary>
        /// Counts down per listener instance: failures one to three see values 3, 2 and 1, and the
        /// fourth sees 0.
        /// </summary>
        private int RetryCount = 3;

        public GenericGlideRequestListener() : base()
        {
        }

        public bool OnLoadFailed(GlideException p0, Object p1, ITarget p2, bool p3)
        {
            if (RetryCount > 0)
            {
                FailedAction?.Invoke();
                RetryCount--;
            }
            else
            {
                SuccesAction?.Invoke();
            }

            // Returning false lets Glide go on with its own handling of the target.
            return false;
        }

        public bool OnResourceReady(Object p0, Object p1, ITarget p2, DataSource p3, bool p4)
        {
            SuccesAction?.Invoke();
            return false;
        }
    }
}
