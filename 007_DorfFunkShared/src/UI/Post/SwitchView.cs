using Xamarin.Forms;

namespace DorfFunkShared.UI.Post
{
    /// <summary>
    /// A switch whose toggled state is set and read as SwitchIsToggled.
    /// </summary>
    public class SwitchView : StackLayout
    {
        public static readonly BindableProperty SwitchIsToggledProperty = BindableProperty.Create(nameof(SwitchIsToggled), typeof(bool), typeof(SwitchView), false, BindingMode.TwoWay);

        public SwitchView()
        {
            var toggle = new Switch();
            toggle.SetBinding(Switch.IsToggledProperty, new Binding(nameof(SwitchIsToggled), BindingMode.TwoWay, source: this));
            Children.Add(toggle);
        }

        public bool SwitchIsToggled
        {
            get => (bool)GetValue(SwitchIsToggledProperty);
            set => SetValue(SwitchIsToggledProperty, value);
        }
    }
}
