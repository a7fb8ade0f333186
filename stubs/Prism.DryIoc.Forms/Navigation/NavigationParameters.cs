// Stand-in for Prism's NavigationParameters.
using System.Collections.Generic;

namespace Prism.Navigation
{
    public class NavigationParameters : Dictionary<string, object>, INavigationParameters
    {
    }
}
