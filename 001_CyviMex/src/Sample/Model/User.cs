/*
 * Holds a user's name, description, time and photo as settable properties, with a parameterless
 * constructor.
 */
using CyviMex.Sample.ViewModel;
using System;

namespace CyviMex.Sample.Model
{
    public class User
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public DateTime Time { get; set; }
        public string Photo { get; set; }
        public User()
        {

        }
    }
}
