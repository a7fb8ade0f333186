/*
 * Checks DbService's single-record rules directly, and the login page when the server is down. It
 * takes the collection's shared fixture so it can stop the server and restart it.
 */
using System.Text.RegularExpressions;
using EldaTra.Models;
using EldaTra.Services;
using Xunit;

namespace EldaTra.Tests
{
    /// <summary>
    /// The rules and error paths the jobs rest on.
    /// </summary>
    [Collection("app")]
    public class RuleTests
    {
        readonly HrmsFixture _fixture;

        public RuleTests(HrmsFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void DbServiceKeepsOneDeviceRecord()
        {
            var db = DbService.Instance;
            // Other tests leave a device record behind, so the store is cleared before the rules
            // are checked.
            db.DeleteDeviceKey(null);
            Assert.False(db.IsDeviceInfoExist());
            // Failure comes back as a message and success as null: an update with nothing stored
            // is refused, a second add is refused even with a new PIN, and an update then replaces
            // the PIN.
            Assert.Equal("Invalid record", db.UpdateDeviceKey(new DeviceKey { Email = User.Email, UniqueKey = "1234" }));

            Assert.Null(db.AddDeviceKey(new DeviceKey { Id = 1, Email = User.Email, UniqueKey = "1234" }));
            Assert.Equal("Data already exist", db.AddDeviceKey(new DeviceKey { Id = 1, Email = User.Email, UniqueKey = "5678" }));
            Assert.Null(db.UpdateDeviceKey(new DeviceKey { Email = User.Email, UniqueKey = "5678" }));
            Assert.Equal("5678", db.GetDeviceInfo().UniqueKey);

            Assert.Null(db.DeleteDeviceKey(null));
            Assert.False(db.IsDeviceInfoExist());
        }

        [Fact]
        public void WithoutServerTheLoginPageShowsWhyAndNothingIsConnected()
        {
            DbService.Instance.DeleteDeviceKey(null);
            // The server is restarted in finally so later tests still find it, even if an assert
            // here fails.
            _fixture.StopServer();
            try
            {
                var user = new User();
                user.WaitFor("Connection refused");
                user.SignIn();
                // Once sign-in has also failed, the phrase must appear exactly twice on the
                // screen.
                Assert.Equal(2, Regex.Matches(user.Screen, "Connection refused").Count);
                Assert.False(NotificationsService.Instance.IsConnected);
            }
            finally
            {
                _fixture.StartServer();
            }
        }
    }
}
