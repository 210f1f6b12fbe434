/*
 * Gives each RSVP whose avatar is null, empty or an inline PNG data URI the "noavatar"
 * placeholder. The RSVP objects themselves are modified and returned in a new list, so the input
 * list also sees the change.
 */
using CyviMex.Sample.Model;
using System;
using System.Collections.Generic;

namespace CyviMex.Sample.Helper
{
    public static class RSVPsExtension
    {

        #region Method
        public static List<RSVP> AddExtraInfo(this List<RSVP> rsvps)
        {
            List<RSVP> outputList = new List<RSVP>();


            foreach (var rsvp in rsvps)
            {
                if (string.IsNullOrEmpty(rsvp.Avatar) || (rsvp.Avatar!=null && rsvp.Avatar.Contains("data:image/png")))
                {
                    rsvp.Avatar = "noavatar";
                }
               

                outputList.Add(rsvp);
            }

            return outputList;
        }
        #endregion Method

    }
}
