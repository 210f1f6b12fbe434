/*
 * Sets each ticket package's TypeUpperCase from Type and resets TicketsPurchased to 0. The
 * modified packages are returned in a new list.
 */
using CyviMex.Sample.Model;
using System;
using System.Collections.Generic;

namespace CyviMex.Sample.Helper
{
      public static class TicketPackagesExtension
      {
            public static List<TicketPackage> AddExtraInfo(this List<TicketPackage> ticketPackages)
            {
                  List<TicketPackage> outputList = new List<TicketPackage>();

                  foreach (var ticketPackage in ticketPackages)
                    {
                        // ToUpper follows the current culture's casing rules, and a null Type
                        // throws here.
                        ticketPackage.TypeUpperCase = ticketPackage.Type.ToUpper();
                        ticketPackage.TicketsPurchased = 0;

                        outputList.Add(ticketPackage);
                  }

                  return outputList;
            }
      }

}
