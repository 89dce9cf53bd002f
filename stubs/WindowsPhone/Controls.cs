// Stand-in for System.Windows.Controls and .Primitives: the elements hold their values and raise
// their events when the shell or the app raises them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public enum Orientation { Vertical, Horizontal }
    public enum ClickMode { Release, Press, Hover }

    /// <summary>A list of children that sets their parent.</summary>
    public class ElementCollection<T> : Collection<T>
    {
        readonly DependencyObject owner;
        internal ElementCollection(DependencyObject owner) { this.owner = owner; }
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); UIElement.Adopt(owner, item); }
        protected override void SetItem(int index, T item) { UIElement.Orphan(this[index]); base.SetItem(index, item); UIElement.Adopt(owner, item); }
        protected override void RemoveItem(int index) { UIElement.Orphan(this[index]); base.RemoveItem(index); }
        protected override void ClearItems() { foreach (T item in this) UIElement.Orphan(item); base.ClearItems(); }
    }

    public class UIElementCollection : ElementCollection<UIElement>
    {
        internal UIElementCollection(DependencyObject owner) : base(owner) { }
    }

    [ContentProperty("Children")]
    public class Panel : FrameworkElement
    {
        public Panel() { Children = new UIElementCollection(this); }
        public UIElementCollection Children { get; private set; }
        public Brush Background { get; set; }
        internal override IEnumerable<UIElement> VisualChildren() { return Children; }
    }

    /// <summary>
    /// ActualHeight is always 0 here because no layout runs; in Silverlight it gives the row's
    /// height once layout has run.
    /// </summary>
    public class RowDefinition : DependencyObject { public GridLength Height { get; set; } public double ActualHeight { get { return 0; } } }
    /// <summary>
    /// ActualWidth is always 0 here because no layout runs; in Silverlight it gives the column's
    /// width once layout has run.
    /// </summary>
    public class ColumnDefinition : DependencyObject { public GridLength Width { get; set; } public double ActualWidth { get { return 0; } } }

    public class Grid : Panel
    {
        public Grid() { RowDefinitions = new List<RowDefinition>(); ColumnDefinitions = new List<ColumnDefinition>(); }
        public List<RowDefinition> RowDefinitions { get; private set; }
        public List<ColumnDefinition> ColumnDefinitions { get; private set; }

        public static readonly DependencyProperty RowProperty = DependencyProperty.RegisterAttached("Row", typeof(int), typeof(Grid), null);
        public static readonly DependencyProperty ColumnProperty = DependencyProperty.RegisterAttached("Column", typeof(int), typeof(Grid), null);
        static readonly DependencyProperty RowSpanProperty = DependencyProperty.RegisterAttached("RowSpan", typeof(int), typeof(Grid), new PropertyMetadata(1));
        static readonly DependencyProperty ColumnSpanProperty = DependencyProperty.RegisterAttached("ColumnSpan", typeof(int), typeof(Grid), new PropertyMetadata(1));
        public static void SetRow(FrameworkElement element, int value) { element.SetValue(RowProperty, value); }
        public static void SetColumn(FrameworkElement element, int value) { element.SetValue(ColumnProperty, value); }
        public static void SetRowSpan(FrameworkElement element, int value) { element.SetValue(RowSpanProperty, value); }
        public static void SetColumnSpan(FrameworkElement element, int value) { element.SetValue(ColumnSpanProperty, value); }
    }

    public class StackPanel : Panel
    {
        public Orientation Orientation { get; set; }
    }

    public class Canvas : Panel
    {
        public static readonly DependencyProperty LeftProperty = DependencyProperty.RegisterAttached("Left", typeof(double), typeof(Canvas), null);
        public static readonly DependencyProperty TopProperty = DependencyProperty.RegisterAttached("Top", typeof(double), typeof(Canvas), null);
        public static double GetLeft(UIElement element) { return (double)element.GetValue(LeftProperty); }
        public static void SetLeft(UIElement element, double length) { element.SetValue(LeftProperty, length); }
        public static void SetTop(UIElement element, double length) { element.SetValue(TopProperty, length); }
    }

    [ContentProperty("Child")]
    public class Border : FrameworkElement
    {
        UIElement child;
        public UIElement Child
        {
            get { return child; }
            set { UIElement.Orphan(child); child = value; UIElement.Adopt(this, value); }
        }
        public Brush Background { get; set; }
        public Brush BorderBrush { get; set; }
        public Thickness BorderThickness { get; set; }
        public CornerRadius CornerRadius { get; set; }
        public Thickness Padding { get; set; }
        internal override IEnumerable<UIElement> VisualChildren() { return child == null ? Enumerable.Empty<UIElement>() : new[] { child }; }
    }

    public class Control : FrameworkElement
    {
        bool isEnabled = true;

        public Brush Background { get; set; }
        public Brush Foreground { get; set; }
        public Brush BorderBrush { get; set; }
        public Thickness BorderThickness { get; set; }
        public Thickness Padding { get; set; }
        public double FontSize { get; set; } = 20;
        public FontFamily FontFamily { get; set; }
        public FontWeight FontWeight { get; set; }
        public FontStyle FontStyle { get; set; }
        public FontStretch FontStretch { get; set; }

        public bool IsEnabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                IsEnabledChanged?.Invoke(this, new DependencyPropertyChangedEventArgs(null, !value, value));
            }
        }

        public event DependencyPropertyChangedEventHandler IsEnabledChanged;

        /// <summary>Takes the focus: only an enabled, visible control on the app's screen can.</summary>
        public bool Focus()
        {
            if (!IsEnabled || Visibility != Visibility.Visible || !FocusManager.OnScreen(this))
                return false;
            FocusManager.SetFocused(this);
            return true;
        }

        /// <summary>
        /// Nothing in this stub calls it. In Silverlight, OnApplyTemplate is public, and the
        /// framework calls it when the control's template is applied.
        /// </summary>
        protected virtual void OnApplyTemplate() { }
    }

    [ContentProperty("Content")]
    public class ContentControl : Control
    {
        object content;
        public object Content
        {
            get { return content; }
            set
            {
                object old = content;
                UIElement.Orphan(old);
                content = value;
                UIElement.Adopt(this, value);
                OnContentChanged(old, value);
            }
        }
        protected virtual void OnContentChanged(object oldContent, object newContent) { }
        internal override IEnumerable<UIElement> VisualChildren() { return content is UIElement e ? new[] { e } : Enumerable.Empty<UIElement>(); }
    }

    [ContentProperty("Content")]
    public class UserControl : Control
    {
        UIElement content;
        public UIElement Content
        {
            get { return content; }
            set { UIElement.Orphan(content); content = value; UIElement.Adopt(this, value); }
        }
        internal override IEnumerable<UIElement> VisualChildren() { return content == null ? Enumerable.Empty<UIElement>() : new[] { content }; }
    }

    public class Page : UserControl
    {
        public System.Windows.Navigation.NavigationService NavigationService { get; internal set; }
        public System.Windows.Navigation.NavigationContext NavigationContext { get; internal set; }
        protected virtual void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e) { }
        protected virtual void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e) { }
        protected virtual void OnNavigatingFrom(System.Windows.Navigation.NavigatingCancelEventArgs e) { }
        internal void NavigatedTo(System.Windows.Navigation.NavigationEventArgs e) { OnNavigatedTo(e); }
        internal void NavigatedFrom(System.Windows.Navigation.NavigationEventArgs e) { OnNavigatedFrom(e); }
        internal void NavigatingFrom(System.Windows.Navigation.NavigatingCancelEventArgs e) { OnNavigatingFrom(e); }
    }

    public class Frame : ContentControl { }

    public class ScrollViewer : ContentControl
    {
        /// <summary>
        /// Both offsets stay 0 in this stub because nothing scrolls. In Silverlight they follow the
        /// scrolled position.
        /// </summary>
        public double VerticalOffset { get; private set; }
        public double HorizontalOffset { get; private set; }
    }

    public class Button : ButtonBase { }

    public class CheckBox : ToggleButton { }

    public class RadioButton : ToggleButton
    {
        public string GroupName { get; set; }

        internal override void Toggle()
        {
            if (IsChecked != true)
                IsChecked = true;
        }

        protected override void OnChecked()
        {
            // The other buttons of the group (same GroupName, or same parent without one) uncheck.
            DependencyObject scope = GroupName == null ? VisualParent : Root();
            foreach (RadioButton other in Descendants(scope).OfType<RadioButton>())
                if (other != this && other.GroupName == GroupName && (GroupName != null || other.VisualParent == VisualParent))
                    other.IsChecked = false;
        }

        DependencyObject Root()
        {
            DependencyObject el = this;
            while ((el as UIElement)?.VisualParent != null)
                el = ((UIElement)el).VisualParent;
            return el;
        }

        static IEnumerable<UIElement> Descendants(DependencyObject scope)
        {
            if (scope is UIElement element)
                foreach (UIElement child in element.VisualChildren())
                {
                    yield return child;
                    foreach (UIElement d in Descendants(child))
                        yield return d;
                }
        }
    }

    public class TextChangedEventArgs : RoutedEventArgs { }
    public delegate void TextChangedEventHandler(object sender, TextChangedEventArgs e);

    public class TextBox : Control
    {
        string text = "";
        public string Text
        {
            get { return text; }
            set
            {
                value = value ?? "";
                if (text == value)
                    return;
                text = value;
                TextChanged?.Invoke(this, new TextChangedEventArgs { OriginalSource = this });
            }
        }
        public TextWrapping TextWrapping { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public InputScope InputScope { get; set; }
        public int SelectionStart { get; set; }
        public int SelectionLength { get; set; }
        public void Select(int start, int length) { SelectionStart = start; SelectionLength = length; }
        public event TextChangedEventHandler TextChanged;
    }

    [ContentProperty("Inlines")]
    public class TextBlock : FrameworkElement
    {
        public TextBlock() { Inlines = new InlineCollection(this); }
        public string Text
        {
            get { return Inlines.Text; }
            set { Inlines.SetText(value); }
        }
        public InlineCollection Inlines { get; private set; }
        public Brush Foreground { get; set; }
        public double FontSize { get; set; } = 20;
        public FontFamily FontFamily { get; set; }
        public FontWeight FontWeight { get; set; }
        public FontStyle FontStyle { get; set; }
        public FontStretch FontStretch { get; set; }
        public TextWrapping TextWrapping { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public Thickness Padding { get; set; }
    }


    public class Image : FrameworkElement
    {
        /// <summary>
        /// Source is only stored, and no image is loaded. So ImageFailed and ImageOpened are never
        /// raised here, while Silverlight raises one of them when loading ends.
        /// </summary>
        public ImageSource Source { get; set; }
        public Stretch Stretch { get; set; } = Stretch.Uniform;
        public event EventHandler<ExceptionRoutedEventArgs> ImageFailed;
        public event EventHandler<RoutedEventArgs> ImageOpened;
    }

    public class ExceptionRoutedEventArgs : RoutedEventArgs
    {
        public Exception ErrorException { get; internal set; }
    }

    public class SelectionChangedEventArgs : RoutedEventArgs
    {
        public SelectionChangedEventArgs(IList removedItems, IList addedItems) { RemovedItems = removedItems; AddedItems = addedItems; }
        public IList AddedItems { get; private set; }
        public IList RemovedItems { get; private set; }
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class ItemCollection : ElementCollection<object>
    {
        internal ItemCollection(DependencyObject owner) : base(owner) { }
    }

    public class ItemContainerGenerator
    {
        readonly ItemsControl owner;
        readonly Dictionary<object, DependencyObject> containers = new Dictionary<object, DependencyObject>();
        internal ItemContainerGenerator(ItemsControl owner) { this.owner = owner; }

        public DependencyObject ContainerFromItem(object item)
        {
            if (item == null || !owner.Items.Contains(item))
                return null;
            // Here a ComboBox's items get ListBoxItem containers, where Silverlight's ComboBox
            // makes ComboBoxItem ones. A UIElement item in a ListBox gets a container whose
            // Content is null, while the real container shows that element as its content.
            if (item is ListBoxItem || (item is UIElement && !(owner is ListBox)))
                return (DependencyObject)item;
            if (!containers.TryGetValue(item, out DependencyObject container))
                containers[item] = container = new ListBoxItem { Content = item is UIElement ? null : item, DataContext = item };
            return container;
        }

        public object ItemFromContainer(DependencyObject container)
        {
            return containers.FirstOrDefault(c => c.Value == container).Key ?? container;
        }

    }

    [ContentProperty("Items")]
    public class ItemsControl : Control
    {
        IEnumerable itemsSource;

        public ItemsControl()
        {
            Items = new ItemCollection(this);
            ItemContainerGenerator = new ItemContainerGenerator(this);
        }

        public ItemCollection Items { get; private set; }
        public ItemContainerGenerator ItemContainerGenerator { get; private set; }
        public DataTemplate ItemTemplate { get; set; }

        public IEnumerable ItemsSource
        {
            get { return itemsSource; }
            set
            {
                if (itemsSource is INotifyCollectionChanged old)
                    old.CollectionChanged -= SourceChanged;
                itemsSource = value;
                if (value is INotifyCollectionChanged source)
                    source.CollectionChanged += SourceChanged;
                SourceChanged(null, null);
            }
        }

        void SourceChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Items.Clear();
            if (itemsSource != null)
                foreach (object item in itemsSource)
                    Items.Add(item);
            OnItemsChanged();
        }

        internal virtual void OnItemsChanged() { }

        internal override IEnumerable<UIElement> VisualChildren() { return Items.OfType<UIElement>(); }
    }

    public class ListBoxItem : ContentControl
    {
        /// <summary>
        /// IsSelected is a plain flag in this stub, not linked to the owning Selector. In
        /// Silverlight, setting it selects the item, and selecting the item sets it.
        /// </summary>
        public bool IsSelected { get; set; }
    }

    public class ComboBoxItem : ListBoxItem { }

    public class ListBox : Selector
    {
    }

    public class ComboBox : Selector
    {
    }

    public class ProgressBar : RangeBase
    {
    }

    public partial class MediaElement : FrameworkElement { }

    public static class FocusManager
    {
        static object focused;
        public static object GetFocusedElement() { return focused; }

        internal static void SetFocused(object element)
        {
            if (focused == element)
                return;
            object old = focused;
            focused = element;
            (old as UIElement)?.RaiseLostFocus();
            if (focused == element)
                (element as UIElement)?.RaiseGotFocus();
        }

        /// <summary>Whether ELEMENT is in the tree the app's frame shows, or in an open popup.</summary>
        internal static bool OnScreen(UIElement element)
        {
            DependencyObject el = element;
            while ((el as UIElement)?.VisualParent != null)
                el = ((UIElement)el).VisualParent;
            return el == Microsoft.Phone.Controls.PhoneApplicationFrame.AppFrame || (el as Popup)?.IsOpen == true;
        }

        internal static void Reset() { focused = null; }
    }
}

namespace System.Windows.Controls.Primitives
{
    public class ButtonBase : ContentControl
    {
        /// <summary>
        /// ClickMode is only stored here. PerformClick raises Click the same way for every mode,
        /// while Silverlight raises Click on press or on hover for those modes.
        /// </summary>
        public ClickMode ClickMode { get; set; }
        public event RoutedEventHandler Click;

        /// <summary>A press and release on the button.</summary>
        internal virtual void PerformClick()
        {
            if (!IsEnabled)
                return;
            Click?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
        }

        /// <summary>The methods handling Click: the shell finds an unnamed button by them.</summary>
        internal IEnumerable<string> HandlerNames()
        {
            foreach (Delegate handler in Click?.GetInvocationList() ?? new Delegate[0])
                yield return handler.Method.Name;
        }
    }

    public class ToggleButton : ButtonBase
    {
        bool? isChecked = false;


        public bool? IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                var args = new RoutedEventArgs { OriginalSource = this };
                if (value == true)
                {
                    OnChecked();
                    Checked?.Invoke(this, args);
                }
                else if (value == false)
                    Unchecked?.Invoke(this, args);
                else
                    Indeterminate?.Invoke(this, args);
            }
        }

        public event RoutedEventHandler Checked;
        public event RoutedEventHandler Unchecked;
        public event RoutedEventHandler Indeterminate;

        protected virtual void OnChecked() { }

        internal virtual void Toggle() { IsChecked = IsChecked != true; }

        internal override void PerformClick()
        {
            if (!IsEnabled)
                return;
            Toggle();
            base.PerformClick();
        }
    }

    public abstract class Selector : ItemsControl
    {
        int selectedIndex = -1;

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (value < -1 || value >= Items.Count)
                    throw new ArgumentOutOfRangeException("value");
                if (selectedIndex == value)
                    return;
                object old = SelectedItem;
                selectedIndex = value;
                object now = SelectedItem;
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(
                    old == null ? new object[0] : new[] { old }, now == null ? new object[0] : new[] { now }) { OriginalSource = this });
            }
        }

        public object SelectedItem
        {
            get { return selectedIndex >= 0 && selectedIndex < Items.Count ? Items[selectedIndex] : null; }
            set { SelectedIndex = Items.IndexOf(value); }
        }

        public event SelectionChangedEventHandler SelectionChanged;

        internal override void OnItemsChanged()
        {
            // Items are rebuilt in full on every source change, and the index is kept whenever it
            // is still in range. The selection can then land on a different item without
            // SelectionChanged. Silverlight keeps the selected item itself when it is still in the
            // list.
            if (selectedIndex >= Items.Count)
                SelectedIndex = -1;
        }
    }

    public abstract class RangeBase : Control
    {
        double value;
        public double Minimum { get; set; }
        public double Maximum { get; set; } = 1;
        /// <summary>
        /// Value is stored as given, with no coercion into Minimum to Maximum as Silverlight's
        /// RangeBase applies. For example, Value = 5 with Maximum 1 stays 5 here.
        /// </summary>
        public double Value
        {
            get { return value; }
            set
            {
                double old = this.value;
                this.value = value;
                if (old != value)
                    ValueChanged?.Invoke(this, new RoutedPropertyChangedEventArgs<double>(old, value));
            }
        }
        public event RoutedPropertyChangedEventHandler<double> ValueChanged;
    }

    [ContentProperty("Child")]
    public class Popup : FrameworkElement
    {
        UIElement child;
        bool isOpen;
        public UIElement Child
        {
            get { return child; }
            set { UIElement.Orphan(child); child = value; UIElement.Adopt(this, value); }
        }
        public bool IsOpen
        {
            get { return isOpen; }
            set
            {
                if (isOpen == value)
                    return;
                isOpen = value;
                if (value)
                {
                    Open?.Invoke(this);
                    Opened?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    Open?.Invoke(null);
                    Closed?.Invoke(this, EventArgs.Empty);
                }
            }
        }
        public double HorizontalOffset { get; set; }
        public double VerticalOffset { get; set; }
        public event EventHandler Opened;
        public event EventHandler Closed;
        /// <summary>Lets the frame show an open popup that sits in no tree.</summary>
        internal static Action<Popup> Open;
        internal override IEnumerable<UIElement> VisualChildren() { return child == null ? Enumerable.Empty<UIElement>() : new[] { child }; }
    }
}

namespace System.Windows.Documents
{
    public abstract class Inline : DependencyObject
    {
        public Brush Foreground { get; set; }
        public double FontSize { get; set; }
        public FontFamily FontFamily { get; set; }
        public FontWeight FontWeight { get; set; }
        internal abstract string PlainText { get; }
    }

    [ContentProperty("Text")]
    public class Run : Inline
    {
        public string Text { get; set; } = "";
        internal override string PlainText { get { return Text; } }
    }

    public class InlineCollection : Collection<Inline>
    {
        internal InlineCollection(DependencyObject owner) { }
        internal string Text { get { return string.Concat(this.Select(i => i.PlainText)); } }
        internal void SetText(string text)
        {
            Clear();
            if (!string.IsNullOrEmpty(text))
                Add(new Run { Text = text });
        }
    }
}
