/*
 * Stands in for a users service. GetUsers returns the same three users, built afresh on each call,
 * so changes to one returned list do not reach the next. Swipes go into one static list that every
 * instance shares; it keeps growing for the life of the process.
 */
using System;
using System.Collections.Generic;
using CyviMex.Sample.Model;
using MLToolkit.Forms.SwipeCardView.Core;

namespace CyviMex.Sample.Services
{
    /// <summary>
    /// The app's mock of its users service.
    /// </summary>
    public class UsersMock
    {
        static readonly List<Tuple<SwipeCardDirection, object>> swipes = new List<Tuple<SwipeCardDirection, object>>();

        /// <summary>
        /// Every swipe recorded so far, oldest first.
        /// </summary>
        public static IReadOnlyList<Tuple<SwipeCardDirection, object>> Swipes => swipes;

        public List<User> GetUsers()
        {
            return new List<User>
            {
                new User { Name = "Giulia", Description = "Rome", Time = new DateTime(2021, 5, 1), Photo = "giulia.jpg" },
                new User { Name = "Marco", Description = "Milan", Time = new DateTime(2021, 6, 12), Photo = "marco.jpg" },
                new User { Name = "Sofia", Description = "Naples", Time = new DateTime(2021, 7, 23), Photo = "sofia.jpg" }
            };
        }

        public void InsertSwipeOption(SwipeCardDirection v_direction, object v_id)
        {
            // The lock lets swipes from several threads be added without loss.
            lock (swipes)
                swipes.Add(Tuple.Create(v_direction, v_id));
        }
    }
}
