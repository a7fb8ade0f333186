using Xunit;

namespace EldaTra.Tests
{
    /// <summary>
    /// The app's services are one per process, so its tests run one at a time around one server.
    /// </summary>
    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<HrmsFixture>
    {
    }
}
