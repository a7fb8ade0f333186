// Part of the HRMS server stand-in: the hub the app's NotificationsService calls. Each method
// returns null on success and otherwise the message the app shows.
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR;

namespace HrmsServer
{
    public class HrmsHub : Hub
    {
        readonly Employees _employees;

        public HrmsHub(Employees employees)
        {
            _employees = employees;
        }

        /// <summary>
        /// The lower-case email of the employee signed in on this connection, or null.
        /// </summary>
        string SignedIn
        {
            get => Context.Items.TryGetValue("email", out var email) ? (string)email : null;
            set => Context.Items["email"] = value;
        }

        public string Login(string email, string password)
        {
            if (!_employees.Passwords.TryGetValue(email, out var stored) || stored != password)
            {
                return "Invalid email or password";
            }
            SignedIn = email.ToLowerInvariant();
            return null;
        }

        public string GeneratePin(string email, string pin, string deviceId)
        {
            if (SignedIn != email.ToLowerInvariant())
            {
                return "Sign in with your email and password first";
            }
            _employees.Pins[(SignedIn, deviceId)] = pin;
            return null;
        }

        public string ValidateEmployee(string email, string pin, string deviceId)
        {
            if (!_employees.Passwords.ContainsKey(email))
            {
                return "Unknown employee";
            }
            if (!_employees.Pins.TryGetValue((email.ToLowerInvariant(), deviceId), out var stored))
            {
                return "This device is not registered; use Forgot Pin";
            }
            if (stored != pin)
            {
                return "Failure";
            }
            SignedIn = email.ToLowerInvariant();
            return null;
        }

        public async Task<string> Subscribe()
        {
            if (SignedIn == null)
            {
                return "Sign in first";
            }
            await Groups.AddToGroupAsync(Context.ConnectionId, SignedIn);
            return null;
        }
    }
}
