using EldaTra.Views;

namespace EldaTra
{
    internal static class Constants
    {
        internal const string ErrorDialog = "ErrorDialog";
        internal const string InfoDialog = "InfoDialog";
        /// <summary>
        /// Spelled to match the BusyPopUpPage class name, case included.
        /// </summary>
        internal static readonly string BusyPage = "BusyPopUpPage";
        /// <summary>
        /// The HRMS server's SignalR hub; its stand-in in stubs/HrmsServer listens here on this machine.
        /// </summary>
        internal const string HrmsHubUrl = "http://localhost:5080/hrms";
    }
}
