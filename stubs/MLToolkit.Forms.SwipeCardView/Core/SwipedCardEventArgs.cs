// Stand-in for the MLToolkit.Forms.SwipeCardView plug-in (no registry here serves it): what a swipe reports.
using System;

namespace MLToolkit.Forms.SwipeCardView.Core
{
    public enum SwipeCardDirection
    {
        None,
        Right,
        Left,
        Up,
        Down
    }

    public class SwipedCardEventArgs : EventArgs
    {
        public SwipedCardEventArgs(object id, SwipeCardDirection direction)
        {
            Id = id;
            Direction = direction;
        }

        /// <summary>
        /// The swiped card's item.
        /// </summary>
        public object Id { get; }

        public SwipeCardDirection Direction { get; }
    }
}
