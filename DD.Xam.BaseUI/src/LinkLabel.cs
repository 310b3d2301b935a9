/*
 * A Label with a bindable LinkColor that takes on TextColor for as long as LinkColor itself is
 * still unset.
 */
using Xamarin.Forms;

namespace RENLAVO.Xam.BaseUI
{
  public class LinkLabel : Label
  {

    public static readonly BindableProperty LinkColorProperty =
      BindableProperty.Create(
        propertyName: nameof(LinkColor),
        returnType: typeof(Color),
        declaringType: typeof(LinkLabel),
        defaultValue: Color.Default,
        propertyChanged: null,
        defaultValueCreator: null,
        coerceValue: null,
        defaultBindingMode: BindingMode.OneWay);

    public Color LinkColor
    {
      get => (Color)GetValue(LinkColorProperty);
      set => SetValue(LinkColorProperty, value);
    }

    protected override void OnPropertyChanged(string propertyName = null)
    {
      base.OnPropertyChanged(propertyName);
      if (propertyName == Label.TextColorProperty.PropertyName)
      {
        // TextColor is copied only while LinkColor equals Color.Default. For example, setting
        // TextColor to Red makes LinkColor Red, and a later TextColor of Blue leaves it Red.
        LinkColor = LinkColor != Color.Default ? LinkColor : TextColor;
      }
    }
  }
}
