// Part of the phone stand-in: this machine's name is the device id, the same from run to run.
using System;
using EldaTra.Services;

namespace DeviceHost
{
    public class DeviceInfo : IDeviceInfo
    {
        public string GetDeviceId() => Environment.MachineName;
    }
}
