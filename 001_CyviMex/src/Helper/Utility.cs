/*
 * Answers login and platform questions, and owns the app's single SQLite connection for config
 * rows. The connection is made lazily: the first OpenAsync call, made directly or through any
 * Database method, opens the file and makes the table. Later calls share that same Task, so no
 * method here has to be called first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using CyviMex.Sample.Database;
using CyviMex.Sample.Helpers;
using SQLite;
using Xamarin.Forms;

namespace CyviMex.Helper
{
    public static class Utility
    {
        /// <summary>
        /// True until a date of birth has been stored.
        /// </summary>
        public static bool IsFirstLogin()
        {
            return string.IsNullOrEmpty(Config.Get(Config.en_Config.DateOfBirth));
        }

        public static bool IsLogged()
        {
            // A null token and an empty token both count as logged out.
            return !string.IsNullOrEmpty(Config.Get(Config.en_Config.CurrentUserToken));
        }

        public static bool IsIOS()
        {
            return Device.RuntimePlatform == Device.iOS;
        }

        public static ImageSource ConvertToImageSource(byte[] v_bytes)
        {
            // The factory opens a new stream over the same array each time the image is read, and
            // MemoryStream does not copy the array, so the caller must leave it unchanged.
            return ImageSource.FromStream(() => new MemoryStream(v_bytes));
        }

        /// <summary>
        /// The app's SQLite file in the user's local application data; the table is made on first use.
        /// </summary>
        public static class Database
        {
            /// <summary>
            /// Lazy is thread-safe by default, so concurrent first callers share one Task; if that
            /// Task faults, it stays cached and every later call meets the same error.
            /// </summary>
            static readonly Lazy<Task<SQLiteAsyncConnection>> connection = new Lazy<Task<SQLiteAsyncConnection>>(async () =>
            {
                var folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
                var db = new SQLiteAsyncConnection(Path.Combine(folder, "CyviMex.db3"));
                await db.CreateTableAsync<dtoConfig>();
                return db;
            });

            public static Task<SQLiteAsyncConnection> OpenAsync()
            {
                return connection.Value;
            }

            public static async Task<dtoConfig> GetConfigAsync(string v_codice)
            {
                var db = await OpenAsync();
                // Null when no row has that Codice; if several do, only one of them is returned.
                return await db.Table<dtoConfig>().Where(c => c.Codice == v_codice).FirstOrDefaultAsync();
            }

            public static async Task<List<dtoConfig>> GetAllConfigAsync(string v_codice)
            {
                var db = await OpenAsync();
                return await db.Table<dtoConfig>().Where(c => c.Codice == v_codice).ToListAsync();
            }

            public static async Task<int> SaveConfigAsync(dtoConfig v_config)
            {
                var db = await OpenAsync();
                // Id 0 means the object was never stored. Inserting gives it its auto-increment
                // Id, so saving it again updates that row. The result is the number of rows
                // written, or 0 when an update finds no row with that Id.
                return v_config.Id != 0 ? await db.UpdateAsync(v_config) : await db.InsertAsync(v_config);
            }

            public static async Task<int> DeleteConfigAsync(dtoConfig v_config)
            {
                var db = await OpenAsync();
                // Deletes by the primary key Id, so an object with Id 0 removes nothing.
                return await db.DeleteAsync(v_config);
            }
        }
    }
}
