namespace CyviMex.Sample.View
{
    public static class BelbeLiaPage
    {
        /// <summary>
        /// The page a notification asks for ("chat", "email" or "match"); the Loader clears it after use.
        /// </summary>
        public static string notificationPage;
    }
}
