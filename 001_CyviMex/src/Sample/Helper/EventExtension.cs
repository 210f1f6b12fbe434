/*
 * Sets an event's ImagesString to its Images joined with commas, or "" when Images is null, and
 * returns the event.
 */
using CyviMex.Sample.Model;
using System.Linq;

namespace CyviMex.Sample.Helper
{
      public static class EventExtension
      {
            public static Event AddExtraInfo(this Event ev)
            {
                 ev.ImagesString = ev.Images == null ? "" : string.Join(",", ev.Images);
                 

                  return ev;
            }
      }
}
