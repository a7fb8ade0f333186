using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR.Client;
using Prism.Events;
using Xamarin.Forms;
using EldaTra.Events;

namespace EldaTra.Services
{
    public sealed class NotificationsService
    {
        #region Constructor
        /// <summary>
        /// Lazy creation gives one connection to the HRMS server per process, built on first access
        /// to Instance.
        /// </summary>
        static readonly Lazy<NotificationsService> _service = new Lazy<NotificationsService>(() =>
        {
            return new NotificationsService();
        });

        NotificationsService()
        {
            _connection = new HubConnectionBuilder().WithUrl(Constants.HrmsHubUrl).Build();
            _connection.On<string>("ReceiveOtp", message => Events.GetEvent<NotifyEvent>().Publish(message));
            _connection.Closed += OnClosed;
        }
        #endregion

        #region PublicMethods and Properties
        public static NotificationsService Instance => _service.Value;

        public IEventAggregator Events { get; } = new EventAggregator();

        /// <summary>
        /// True only while this connection is subscribed to the employee's passcodes.
        /// </summary>
        public bool IsConnected { get; private set; }

        /// <summary>
        /// A connection that cannot be opened is told as an AlertEvent with the reason.
        /// </summary>
        public async Task ConnectAsync()
        {
            try
            {
                await EnsureConnectedAsync();
            }
            catch (Exception e)
            {
                Events.GetEvent<AlertEvent>().Publish(e.Message);
            }
        }

        /// <summary>
        /// Signs this connection in. Returns null on success and a message otherwise.
        /// </summary>
        public Task<string> LoginAsync(string email, string password) => InvokeAsync("Login", email, password);

        /// <summary>
        /// Registers the PIN for this device. Returns null on success and a message otherwise.
        /// </summary>
        public Task<string> GeneratePinAsync(string email, string pin, string deviceId) => InvokeAsync("GeneratePin", email, pin, deviceId);

        /// <summary>
        /// Signs this connection in with the PIN. Returns null on success, "Failure" for a wrong PIN
        /// and a message otherwise.
        /// </summary>
        public Task<string> ValidateEmployeeAsync(string email, string pin, string deviceId) => InvokeAsync("ValidateEmployee", email, pin, deviceId);

        /// <summary>
        /// Subscribes the signed-in employee to passcodes, then tells the outcome as an AlertEvent.
        /// </summary>
        public async Task SubscribeAsync()
        {
            var result = await InvokeAsync("Subscribe");
            IsConnected = result == null;
            Events.GetEvent<AlertEvent>().Publish(result ?? "Connected");
        }

        public Task CloseConnectionAsync() => _connection.StopAsync();
        #endregion

        #region PrivateMethods and Properties
        readonly HubConnection _connection;
        Task _starting;

        /// <summary>
        /// Opens a closed connection again, and waits for one that is opening.
        /// </summary>
        Task EnsureConnectedAsync()
        {
            if (_connection.State == HubConnectionState.Disconnected)
            {
                _starting = _connection.StartAsync();
            }
            return _starting;
        }

        async Task<string> InvokeAsync(string method, params object[] arguments)
        {
            try
            {
                await EnsureConnectedAsync();
                return await _connection.InvokeCoreAsync<string>(method, arguments);
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        Task OnClosed(Exception error)
        {
            IsConnected = false;
            Device.BeginInvokeOnMainThread(() => Events.GetEvent<AlertEvent>().Publish("Connection closed"));
            return Task.CompletedTask;
        }
        #endregion
    }
}
