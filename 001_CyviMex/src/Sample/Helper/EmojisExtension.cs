using CyviMex.Sample.Model;
using System;
using System.Collections.Generic;

namespace CyviMex.Sample.Helper
{
      public static class EmojisExtension
      {

            public static List<Emoji> AddExtraInfo(this List<Emoji> emojis)
            {
                  List<Emoji> outputList = new List<Emoji>();

                  foreach (var emoji in emojis)
                  {

                        // Turns an HTML-escaped entity back into one, e.g. "&amp;#xABCD;" becomes
                        // "&#xABCD;"; Hex must not be null.
                        emoji.HexAmp = emoji.Hex.Replace("&amp;", "&");
                       


                        outputList.Add(emoji);
                  }

                  return outputList;
            }

      }
}
