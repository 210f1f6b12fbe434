/*
 * Plain model classes with no behaviour. Email and Event each pair a typed value with a string
 * form of it, and nothing here keeps the two in step, so whoever sets one must also set the other.
 */
using System;
using System.Collections.Generic;

namespace CyviMex.Sample.Model
{
    public class Attendee
    {
        public string Avatar { get; set; }
    }

    public class RSVP
    {
        public string Avatar { get; set; }
    }

    public class Email
    {
        public DateTime CreatedAt { get; set; }
        public string CreatedAtString { get; set; }
    }

    public class Emoji
    {
        public string Hex { get; set; }
        public string HexAmp { get; set; }
    }

    public class Event
    {
        public List<string> Images { get; set; }
        public string ImagesString { get; set; }
        public DateTime StartTime { get; set; }
        public string StartTimeString { get; set; }
    }

    /// <summary>
    /// An event of the calendar (CalenderEvent).
    /// </summary>
    public class AdvancedEventModel
    {
        public DateTime Starting { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
