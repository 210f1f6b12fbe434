/*
 * Checks that Config keeps one database row per code: a second Set overwrites the first, Get
 * returns the latest value, and after Delete Get returns "" rather than null.
 */
using CyviMex.Helper;
using CyviMex.Sample.Helpers;
using Xunit;
using static CyviMex.Tests.AppHost;

namespace CyviMex.Tests
{
    public class ConfigTests
    {
        [Fact]
        public void SetGetDelete_KeepOneRowPerCode()
        {
            Launch("1990/01/01");
            Config.Set(Config.en_Config.UserName, "anna");
            Config.Set(Config.en_Config.UserName, "bruno");
            Assert.Equal("bruno", Config.Get(Config.en_Config.UserName));
            Assert.Single(Utility.Database.GetAllConfigAsync("UserName").Result);

            Config.Delete(Config.en_Config.UserName);
            Assert.Equal("", Config.Get(Config.en_Config.UserName));
        }
    }
}
