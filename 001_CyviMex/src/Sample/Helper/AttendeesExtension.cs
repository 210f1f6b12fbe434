/*
 * Prepares attendees for display. An attendee whose avatar is null, empty or an inline PNG data
 * URI gets the placeholder "noavatar", and the same attendee objects are returned in a new list.
 */
using CyviMex.Sample.Model;
using System.Collections.Generic;

namespace CyviMex.Sample.Helper
{
    public static class AttendeesExtension
    {
        public static List<Attendee> AddExtraInfo(this List<Attendee> attendees)
        {
            var output = new List<Attendee>();

            foreach (var attendee in attendees)
            {
                if (string.IsNullOrEmpty(attendee.Avatar) || (attendee.Avatar != null && attendee.Avatar.Contains("data:image/png")))
                {
                    attendee.Avatar = "noavatar";
                }
                output.Add(attendee);
            }

            return output;
        }
    }
}
