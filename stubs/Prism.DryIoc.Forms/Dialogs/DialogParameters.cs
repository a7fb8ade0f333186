// Stand-in for Prism's DialogParameters.
using System.Collections.Generic;

namespace Prism.Services.Dialogs
{
    public class DialogParameters : Dictionary<string, object>, IDialogParameters
    {
        public T GetValue<T>(string key) => TryGetValue(key, out var value) ? (T)value : default(T);
    }
}
