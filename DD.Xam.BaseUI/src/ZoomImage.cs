/*
 * Extends Image with string-based image and placeholder sources plus a zoom range. SourceType
 * sorts ImageSource into a web or a file source with a URL-like regex, and it does this on each
 * read. CurrentScale binds two-way, and each change to it is reported through ScaleChanged along
 * with MinScale at that moment. Nothing here clamps CurrentScale to the MinScale–MaxScale range;
 * the bounds are only stored.
 */
using System;
using Xamarin.Forms;
using System.Text.RegularExpressions;

namespace RENLAVO.Xam.BaseUI
{
  public class ZoomImage : Image
  {
    public ZoomImageSourceType SourceType
    {
      get
      {
        // This is evaluated on every get and is not cached. A match needs at least one literal
        // dot, so a name without a dot, such as the default placeholder name, falls to FileSource.
        // ImageSource defaults to null, and Regex.IsMatch throws ArgumentNullException on null
        // input, so set ImageSource before reading this.
        if (Regex.IsMatch(ImageSource, @"^(?:http(s)?:\/\/)?[\w.-]+(?:\.[\w\.-]+)+[\w\-\._~:/?#[\]@!\$&'\(\)\*\+,;=.]+$", RegexOptions.IgnoreCase))
        {
          return ZoomImageSourceType.WebSource;
        }

        return ZoomImageSourceType.FileSource;
      }
    }

    public static readonly BindableProperty ImageSourceProperty =
      BindableProperty.Create(
        propertyName: nameof(ImageSource),
        returnType: typeof(string),
        declaringType: typeof(ZoomImage),
        defaultValue: default(string),
        propertyChanged: null,
        defaultValueCreator: null,
        coerceValue: null);

    public string ImageSource
    {
      get => (string)GetValue(ImageSourceProperty);
      set => SetValue(ImageSourceProperty, value);
    }

    /// <summary>
    /// The placeholder defaults are plain strings. SourceType never inspects them; it looks only at
    /// ImageSource.
    /// </summary>
    public static readonly BindableProperty PlaceholderSourceProperty =
      BindableProperty.Create(
        propertyName: nameof(PlaceholderSource),
        returnType: typeof(string),
        declaringType: typeof(ZoomImage),
        defaultValue: "placeholder_inverted",
        propertyChanged: null,
        defaultValueCreator: null,
        coerceValue: null);

    public string PlaceholderSource
    {
      get => (string)GetValue(PlaceholderSourceProperty);
      set => SetValue(PlaceholderSourceProperty, value);
    }

    public static readonly BindableProperty ErrorPlaceholderSourceProperty =
      BindableProperty.Create(
        propertyName: nameof(ErrorPlaceholderSource),
        returnType: typeof(string),
        declaringType: typeof(ZoomImage),
        defaultValue: "placeholder_error_inverted",
        propertyChanged: null,
        defaultValueCreator: null,
        coerceValue: null);

    public string ErrorPlaceholderSource
    {
      get => (string)GetValue(ErrorPlaceholderSourceProperty);
      set => SetValue(ErrorPlaceholderSourceProperty, value);
    }

    /// <summary>
    /// The default mode is TwoWay, so values set on the control flow back to a bound source
    /// property without the binding declaring a mode.
    /// </summary>
    public static readonly BindableProperty CurrentScaleProperty =
      BindableProperty.Create(
        propertyName: nameof(CurrentScale),
        returnType: typeof(double),
        declaringType: typeof(ZoomImage),
        defaultValue: 1.0,
        propertyChanged: null,
        defaultValueCreator: null,
        coerceValue: null,
        defaultBindingMode: BindingMode.TwoWay);

    public event EventHandler<ScaleChangedEventArgs> ScaleChanged;
    public double CurrentScale
    {
      get => (double)GetValue(CurrentScaleProperty);
      set => SetValue(CurrentScaleProperty, value);
    }

    public static readonly BindableProperty MinScaleProperty =
      BindableProperty.Create(
        propertyName: nameof(MinScale),
        returnType: typeof(double),
        declaringType: typeof(ZoomImage),
        defaultValue: 1.0,
        propertyChanged: null,
        defaultValueCreator: null,
        coerceValue: null);

    public double MinScale
    {
      get => (double)GetValue(MinScaleProperty);
      set => SetValue(MinScaleProperty, value);
    }

    /// <summary>
    /// With the defaults, the range runs from 1.0 to 3.0, which is up to three times the starting
    /// CurrentScale of 1.0.
    /// </summary>
    public static readonly BindableProperty MaxScaleProperty =
      BindableProperty.Create(
        propertyName: nameof(MaxScale),
        returnType: typeof(double),
        declaringType: typeof(ZoomImage),
        defaultValue: 3.0,
        propertyChanged: null,
        defaultValueCreator: null,
        coerceValue: null);

    public double MaxScale
    {
      get => (double)GetValue(MaxScaleProperty);
      set => SetValue(MaxScaleProperty, value);
    }

    /// <summary>
    /// This runs for every property change, but only a change to CurrentScale raises ScaleChanged,
    /// and it does so after the base call has raised PropertyChanged. The args read both values at
    /// raise time, so a change to 2.5 with MinScale 1.0 carries (2.5, 1.0). MaxScale is not
    /// included.
    /// </summary>
    protected override void OnPropertyChanged(string propertyName = null)
    {
      base.OnPropertyChanged(propertyName);
      if(propertyName == CurrentScaleProperty.PropertyName)
        ScaleChanged?.Invoke(this, new ScaleChangedEventArgs(CurrentScale, MinScale));
    }
  }

  /// <summary>
  /// An immutable snapshot: both values are fixed by the constructor and exposed through get-only
  /// properties.
  /// </summary>
  public class ScaleChangedEventArgs : EventArgs
  {
    public double CurrentScale { get; }

    public double MinScale { get; }

    public ScaleChangedEventArgs(double currentScale, double minScale)
    {
      CurrentScale = currentScale;
      MinScale = minScale;
    }
  }
}
