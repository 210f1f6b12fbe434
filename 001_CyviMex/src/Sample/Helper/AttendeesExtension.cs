using CyviMex.Sample.Model;
using System.Collections.Generic;

namespace CyviMex.Sample.Helper
{
    public static class AttendeesExtension
    {
        /// <summary>
        /// Items are changed in place; the returned list is new but holds the same objects.
        /// </summary>
        public static List<Attendee> AddExtraInfo(this List<Attendee> rsvps)
        {
            var output = new List<Attendee>();

            foreach (var rsvp in rsvps)
            {
                // Empty or null avatars and inline PNG data URIs are replaced by the "noavatar"
                // placeholder.
                if (string.IsNullOrEmpty(rsvp.Avatar) || (rsvp.Avatar != null && rsvp.Avatar.Contains("data:image/png")))
                {
                    rsvp.Avatar = "noavatar";
                }
                output.Add(rsvp);
            }

            return output;
        }
    }
}
