using System.Collections.Generic;
using System.Threading.Tasks;
using CyviMex.Sample.Model;
using CyviMex.Sample.Services;

namespace CyviMex.Helper
{
    public static class CachedObjects
    {
        static Task loading = Task.CompletedTask;

        /// <summary>
        /// The users shown as cards on Home, once PreloadData has run.
        /// </summary>
        public static List<User> Users { get; private set; } = new List<User>();

        public static async Task LoadConfig()
        {
            await Utility.Database.OpenAsync();
        }

        public static async Task PreloadData(bool v_totalLoad)
        {
            loading = Task.Run(() => Users = new UsersMock().GetUsers());
            await loading;
        }

        /// <summary>
        /// Completes when the running preload has finished, at once when none runs.
        /// </summary>
        public static Task WaitForTotalLoad()
        {
            return loading;
        }
    }
}
