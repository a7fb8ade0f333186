namespace EldaTra.Models
{
    /// <summary>
    /// The device record kept by DbService: the PIN registered on this device for an employee.
    /// </summary>
    public class DeviceKey
    {
        public int Id { get; set; }

        public string DeviceId { get; set; }

        public string Email { get; set; }

        public string UniqueKey { get; set; }
    }
}
