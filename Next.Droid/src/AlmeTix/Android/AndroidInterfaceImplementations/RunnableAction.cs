using System;

namespace AlmeTix.Android.AndroidInterfaceImplementations
{
    /// <summary>
    /// A Java Runnable that runs a C# action, for View.Post and animation end actions.
    /// </summary>
    public class RunnableAction : Java.Lang.Object, Java.Lang.IRunnable
    {
        private readonly Action action;

        public RunnableAction(Action action)
        {
            this.action = action;
        }

        public void Run() => action?.Invoke();
    }

    /// <summary>
    /// A Java Runnable that runs a C# action on the item it was given, e.g. the view it is posted to.
    /// </summary>
    public class RunnableAction<T> : Java.Lang.Object, Java.Lang.IRunnable
    {
        private readonly Action<T> action;
        private readonly T item;

        public RunnableAction(Action<T> action, T item)
        {
            this.action = action;
            this.item = item;
        }

        public void Run() => action?.Invoke(item);
    }
}
