namespace EldaTra.Models
{
    /// <summary>
    /// One passcode in the notifications list.
    /// </summary>
    public class NotificationItem
    {
        public string Message { get; set; }

        public string Title { get; set; }
    }
}
