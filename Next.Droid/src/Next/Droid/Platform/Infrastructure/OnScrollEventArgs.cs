/*
 * Carries the horizontal and vertical deltas from one RecyclerView scroll callback.
 */
using System;

namespace Next.Droid.Platform.Infrastructure
{
    public class OnScrollEventArgs : EventArgs
    {
        public OnScrollEventArgs(int dx, int dy)
        {
            Dx = dx;
            Dy = dy;
        }
        public int Dx { get; set; }
        public int Dy { get; set; }
    }
}
