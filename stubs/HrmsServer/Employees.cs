// Part of the HRMS server stand-in: the employees of employees.json, and the PINs registered for
// their devices, kept in memory.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace HrmsServer
{
    public class Employees
    {
        public Employees(string path)
        {
            Passwords = new Dictionary<string, string>(JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)), StringComparer.OrdinalIgnoreCase);
        }

        public IReadOnlyDictionary<string, string> Passwords { get; }

        /// <summary>
        /// The PIN for each lower-case email and device id.
        /// </summary>
        public ConcurrentDictionary<(string Email, string DeviceId), string> Pins { get; } = new ConcurrentDictionary<(string, string), string>();
    }
}
