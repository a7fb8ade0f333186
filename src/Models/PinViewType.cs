using Prism.Mvvm;

namespace EldaTra.Models
{
    /// <summary>
    /// The four PIN boxes, one digit each. Never null, since the page reads Text.Length on every
    /// change.
    /// </summary>
    public class PinViewType : BindableBase
    {
        string _pin1 = "", _pin2 = "", _pin3 = "", _pin4 = "";

        public string Pin1 { get => _pin1; set => SetProperty(ref _pin1, value); }

        public string Pin2 { get => _pin2; set => SetProperty(ref _pin2, value); }

        public string Pin3 { get => _pin3; set => SetProperty(ref _pin3, value); }

        public string Pin4 { get => _pin4; set => SetProperty(ref _pin4, value); }

        public void Clear() => Pin1 = Pin2 = Pin3 = Pin4 = string.Empty;

        public override string ToString() => Pin1 + Pin2 + Pin3 + Pin4;
    }
}
