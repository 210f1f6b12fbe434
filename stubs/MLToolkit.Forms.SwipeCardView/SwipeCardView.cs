// Stand-in for the MLToolkit.Forms.SwipeCardView plug-in (no registry here serves it): a stack of swipeable cards.
using System.Collections;
using System.Linq;
using System.Windows.Input;
using MLToolkit.Forms.SwipeCardView.Core;
using Xamarin.Forms;

namespace MLToolkit.Forms.SwipeCardView
{
    public class SwipeCardView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SwipeCardView), null,
                propertyChanged: (b, o, n) => ((SwipeCardView)b).ShowCard(0));

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(SwipeCardView), null,
                propertyChanged: (b, o, n) => ((SwipeCardView)b).ShowCard(((SwipeCardView)b).index));

        public static readonly BindableProperty SwipedCommandProperty =
            BindableProperty.Create(nameof(SwipedCommand), typeof(ICommand), typeof(SwipeCardView));

        int index;

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        public ICommand SwipedCommand
        {
            get { return (ICommand)GetValue(SwipedCommandProperty); }
            set { SetValue(SwipedCommandProperty, value); }
        }

        public object TopItem => ItemsSource?.Cast<object>().ElementAtOrDefault(index);

        /// <summary>
        /// Swipes the top card away: the swiped command gets that card's item and the direction,
        /// and the next card shows.
        /// </summary>
        public void InvokeSwipe(SwipeCardDirection direction)
        {
            var item = TopItem;
            if (item == null)
                return;
            var args = new SwipedCardEventArgs(item, direction);
            // Only the command learns of the swipe; the plug-in's SwipeCardView also raises a
            // Swiped event, which this stub lacks.
            if (SwipedCommand != null && SwipedCommand.CanExecute(args))
                SwipedCommand.Execute(args);
            ShowCard(index + 1);
        }

        void ShowCard(int i)
        {
            index = i;
            var item = TopItem;
            if (item == null || ItemTemplate == null)
            {
                Content = null;
                return;
            }
            var card = (View)ItemTemplate.CreateContent();
            card.BindingContext = item;
            Content = card;
        }
    }
}
