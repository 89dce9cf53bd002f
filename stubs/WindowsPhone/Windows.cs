// Stand-in for System.Windows (Silverlight for Windows Phone): the element base classes,
// properties, resources, Application and MessageBox.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace System.Windows
{
    public delegate void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e);

    public class PropertyMetadata
    {
        public PropertyMetadata(object defaultValue) { DefaultValue = defaultValue; }
        public PropertyMetadata(PropertyChangedCallback propertyChangedCallback) { PropertyChangedCallback = propertyChangedCallback; }
        public PropertyMetadata(object defaultValue, PropertyChangedCallback propertyChangedCallback)
        {
            DefaultValue = defaultValue;
            PropertyChangedCallback = propertyChangedCallback;
        }
        public object DefaultValue { get; set; }
        public PropertyChangedCallback PropertyChangedCallback { get; set; }
    }

    public sealed class DependencyProperty
    {
        internal string Name;
        internal Type PropertyType;
        internal PropertyMetadata Metadata;

        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
        {
            var dp = new DependencyProperty { Name = name, PropertyType = propertyType, Metadata = typeMetadata ?? new PropertyMetadata(null) };
            if (dp.Metadata.DefaultValue == null && propertyType.IsValueType)
                dp.Metadata.DefaultValue = Activator.CreateInstance(propertyType);
            return dp;
        }

        public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType, PropertyMetadata defaultMetadata)
        {
            return Register(name, propertyType, ownerType, defaultMetadata);
        }
    }

    public class DependencyPropertyChangedEventArgs : EventArgs
    {
        public DependencyPropertyChangedEventArgs(DependencyProperty property, object oldValue, object newValue)
        {
            Property = property;
            OldValue = oldValue;
            NewValue = newValue;
        }
        public DependencyProperty Property { get; private set; }
        public object OldValue { get; private set; }
        public object NewValue { get; private set; }
    }

    public delegate void DependencyPropertyChangedEventHandler(object sender, DependencyPropertyChangedEventArgs e);

    public abstract class DependencyObject
    {
        readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        public Dispatcher Dispatcher { get { return Dispatcher.Current; } }

        public bool CheckAccess() { return Dispatcher.CheckAccess(); }

        public object GetValue(DependencyProperty dp)
        {
            return values.TryGetValue(dp, out object value) ? value : dp.Metadata.DefaultValue;
        }

        public void SetValue(DependencyProperty dp, object value)
        {
            object old = GetValue(dp);
            values[dp] = value;
            if (!Equals(old, value))
                dp.Metadata.PropertyChangedCallback?.Invoke(this, new DependencyPropertyChangedEventArgs(dp, old, value));
        }

    }

    public enum Visibility { Visible, Collapsed }
    public enum HorizontalAlignment { Left, Center, Right, Stretch }
    public enum VerticalAlignment { Top, Center, Bottom, Stretch }
    public enum TextAlignment { Center, Left, Right, Justify }
    public enum TextWrapping { NoWrap, Wrap }
    public enum GridUnitType { Auto, Pixel, Star }
    public enum DurationType { Automatic, TimeSpan, Forever }
    public enum MessageBoxButton { OK, OKCancel }
    public enum MessageBoxResult { None = 0, OK = 1, Cancel = 2, Yes = 6, No = 7 }

    public struct Thickness
    {
        public Thickness(double uniformLength) : this(uniformLength, uniformLength, uniformLength, uniformLength) { }
        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left; Top = top; Right = right; Bottom = bottom;
        }
        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", Left, Top, Right, Bottom); }
    }

    public struct CornerRadius
    {
        public CornerRadius(double uniformRadius) : this() { TopLeft = TopRight = BottomRight = BottomLeft = uniformRadius; }
        public double TopLeft { get; set; }
        public double TopRight { get; set; }
        public double BottomRight { get; set; }
        public double BottomLeft { get; set; }
    }

    public struct Point
    {
        public Point(double x, double y) { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "{0},{1}", X, Y); }
    }

    public struct Size
    {
        public Size(double width, double height) { Width = width; Height = height; }
        public double Width { get; set; }
        public double Height { get; set; }
    }

    public struct Rect
    {
        public Rect(double x, double y, double width, double height) { X = x; Y = y; Width = width; Height = height; }
        public Rect(Point point, Size size) : this(point.X, point.Y, size.Width, size.Height) { }
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public bool Contains(Point point)
        {
            return point.X >= X && point.X <= X + Width && point.Y >= Y && point.Y <= Y + Height;
        }
    }

    public struct GridLength
    {
        public GridLength(double pixels) : this(pixels, GridUnitType.Pixel) { }
        public GridLength(double value, GridUnitType type) { Value = value; GridUnitType = type; }
        public static GridLength Auto { get { return new GridLength(1, GridUnitType.Auto); } }
        public double Value { get; private set; }
        public GridUnitType GridUnitType { get; private set; }
    }

    public struct Duration
    {
        readonly TimeSpan timeSpan;
        readonly DurationType type;
        public Duration(TimeSpan timeSpan) { this.timeSpan = timeSpan; type = DurationType.TimeSpan; }
        Duration(DurationType type) { timeSpan = TimeSpan.Zero; this.type = type; }
        public static Duration Automatic { get { return new Duration(DurationType.Automatic); } }
        public static Duration Forever { get { return new Duration(DurationType.Forever); } }
        public bool HasTimeSpan { get { return type == DurationType.TimeSpan; } }
        public TimeSpan TimeSpan { get { return timeSpan; } }
        public static implicit operator Duration(TimeSpan timeSpan) { return new Duration(timeSpan); }
    }

    public class PropertyPath
    {
        /// <summary>
        /// The path parameters are dropped here; the real PropertyPath uses them to fill the path's
        /// numbered placeholders.
        /// </summary>
        public PropertyPath(string path, params object[] pathParameters) { Path = path; }
        public PropertyPath(object parameter) { Path = parameter as string; }
        public string Path { get; private set; }
    }

    public class RoutedEventArgs : EventArgs
    {
        public object OriginalSource { get; internal set; }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedPropertyChangedEventArgs<T> : RoutedEventArgs
    {
        public RoutedPropertyChangedEventArgs(T oldValue, T newValue) { OldValue = oldValue; NewValue = newValue; }
        public T OldValue { get; private set; }
        public T NewValue { get; private set; }
    }

    public delegate void RoutedPropertyChangedEventHandler<T>(object sender, RoutedPropertyChangedEventArgs<T> e);

    public class SizeChangedEventArgs : RoutedEventArgs
    {
    }

    public delegate void SizeChangedEventHandler(object sender, SizeChangedEventArgs e);

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled) { ExceptionObject = ex; Handled = handled; }
        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    /// <summary>Marks the property that a XAML element's content goes to.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name) { Name = name; }
        public string Name { get; private set; }
    }

    public class ResourceDictionary : IEnumerable
    {
        readonly Dictionary<object, object> items = new Dictionary<object, object>();
        public object this[object key]
        {
            // A key an element's dictionary lacks comes from the application's (the theme's), as on the phone.
            get { return items.TryGetValue(key, out object value) ? value : Application.Current?.Resources is ResourceDictionary app && app != this ? app[key] : null; }
            set { items[key] = value; }
        }
        public void Add(object key, object value) { items[key] = value; }
        public bool Contains(object key) { return items.ContainsKey(key); }
        public void Remove(object key) { items.Remove(key); }
        public int Count { get { return items.Count; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        internal IEnumerable<object> Values { get { return items.Values; } }
    }

    public class Setter
    {
        public DependencyProperty Property { get; set; }
        public object Value { get; set; }
    }

    [ContentProperty("Setters")]
    public class Style
    {
        public Style() { Setters = new List<Setter>(); }
        public Style(Type targetType) : this() { TargetType = targetType; }
        public Type TargetType { get; set; }
        public List<Setter> Setters { get; private set; }
    }

    /// <summary>A template: only stored (the XAML it was made from).</summary>
    public class FrameworkTemplate : DependencyObject
    {
        internal object Markup;
    }

    public class DataTemplate : FrameworkTemplate
    {
    }

    public class UIElement : DependencyObject
    {
        Visibility visibility;
        internal DependencyObject VisualParent;

        public Visibility Visibility
        {
            get { return visibility; }
            set { visibility = value; }
        }
        public double Opacity { get; set; } = 1.0;
        public bool IsHitTestVisible { get; set; } = true;
        public Transform RenderTransform { get; set; }
        public Point RenderTransformOrigin { get; set; }

        public event MouseButtonEventHandler MouseLeftButtonDown;
        public event MouseButtonEventHandler MouseLeftButtonUp;
        public event MouseEventHandler MouseMove;
        public event MouseEventHandler MouseLeave;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event RoutedEventHandler GotFocus;
        public event RoutedEventHandler LostFocus;
        public event EventHandler<GestureEventArgs> Tap;

        /// <summary>
        /// Empty in this stub; the real call runs a layout pass at once.
        /// </summary>
        public void UpdateLayout() { }

        /// <summary>The elements directly below this one.</summary>
        internal virtual IEnumerable<UIElement> VisualChildren() { return Enumerable.Empty<UIElement>(); }

        internal static void Adopt(DependencyObject parent, object child)
        {
            if (child is UIElement element)
            {
                element.VisualParent = parent;
                // An element added to the live tree gets Loaded once the code adding it has run.
                if (parent is FrameworkElement fe && fe.IsLoaded && element is FrameworkElement added)
                    Dispatcher.Current.BeginInvoke(() =>
                    {
                        if (element.VisualParent == parent && fe.IsLoaded && !added.IsLoaded)
                            FrameworkElement.RaiseLoaded(element);
                    });
                if (element is FrameworkElement child2)
                    child2.OnDataContextChanged();
            }
        }

        internal static void Orphan(object child)
        {
            if (child is UIElement element)
            {
                // A removed element loses the focus it (or what it holds) had: LostFocus comes once
                // the code removing it has run.
                for (UIElement el = FocusManager.GetFocusedElement() as UIElement; el != null; el = el.VisualParent as UIElement)
                    if (el == element)
                    {
                        object lost = FocusManager.GetFocusedElement();
                        Dispatcher.Current.BeginInvoke(() => { if (FocusManager.GetFocusedElement() == lost) FocusManager.SetFocused(null); });
                        break;
                    }
                element.VisualParent = null;
                if (element is FrameworkElement fe)
                    FrameworkElement.RaiseUnloaded(fe);
            }
        }

        // Routed events bubble from the source up the tree until handled.
        internal void RaiseMouseLeftButtonDown(MouseButtonEventArgs e) { for (UIElement el = this; el != null && !e.Handled; el = el.VisualParent as UIElement) el.MouseLeftButtonDown?.Invoke(el, e); }
        internal void RaiseMouseLeftButtonUp(MouseButtonEventArgs e) { for (UIElement el = this; el != null && !e.Handled; el = el.VisualParent as UIElement) el.MouseLeftButtonUp?.Invoke(el, e); }
        internal void RaiseMouseMove(MouseEventArgs e) { for (UIElement el = this; el != null; el = el.VisualParent as UIElement) el.MouseMove?.Invoke(el, e); }
        internal void RaiseMouseLeave(MouseEventArgs e) { MouseLeave?.Invoke(this, e); }
        internal void RaiseTap(GestureEventArgs e) { for (UIElement el = this; el != null && !e.Handled; el = el.VisualParent as UIElement) el.Tap?.Invoke(el, e); }
        internal void RaiseKeyDown(KeyEventArgs e) { for (UIElement el = this; el != null && !e.Handled; el = el.VisualParent as UIElement) el.KeyDown?.Invoke(el, e); }
        internal void RaiseKeyUp(KeyEventArgs e) { for (UIElement el = this; el != null && !e.Handled; el = el.VisualParent as UIElement) el.KeyUp?.Invoke(el, e); }
        /// <summary>
        /// Only the focused element gets GotFocus here, while in Silverlight it bubbles up the tree
        /// as LostFocus does below.
        /// </summary>
        internal void RaiseGotFocus() { GotFocus?.Invoke(this, new RoutedEventArgs { OriginalSource = this }); }
        internal void RaiseLostFocus() { for (UIElement el = this; el != null; el = el.VisualParent as UIElement) el.LostFocus?.Invoke(el, new RoutedEventArgs { OriginalSource = this }); }
    }

    public class FrameworkElement : UIElement
    {
        object dataContext;
        bool hasDataContext;
        internal bool IsLoaded;
        internal Dictionary<string, object> NameScope;
        internal List<Binding> Bindings;
        ResourceDictionary resources;

        public string Name { get; set; }
        public object Tag { get; set; }
        public double Width { get; set; } = double.NaN;
        public double Height { get; set; } = double.NaN;
        public double MaxWidth { get; set; } = double.PositiveInfinity;
        /// <summary>
        /// With no layout, this stub gives the set Width or 480, and the set Height or 800 below;
        /// the real values are the rendered size, 0 before the first layout.
        /// </summary>
        public double ActualWidth { get { return double.IsNaN(Width) ? 480 : Width; } }
        public double ActualHeight { get { return double.IsNaN(Height) ? 800 : Height; } }
        public Thickness Margin { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; } = HorizontalAlignment.Stretch;
        public VerticalAlignment VerticalAlignment { get; set; } = VerticalAlignment.Stretch;
        public Style Style { get; set; }
        public DependencyObject Parent { get { return VisualParent; } }

        public ResourceDictionary Resources
        {
            get { return resources ?? (resources = new ResourceDictionary()); }
            set { resources = value; }
        }

        public object DataContext
        {
            get
            {
                if (hasDataContext)
                    return dataContext;
                return (VisualParent as FrameworkElement)?.DataContext;
            }
            set
            {
                dataContext = value;
                hasDataContext = true;
                OnDataContextChanged();
            }
        }

        public event RoutedEventHandler Loaded;
        public event RoutedEventHandler Unloaded;
        /// <summary>
        /// Never raised in this stub; the real event fires after layout when the element's size
        /// changes.
        /// </summary>
        public event SizeChangedEventHandler SizeChanged;
        public event EventHandler LayoutUpdated;

        public object FindName(string name)
        {
            for (DependencyObject el = this; el != null; el = (el as UIElement)?.VisualParent)
            {
                var scope = (el as FrameworkElement)?.NameScope;
                if (scope != null)
                    return scope.TryGetValue(name, out object found) ? found : null;
            }
            return null;
        }

        /// <summary>Re-evaluates the bindings of this element and of those below it that inherit its data context.</summary>
        internal void OnDataContextChanged()
        {
            if (Bindings != null)
                foreach (Binding b in Bindings)
                    b.Update(this);
            foreach (UIElement child in VisualChildren())
                if (child is FrameworkElement fe && !fe.hasDataContext)
                    fe.OnDataContextChanged();
        }

        internal static void RaiseLoaded(UIElement element)
        {
            if (element is FrameworkElement fe)
            {
                fe.IsLoaded = true;
                fe.Loaded?.Invoke(fe, new RoutedEventArgs { OriginalSource = fe });
            }
            foreach (UIElement child in element.VisualChildren().ToList())
                RaiseLoaded(child);
        }

        /// <summary>A layout pass over the tree (a page laid out on arrival).</summary>
        internal static void RaiseLayoutUpdated(UIElement element)
        {
            (element as FrameworkElement)?.LayoutUpdated?.Invoke(element, EventArgs.Empty);
            foreach (UIElement child in element.VisualChildren().ToList())
                RaiseLayoutUpdated(child);
        }

        internal static void RaiseUnloaded(FrameworkElement fe)
        {
            if (!fe.IsLoaded)
                return;
            fe.IsLoaded = false;
            fe.Unloaded?.Invoke(fe, new RoutedEventArgs { OriginalSource = fe });
            foreach (UIElement child in fe.VisualChildren().ToList())
                if (child is FrameworkElement c)
                    RaiseUnloaded(c);
        }
    }

    /// <summary>A {Binding Path} of a XAML attribute: the property follows the data context.</summary>
    internal class Binding
    {
        internal System.Reflection.PropertyInfo Target;
        internal string Path;
        INotifyPropertyChanged source;

        internal void Update(FrameworkElement element)
        {
            if (source != null)
                source.PropertyChanged -= handler;
            object context = element.DataContext;
            source = context as INotifyPropertyChanged;
            if (source != null)
            {
                handler = (s, e) =>
                {
                    if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == Path)
                        Apply(element, context);
                };
                source.PropertyChanged += handler;
            }
            Apply(element, context);
        }

        PropertyChangedEventHandler handler;

        void Apply(FrameworkElement element, object context)
        {
            object value = context;
            if (context != null && !string.IsNullOrEmpty(Path))
                value = context.GetType().GetProperty(Path)?.GetValue(context);
            if (context == null)
                value = null;
            Target.SetValue(element, Xaml.XamlLoader.Convert(value, Target.PropertyType));
        }
    }

    public class Application
    {
        static Application current;
        UIElement rootVisual;

        public Application()
        {
            current = this;
            Resources = new ResourceDictionary();
            ApplicationLifetimeObjects = new List<object>();
            Host = new SilverlightHost();
            Theme.Fill(Resources);
        }

        public static Application Current { get { return current; } }

        public UIElement RootVisual
        {
            get { return rootVisual; }
            set { rootVisual = value; }
        }

        public ResourceDictionary Resources { get; set; }
        public System.Collections.IList ApplicationLifetimeObjects { get; private set; }
        public SilverlightHost Host { get; private set; }

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;
        public event EventHandler Exit;

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            Xaml.XamlLoader.LoadComponent(component, resourceLocator);
        }

        /// <summary>
        /// Goes through CloseApp, so PhoneApplicationService.Closing is raised here; the real
        /// Terminate ends the app without raising Closing.
        /// </summary>
        public void Terminate()
        {
            Microsoft.Phone.Controls.PhoneApplicationFrame.CloseApp();
        }

        internal bool RaiseUnhandledException(Exception ex)
        {
            var args = new ApplicationUnhandledExceptionEventArgs(ex, false);
            UnhandledException?.Invoke(this, args);
            return args.Handled;
        }

        internal void RaiseExit()
        {
            Exit?.Invoke(this, EventArgs.Empty);
        }

        internal static void Reset()
        {
            current = null;
        }
    }

    public class SilverlightHost
    {
        public SilverlightHost() { Settings = new Settings(); }
        public Settings Settings { get; private set; }
    }

    public class Settings
    {
        /// <summary>
        /// Only stored; the real setting draws the frame rate counters on the screen.
        /// </summary>
        public bool EnableFrameRateCounter { get; set; }
    }

    public class Deployment
    {
        static readonly Deployment current = new Deployment();
        public static Deployment Current { get { return current; } }
        public Dispatcher Dispatcher { get { return Dispatcher.Current; } }
    }

    /// <summary>The Phone* theme resources that the XAML names.</summary>
    static class Theme
    {
        internal static void Fill(ResourceDictionary r)
        {
            // A fixed dark theme with one accent colour; on a phone these resources follow the
            // user's chosen theme and accent.
            r["PhoneFontFamilyNormal"] = new FontFamily("Segoe WP");
            r["PhoneFontFamilySemiLight"] = new FontFamily("Segoe WP SemiLight");
            r["PhoneFontFamilySemiBold"] = new FontFamily("Segoe WP Semibold");
            r["PhoneFontFamilyLight"] = new FontFamily("Segoe WP Light");
            r["PhoneFontSizeSmall"] = 18.667;
            r["PhoneFontSizeNormal"] = 20.0;
            r["PhoneFontSizeMedium"] = 22.667;
            r["PhoneFontSizeMediumLarge"] = 25.333;
            r["PhoneFontSizeLarge"] = 32.0;
            r["PhoneFontSizeExtraLarge"] = 42.667;
            r["PhoneFontSizeExtraExtraLarge"] = 72.0;
            r["PhoneForegroundBrush"] = new SolidColorBrush(Colors.White);
            r["PhoneBackgroundBrush"] = new SolidColorBrush(Colors.Black);
            r["PhoneAccentBrush"] = new SolidColorBrush(Color.FromArgb(255, 27, 161, 226));
            r["PhoneSubtleBrush"] = new SolidColorBrush(Color.FromArgb(153, 255, 255, 255));
            r["PhoneContrastBackgroundBrush"] = new SolidColorBrush(Colors.White);
            r["PhoneChromeBrush"] = new SolidColorBrush(Color.FromArgb(255, 31, 31, 31));
            r["PhoneDisabledBrush"] = new SolidColorBrush(Color.FromArgb(102, 255, 255, 255));
            r["PhoneBorderBrush"] = new SolidColorBrush(Color.FromArgb(191, 255, 255, 255));
            r["PhoneTextBoxBrush"] = new SolidColorBrush(Color.FromArgb(191, 255, 255, 255));
            foreach (string style in new[] { "PhoneTextNormalStyle", "PhoneTextTitle1Style", "PhoneTextTitle2Style", "PhoneTextTitle3Style",
                "PhoneTextLargeStyle", "PhoneTextExtraLargeStyle", "PhoneTextSmallStyle", "PhoneTextSubtleStyle", "PhoneTextAccentStyle",
                "PhoneTextGroupHeaderStyle", "PhoneTextContrastStyle" })
                r[style] = new Style(typeof(TextBlock));
        }
    }

    public static class MessageBox
    {
        static readonly object gate = new object();
        static readonly List<string> shown = new List<string>();
        static readonly Queue<MessageBoxResult> answers = new Queue<MessageBoxResult>();

        public static MessageBoxResult Show(string messageBoxText)
        {
            return Show(messageBoxText, "", MessageBoxButton.OK);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            lock (gate)
            {
                // Nothing is shown and nothing waits: the text is recorded and the answer is the
                // next one queued by Answer, or OK when none is queued, whatever the buttons,
                // while the real call blocks until the user picks a button.
                shown.Add(string.IsNullOrEmpty(caption) ? messageBoxText : caption + ": " + messageBoxText);
                MessageBoxResult answer = answers.Count > 0 ? answers.Dequeue() : MessageBoxResult.OK;
                return answer;
            }
        }

        /// <summary>The texts of the message boxes shown so far ("caption: text" when captioned).</summary>
        public static List<string> Shown { get { lock (gate) return new List<string>(shown); } }

        /// <summary>The answer the next message box gets (OK when none is given).</summary>
        public static void Answer(MessageBoxResult result) { lock (gate) answers.Enqueue(result); }

        internal static void Reset() { lock (gate) { shown.Clear(); answers.Clear(); } }
    }
}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
        public StreamResourceInfo(System.IO.Stream stream, string contentType) { Stream = stream; ContentType = contentType; }
        public System.IO.Stream Stream { get; private set; }
        public string ContentType { get; private set; }
    }
}

namespace System.Windows.Ink
{
    /// <summary>
    /// An empty class here; the real Stroke holds its stylus points and drawing attributes.
    /// </summary>
    public class Stroke { }
}
