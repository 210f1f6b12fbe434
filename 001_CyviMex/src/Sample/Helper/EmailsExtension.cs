/*
 * Fills each email's CreatedAtString with the short date form of CreatedAt. The email objects are
 * changed in place and returned in a new list, in the same order.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CyviMex.Sample.Model;
using System.Collections.Generic;

namespace CyviMex.Sample.Helper
{
      public static class EmailsExtension
      {
            public static List<Email> AddExtraInfo(this List<Email> emails)
            {
                  List<Email> outputList = new List<Email>();

                  foreach (var email in emails)
                  {

                        email.CreatedAtString = email.CreatedAt.ToShortDateString();
                        


                        outputList.Add(email);
                  }

                  return outputList;
            }
      }
}
