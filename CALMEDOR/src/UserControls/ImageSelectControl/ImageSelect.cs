/*
 * A content view wrapping one image with a tap gesture. Its three bindable properties let callers
 * set the image, and the command and parameter the tap runs, from XAML or bindings.
 */
using System.Windows.Input;

namespace CALMEDOR.UserControls.ImageSelectControl;

/// <summary>
/// An image that runs TapCommand (with TapCommandParameter) when tapped.
/// </summary>
public class ImageSelect : ContentView
{
    /// <summary>
    /// Created with no default value or change callback, so the image source starts as null.
    /// </summary>
    public static readonly BindableProperty ImageSourceProperty =
        BindableProperty.Create(nameof(ImageSource), typeof(ImageSource), typeof(ImageSelect));

    public static readonly BindableProperty TapCommandProperty =
        BindableProperty.Create(nameof(TapCommand), typeof(ICommand), typeof(ImageSelect));

    public static readonly BindableProperty TapCommandParameterProperty =
        BindableProperty.Create(nameof(TapCommandParameter), typeof(object), typeof(ImageSelect));

    public ImageSource ImageSource
    {
        get => (ImageSource)GetValue(ImageSourceProperty);
        set => SetValue(ImageSourceProperty, value);
    }

    public ICommand TapCommand
    {
        get => (ICommand)GetValue(TapCommandProperty);
        set => SetValue(TapCommandProperty, value);
    }

    public object TapCommandParameter
    {
        get => GetValue(TapCommandParameterProperty);
        set => SetValue(TapCommandParameterProperty, value);
    }

    public ImageSelect()
    {
        var image = new Image();
        // These bindings use this control as their source rather than its binding context. Values
        // set on ImageSelect therefore flow to the inner image and gesture, whatever context the
        // caller provides.
        image.SetBinding(Image.SourceProperty, new Binding(nameof(ImageSource), source: this));
        var tap = new TapGestureRecognizer();
        tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(TapCommand), source: this));
        // A null TapCommand makes taps do nothing.
        tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding(nameof(TapCommandParameter), source: this));
        image.GestureRecognizers.Add(tap);
        Content = image;
    }
}
