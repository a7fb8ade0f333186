/*
 * Shared by the whole test collection: points XDG_DATA_HOME at a new temporary folder so data
 * stored there starts empty, then starts the HRMS server at its default URL. StopServer and
 * StartServer let a test take the server down and build a fresh one, and disposal stops it. The
 * assembly attribute turns off parallel test runs.
 */
using System;
using System.IO;
using Microsoft.AspNetCore.Builder;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EldaTra.Tests
{
    /// <summary>
    /// A fresh app data folder for this run, and the HRMS server stand-in on loopback.
    /// </summary>
    public class HrmsFixture : IDisposable
    {
        WebApplication _server;

        public HrmsFixture()
        {
            var data = Path.Combine(Path.GetTempPath(), "eldatra-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(data);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);
            StartServer();
        }

        public void StartServer()
        {
            _server = HrmsServer.Program.Build(HrmsServer.Program.DefaultUrl);
            _server.StartAsync().Wait();
        }

        public void StopServer() => _server.StopAsync().Wait();

        public void Dispose() => StopServer();
    }
}
