// Stand-in for System.Windows.Media, .Animation, .Imaging and .Shapes: brushes, colours,
// transforms and shapes hold their values; a storyboard completes after its duration.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
        public static Color FromArgb(byte a, byte r, byte g, byte b) { return new Color { A = a, R = r, G = g, B = b }; }
        public override string ToString() { return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", A, R, G, B); }
    }

    public static class Colors
    {
        public static Color Black { get { return Color.FromArgb(255, 0, 0, 0); } }
        public static Color Blue { get { return Color.FromArgb(255, 0, 0, 255); } }
        public static Color Cyan { get { return Color.FromArgb(255, 0, 255, 255); } }
        public static Color DarkGray { get { return Color.FromArgb(255, 169, 169, 169); } }
        public static Color Gray { get { return Color.FromArgb(255, 128, 128, 128); } }
        public static Color Green { get { return Color.FromArgb(255, 0, 128, 0); } }
        public static Color Magenta { get { return Color.FromArgb(255, 255, 0, 255); } }
        public static Color Red { get { return Color.FromArgb(255, 255, 0, 0); } }
        public static Color Transparent { get { return Color.FromArgb(0, 255, 255, 255); } }
        public static Color White { get { return Color.FromArgb(255, 255, 255, 255); } }

        /// <summary>A colour by name (these and the other XAML names the app uses) or #AARRGGBB / #RRGGBB.</summary>
        public static bool TryParse(string text, out Color color)
        {
            color = default(Color);
            text = text.Trim();
            if (text.StartsWith("#"))
            {
                string hex = text.Substring(1);
                if (hex.Length == 6)
                    hex = "FF" + hex;
                if (hex.Length != 8 || !uint.TryParse(hex, NumberStyles.HexNumber, null, out uint argb))
                    return false;
                color = Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
                return true;
            }
            PropertyInfo named = typeof(Colors).GetProperty(text, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            if (named != null)
            {
                color = (Color)named.GetValue(null);
                return true;
            }
            if (Extra.TryGetValue(text, out uint value))
            {
                color = Color.FromArgb(255, (byte)(value >> 16), (byte)(value >> 8), (byte)value);
                return true;
            }
            return false;
        }

        static readonly Dictionary<string, uint> Extra = new Dictionary<string, uint>(StringComparer.OrdinalIgnoreCase)
        {
            { "Beige", 0xF5F5DC }, { "Lime", 0x00FF00 }, { "Silver", 0xC0C0C0 }, { "Navy", 0x000080 },
            { "DarkBlue", 0x00008B }, { "DarkGreen", 0x006400 }, { "DarkRed", 0x8B0000 }, { "Gold", 0xFFD700 },
            { "Pink", 0xFFC0CB }, { "SkyBlue", 0x87CEEB }, { "DodgerBlue", 0x1E90FF }, { "LightBlue", 0xADD8E6 },
            { "LightGreen", 0x90EE90 }, { "YellowGreen", 0x9ACD32 }, { "Violet", 0xEE82EE }, { "WhiteSmoke", 0xF5F5F5 },
            { "Aqua", 0x00FFFF }, { "Olive", 0x808000 }, { "Teal", 0x008080 }, { "Maroon", 0x800000 }, { "Fuchsia", 0xFF00FF },
        };
    }

    public abstract class Brush : DependencyObject
    {
        public double Opacity { get; set; } = 1;
        public Transform Transform { get; set; }
    }

    public sealed class SolidColorBrush : Brush
    {
        public SolidColorBrush() { }
        public SolidColorBrush(Color color) { Color = color; }
        public Color Color { get; set; }
        public override string ToString() { return Color.ToString(); }
    }

    public enum Stretch { None, Fill, Uniform, UniformToFill }
    public enum PenLineCap { Flat, Square, Round, Triangle }

    public class FontFamily
    {
        public FontFamily(string familyName) { Source = familyName; }
        public string Source { get; private set; }
    }

    public struct FontWeight { internal int Weight; }
    public static class FontWeights
    {
        public static FontWeight Normal { get { return new FontWeight { Weight = 400 }; } }
        public static FontWeight Bold { get { return new FontWeight { Weight = 700 }; } }
        public static FontWeight Light { get { return new FontWeight { Weight = 300 }; } }
    }
    public struct FontStyle { internal int Style; }
    public static class FontStyles
    {
        public static FontStyle Normal { get { return new FontStyle(); } }
    }
    public struct FontStretch { internal int Stretch; }

    public abstract class GeneralTransform : DependencyObject
    {
        /// <summary>
        /// Every transform, rotate and translate included, gives the point back unchanged in this
        /// stub; the platform maps it through the transform.
        /// </summary>
        public Point Transform(Point point) { return point; }
    }

    public abstract class Transform : GeneralTransform { }
    /// <summary>
    /// ScaleTransform and SkewTransform hold none of their scale, skew or centre values in this
    /// stub.
    /// </summary>
    public sealed class ScaleTransform : Transform { }
    public sealed class SkewTransform : Transform { }
    public sealed class RotateTransform : Transform { public double Angle { get; set; } }
    public sealed class TranslateTransform : Transform { public double X { get; set; } public double Y { get; set; } }

    [ContentProperty("Children")]
    public sealed class TransformGroup : Transform
    {
        public TransformGroup() { Children = new Collection<Transform>(); }
        public Collection<Transform> Children { get; private set; }
    }



    public sealed class DoubleCollection : Collection<double> { }

    public abstract class ImageSource : DependencyObject { }

    public static class VisualTreeHelper
    {
        public static int GetChildrenCount(DependencyObject reference) { return (reference as UIElement)?.VisualChildren().Count() ?? 0; }
        public static DependencyObject GetChild(DependencyObject reference, int childIndex) { return ((UIElement)reference).VisualChildren().ElementAt(childIndex); }
    }

    /// <summary>Rendering is raised once a frame while time passes.</summary>
    public static class CompositionTarget
    {
        public static event EventHandler Rendering;
        internal static bool HasRendering { get { return Rendering != null; } }
        internal static void RaiseRendering() { Rendering?.Invoke(null, EventArgs.Empty); }
        internal static void Reset() { Rendering = null; }
    }
}

namespace System.Windows.Media.Imaging
{

    public abstract class BitmapSource : ImageSource
    {
        public int PixelWidth { get; protected set; }
        public int PixelHeight { get; protected set; }
        public System.IO.Stream Stream { get; private set; }
        /// <summary>
        /// The stream is only kept: nothing is decoded, so PixelWidth and PixelHeight stay 0,
        /// unlike the platform, which reads the image and sets them.
        /// </summary>
        public void SetSource(System.IO.Stream streamSource) { Stream = streamSource; }
    }

    public sealed class BitmapImage : BitmapSource
    {
        public BitmapImage() { }
        public BitmapImage(Uri uriSource) { UriSource = uriSource; }
        public Uri UriSource { get; set; }
        /// <summary>
        /// This stub never raises either event, while the platform raises ImageOpened or
        /// ImageFailed once the image loads or fails.
        /// </summary>
        public event EventHandler<RoutedEventArgs> ImageOpened;
        public event EventHandler<System.Windows.Controls.ExceptionRoutedEventArgs> ImageFailed;
    }

}

namespace System.Windows.Media.Animation
{

    public struct RepeatBehavior
    {
        public RepeatBehavior(double count) : this() { Count = count; HasCount = true; }
        public RepeatBehavior(TimeSpan duration) : this() { Duration = duration; HasDuration = true; }
        public static RepeatBehavior Forever { get { return new RepeatBehavior { IsForever = true }; } }
        public double Count { get; private set; }
        public TimeSpan Duration { get; private set; }
        public bool HasCount { get; private set; }
        public bool HasDuration { get; private set; }
        internal bool IsForever { get; private set; }
    }

    public abstract class Timeline : DependencyObject
    {
        public Duration Duration { get; set; } = Duration.Automatic;
        public TimeSpan? BeginTime { get; set; } = TimeSpan.Zero;
        public bool AutoReverse { get; set; }
        public RepeatBehavior RepeatBehavior { get; set; } = new RepeatBehavior(1);
        public event EventHandler Completed;

        /// <summary>How long one run of the timeline takes, as its duration (or its key frames) says.</summary>
        internal virtual TimeSpan NaturalLength { get { return Duration.HasTimeSpan ? Duration.TimeSpan : TimeSpan.Zero; } }

        internal TimeSpan Length
        {
            get
            {
                TimeSpan once = Duration.HasTimeSpan ? Duration.TimeSpan : NaturalLength;
                if (AutoReverse)
                    once += once;
                // A RepeatBehavior given as a duration counts as a single run here, whereas the
                // platform keeps repeating for that span.
                double count = RepeatBehavior.HasCount ? RepeatBehavior.Count : 1;
                // A null BeginTime counts as zero, so the storyboard still completes; on the
                // platform a null BeginTime keeps the timeline from playing at all.
                return (BeginTime ?? TimeSpan.Zero) + TimeSpan.FromTicks((long)(once.Ticks * count));
            }
        }

        internal bool Endless { get { return RepeatBehavior.IsForever; } }

        internal void RaiseCompleted() { Completed?.Invoke(this, EventArgs.Empty); }
    }

    [ContentProperty("Children")]
    public sealed class Storyboard : Timeline
    {
        static readonly DependencyProperty TargetNameProperty = DependencyProperty.RegisterAttached("TargetName", typeof(string), typeof(Storyboard), null);
        static readonly DependencyProperty TargetPropertyProperty = DependencyProperty.RegisterAttached("TargetProperty", typeof(PropertyPath), typeof(Storyboard), null);
        static readonly DependencyProperty TargetProperty = DependencyProperty.RegisterAttached("Target", typeof(DependencyObject), typeof(Storyboard), null);
        DispatcherTimer timer;

        public Storyboard() { Children = new Collection<Timeline>(); }
        public Collection<Timeline> Children { get; private set; }

        public static void SetTarget(Timeline timeline, DependencyObject target) { timeline.SetValue(TargetProperty, target); }
        public static void SetTargetProperty(Timeline element, PropertyPath path) { element.SetValue(TargetPropertyProperty, path); }
        public static void SetTargetName(Timeline element, string name) { element.SetValue(TargetNameProperty, name); }

        internal override TimeSpan NaturalLength
        {
            get { return Children.Count == 0 ? TimeSpan.Zero : Children.Max(c => c.Length); }
        }


        /// <summary>Runs the storyboard: its targets are not animated; it completes after its length.</summary>
        public void Begin()
        {
            Stop();
            if (Endless)
                return;
            timer = new DispatcherTimer { Interval = Length };
            timer.Tick += (s, e) =>
            {
                Stop();
                foreach (Timeline child in Children)
                    child.RaiseCompleted();
                RaiseCompleted();
            };
            timer.Start();
        }

        public void Stop()
        {
            timer?.Stop();
            timer = null;
        }

    }

    public sealed class DoubleAnimation : Timeline
    {
        public double? From { get; set; }
        public double? To { get; set; }
    }

    public sealed class PointAnimation : Timeline
    {
        public Point? From { get; set; }
        public Point? To { get; set; }
    }

    public struct KeyTime
    {
        public TimeSpan TimeSpan { get; private set; }
        public static KeyTime FromTimeSpan(TimeSpan timeSpan) { return new KeyTime { TimeSpan = timeSpan }; }
        public static implicit operator KeyTime(TimeSpan timeSpan) { return FromTimeSpan(timeSpan); }
    }

    public sealed class KeySpline : DependencyObject
    {
        public Point ControlPoint1 { get; set; }
        public Point ControlPoint2 { get; set; }
    }

    public abstract class DoubleKeyFrame : DependencyObject
    {
        public KeyTime KeyTime { get; set; }
        public double Value { get; set; }
    }
    public sealed class EasingDoubleKeyFrame : DoubleKeyFrame { }
    public sealed class SplineDoubleKeyFrame : DoubleKeyFrame { public KeySpline KeySpline { get; set; } }

    [ContentProperty("KeyFrames")]
    public sealed class DoubleAnimationUsingKeyFrames : Timeline
    {
        public DoubleAnimationUsingKeyFrames() { KeyFrames = new Collection<DoubleKeyFrame>(); }
        public Collection<DoubleKeyFrame> KeyFrames { get; private set; }
        internal override TimeSpan NaturalLength { get { return KeyFrames.Count == 0 ? TimeSpan.Zero : KeyFrames.Max(k => k.KeyTime.TimeSpan); } }
    }

}

namespace System.Windows.Shapes
{
    using System.Windows.Media;

    public abstract class Shape : FrameworkElement
    {
        public Brush Fill { get; set; }
        public Brush Stroke { get; set; }
        public double StrokeThickness { get; set; } = 1;
        public Stretch Stretch { get; set; }
        public PenLineCap StrokeStartLineCap { get; set; }
        public PenLineCap StrokeEndLineCap { get; set; }
        public DoubleCollection StrokeDashArray { get; set; }
    }

    public sealed class Rectangle : Shape
    {
    }

    public sealed class Ellipse : Shape { }

    public sealed class Line : Shape
    {
        public double X1 { get; set; }
        public double Y1 { get; set; }
        public double X2 { get; set; }
        public double Y2 { get; set; }
    }

}
