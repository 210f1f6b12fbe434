/*
 * Stores and reads string settings keyed by the name of an en_Config member. It blocks on the
 * async database calls so that callers get synchronous results.
 */
using CyviMex.Sample.Database;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CyviMex.Sample.Helpers
{
      using Database = CyviMex.Helper.Utility.Database;

      public static class Config
      {
            /// <summary>
            /// Each member's ToString() name is the stored key. Renaming a member leaves any value
            /// saved under the old name unreachable.
            /// </summary>
            public enum en_Config
            {
                  MantieniLogIn,
                  DateOfBirth,
                  UsrId,
                  UserName,
                  Password,
                  TokenFcm,
                  NotificheNewsAbilitate,
                  NotificheEventiAbilitate,
                  UUID,
                  CurrentUserToken,
                  CC_NUmber,
                  CC_Month,
                  CC_Year,
                  CC_CCV

            }
            /// <summary>
            /// Runs the lookup on the thread pool and waits for it. A missing record gives
            /// string.Empty, which callers cannot tell apart from a stored empty value.
            /// </summary>
            public static string Get(en_Config v_codice)
            {
                  dtoConfig cfg=null;
                  Task.Run(async () =>
                  {
                        cfg = await Database.GetConfigAsync(v_codice.ToString());
                  }).Wait();

                  if (cfg == null)
                  {
                        return string.Empty;
                  }
                  

                  return cfg.Valore;
            }
            public static bool Set(en_Config v_codice, string v_valore)
            {
                  Task.Run(async () =>
                  {
                        // Every record for the key is removed first, so the lookup below normally
                        // finds nothing and a fresh record is saved. This also leaves at most one
                        // record per key.
                        Delete(v_codice);

                        dtoConfig c = await Database.GetConfigAsync(v_codice.ToString());
                        if (c != null)
                        {
                              c.Valore = v_valore;
                        }
                        else
                        {
                              c = new dtoConfig() { Codice = v_codice.ToString(), Valore = v_valore };
                        }
                        await Database.SaveConfigAsync(c);
                  }).Wait();
                  // Always returns true; a failure inside the task comes out of Wait() as an
                  // AggregateException instead.
                  return true;
            }
            public static bool Delete(en_Config v_codice)
            {
                  Task.Run(async () =>
                  {
                        // The lookup can return several records for one key, and each one is
                        // deleted in turn.
                        List<dtoConfig> lista = await Database.GetAllConfigAsync(v_codice.ToString());
                        if (lista != null && lista.Count > 0)
                        {
                              for (int x = 0; x < lista.Count; x++)
                              {
                                    await Database.DeleteConfigAsync(lista[x]);
                              }
                        }
                  }).Wait();
                  return true;
            }
      }
}
