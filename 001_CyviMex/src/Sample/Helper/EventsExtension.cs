/*
 * Prepares events for display by formatting StartTime into StartTimeString and joining Images into
 * a comma-separated ImagesString. The events are changed in place and returned in a new list, so
 * the caller's list sees the same changes.
 */
using CyviMex.Sample.Model;
using System.Collections.Generic;
using System.Linq;

namespace CyviMex.Sample.Helper
{
      public static class EventsExtension
      {
            public static List<Event> AddExtraInfo(this List<Event> events)
            {
                  List<Event> outputList = new List<Event>();

                  foreach (Event ev in events)
                  {
                        ev.StartTimeString = ev.StartTime.ToStringFormatted("ddd MMM dd, yyy hh:mm tt");
                        ev.ImagesString = ev.Images == null ? "" : string.Join(",", ev.Images);

                       

                        outputList.Add(ev);
                  }

                  return outputList;
            }
      }
}
