// Stand-in for the phone: runs the app on a main-thread loop, prints its screen whenever it
// changes, and reads one command a line from standard input (a terminal or a pipe).
using System;
using System.Threading;

namespace DeviceHost
{
    public static class Program
    {
        public static void Main()
        {
            var phone = new Phone();
            var quit = false;
            string line;
            new Thread(() =>
            {
                // A scripted run waits for the app to settle before each command.
                while (WaitUntilSettled(phone.MainThread) && (line = Console.ReadLine()) != null && line.Trim() != "quit")
                {
                    var command = line;
                    phone.MainThread.Post(() => phone.Execute(command));
                }
                phone.MainThread.Post(() => quit = true);
            }) { IsBackground = true }.Start();

            string shown = null;
            phone.MainThread.Post(() => { });
            while (!quit)
            {
                phone.MainThread.RunNext(Timeout.InfiniteTimeSpan);
                var screen = phone.MainThread.IsIdle ? phone.Screen : shown;
                if (screen != shown)
                {
                    shown = screen;
                    Console.WriteLine(Environment.NewLine + shown);
                }
            }
        }

        static bool WaitUntilSettled(MainThread mainThread)
        {
            do
            {
                Thread.Sleep(100);
            }
            while (!mainThread.IsIdle || DateTime.UtcNow - mainThread.LastActivity < TimeSpan.FromMilliseconds(500));
            return true;
        }
    }
}
