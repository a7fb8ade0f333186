// Stand-in for the company's HRMS server: signs employees in, keeps the PIN each registers for a
// device, and pushes one-time passcodes over SignalR. It listens on this machine only.
using System;
using System.IO;
using System.Security.Cryptography;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace HrmsServer
{
    public static class Program
    {
        /// <summary>
        /// Where the app's Constants.HrmsHubUrl looks for the hub.
        /// </summary>
        public const string DefaultUrl = "http://localhost:5080";

        public static void Main(string[] args) => Build(args.Length > 0 ? args[0] : DefaultUrl).Run();

        /// <summary>
        /// The hub is at /hrms. POST /otp/{email} sends that employee a new passcode and answers
        /// with it.
        /// </summary>
        public static WebApplication Build(string url)
        {
            var builder = WebApplication.CreateBuilder();
            builder.WebHost.UseUrls(url);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Services.AddSignalR();
            builder.Services.AddSingleton(new Employees(Path.Combine(AppContext.BaseDirectory, "employees.json")));

            var app = builder.Build();
            app.MapHub<HrmsHub>("/hrms");
            app.MapPost("/otp/{email}", async (string email, IHubContext<HrmsHub> hub) =>
            {
                var message = $"Your one-time passcode is {RandomNumberGenerator.GetInt32(1000000):D6}";
                await hub.Clients.Group(email.ToLowerInvariant()).SendAsync("ReceiveOtp", message);
                return message;
            });
            return app;
        }
    }
}
