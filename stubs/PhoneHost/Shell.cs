// Stand-in for the phone's shell: starts the app as the phone does (App from App.xaml, the
// application service's Launching, the manifest's start page), shows the page as text, and
// takes the user's input: taps, keys, touches, Back and the passing of time. Tests drive the
// app through this class too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using PhoneState;

namespace PhoneHost
{
    public class Shell
    {
        public const string Help =
@"show                 the page: URI, class, and each named element that shows something
                     (a control the page's code made: under the name of the page's field,
                     FIELD[i] in an array; a text it made and holds nowhere: as TextBlock)
open URI             navigate to an app URI, as a deep link does
select NAME INDEX    pick item INDEX of a ListBox, ComboBox or the app's combo controls
tap NAME [X Y]       press and release on an element (Click on a button or its content;
                     an unnamed button by its Click handler's name)
check NAME           set a CheckBox or RadioButton
type NAME TEXT       set a TextBox's text, then it loses focus
key CODE             a hardware key (PlatformKeyCode, e.g. 0x75), down then up
touch ID X Y ACTION  a touch point, ACTION down, move or up
back                 the hardware Back key
wait MS              let MS milliseconds of the app run
answer OK|Cancel     the answer to the next message box
set NAME=VALUE       change the phone's state (HKLM\Path\Name=VALUE or dword:HEX for the registry)
deactivate           the user leaves the app with the Start key (Deactivated)
activate             the user comes back to it (Activated)
quit";

        readonly List<Popup> popups = new List<Popup>();
        readonly List<string> exceptions = new List<string>();
        readonly List<string> failed = new List<string>();
        int shownMessages, shownLog, shownExceptions;
        object lastPage;

        public Application App { get; private set; }
        public PhoneApplicationFrame Frame { get { return PhoneApplicationFrame.AppFrame; } }
        public PhoneApplicationPage Page { get { return Frame?.Content as PhoneApplicationPage; } }
        public bool Closed { get; private set; }
        public List<string> Exceptions { get { return new List<string>(exceptions); } }

        /// <summary>Starts the app on a fresh phone whose state the `set` lines of DEVICE-FILE give.</summary>
        public string Start(string deviceFile = null)
        {
            Phone.Reset();
            System.Windows.MessageBox.Reset();
            CompositionTarget.Reset();
            Touch.Reset();
            FocusManager.Reset();
            PhoneApplicationFrame.Reset();
            Application.Reset();
            Dispatcher.Start();
            Dispatcher.ExceptionReported = ex => exceptions.Add(ex.GetType().Name + ": " + ex.Message);
            Popup.Open = p => { if (p != null) popups.Add(p); else popups.RemoveAll(x => !x.IsOpen); };
            Phone.KeySent -= KeySent;
            Phone.KeySent += KeySent;
            PhoneApplicationFrame.AppClosed += (s, e) => Closed = true;
            if (deviceFile != null)
                foreach (string line in File.ReadAllLines(deviceFile))
                    if (line.Trim().StartsWith("set "))
                        Phone.SetLine(line.Trim().Substring(4));

            Assembly app = Assembly.Load("MFG");
            Type appType = app.GetType(ClassOf(Resource(app, "App.xaml")));
            Dispatcher.Run(() =>
            {
                App = (Application)Activator.CreateInstance(appType);
                foreach (object service in App.ApplicationLifetimeObjects)
                    (service as IApplicationService)?.StartService(null);
                Services().ForEach(service => service.RaiseLaunching());
                string start = XDocument.Parse(Resource(app, "Properties/WMAppManifest.xml"))
                    .Descendants("DefaultTask").First().Attribute("NavigationPage").Value;
                Frame.NavigationFailed += (s, e) => failed.Add(e.Uri.OriginalString);
                Frame.Navigate(new Uri("/" + start, UriKind.Relative));
            });
            Dispatcher.Current.DoEvents();
            return Changes();
        }

        void KeySent(int code)
        {
            Dispatcher.Current.BeginInvoke(() =>
            {
                if (code == 0x1B)
                    Frame?.PressBack();
                else
                    Frame?.PressKey(code);
            });
        }

        static string Resource(Assembly assembly, string name)
        {
            using (var reader = new StreamReader(assembly.GetManifestResourceStream(name)))
                return reader.ReadToEnd();
        }

        static string ClassOf(string xaml)
        {
            return Regex.Match(xaml, "x:Class=\"([^\"]+)\"").Groups[1].Value;
        }

        /// <summary>Carries out one command line; returns what it showed and what changed.</summary>
        public string Execute(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return "";
            string shown = "";
            try
            {
                shown = Run(words[0], words, line.Trim());
            }
            catch (Exception ex) when (ex is ArgumentException || ex is FormatException || ex is InvalidOperationException || ex is IndexOutOfRangeException)
            {
                shown = "error: " + ex.Message + "\n";
            }
            Dispatcher.Current.DoEvents();
            return shown + Changes();
        }

        string Run(string verb, string[] w, string line)
        {
            switch (verb)
            {
                case "show":
                    return ShowPage();
                case "open":
                    UI(() => Frame.Navigate(new Uri(line.Substring(5).Trim(), UriKind.Relative)));
                    break;
                case "select":
                    Select(Touchable(w[1]), int.Parse(w[2]));
                    break;
                case "tap":
                    Tap(Touchable(w[1]), w.Length > 3 ? new Point(Num(w[2]), Num(w[3])) : new Point());
                    break;
                case "check":
                    var toggle = Touchable(w[1]) as ToggleButton ?? throw new ArgumentException(w[1] + " is no CheckBox or RadioButton");
                    UI(() => { if (toggle.IsChecked != true) toggle.PerformClick(); });
                    break;
                case "type":
                    var box = Touchable(w[1]) as TextBox ?? throw new ArgumentException(w[1] + " is no TextBox");
                    string text = w.Length > 2 ? line.Substring(line.IndexOf(w[1], 5, StringComparison.Ordinal) + w[1].Length + 1) : "";
                    UI(() => { box.Focus(); box.Text = text; FocusManager.SetFocused(Page); });
                    break;
                case "key":
                    int code = Code(w[1]);
                    UI(() => Frame.PressKey(code));
                    break;
                case "touch":
                    var action = (TouchAction)Enum.Parse(typeof(TouchAction), w[4], true);
                    var point = new TouchPoint(int.Parse(w[1]), new Point(Num(w[2]), Num(w[3])), action, Page);
                    UI(() => Touch.Report(point));
                    break;
                case "back":
                    UI(() => Frame.PressBack());
                    break;
                case "wait":
                    Dispatcher.Current.RunFor(int.Parse(w[1]));
                    break;
                case "answer":
                    System.Windows.MessageBox.Answer((MessageBoxResult)Enum.Parse(typeof(MessageBoxResult), w[1], true));
                    break;
                case "set":
                    Phone.SetLine(line.Substring(4));
                    break;
                case "deactivate":
                    UI(() => Services().ForEach(service => service.RaiseDeactivated()));
                    break;
                case "activate":
                    UI(() => Services().ForEach(service => service.RaiseActivated()));
                    break;
                case "help":
                    return Help + "\n";
                default:
                    return "error: unknown command " + verb + " (help lists them)\n";
            }
            return "";
        }

        List<PhoneApplicationService> Services()
        {
            return App.ApplicationLifetimeObjects.OfType<PhoneApplicationService>().ToList();
        }

        static double Num(string s) { return double.Parse(s, CultureInfo.InvariantCulture); }

        static int Code(string s)
        {
            return s.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? int.Parse(s.Substring(2), NumberStyles.HexNumber) : int.Parse(s);
        }

        static void UI(Action action) { Dispatcher.Run(action); }

        void Select(object element, int index)
        {
            if (element is Selector selector)
            {
                if (index < -1 || index >= selector.Items.Count)
                    throw new ArgumentException("no item " + index + " in " + selector.Name);
                UI(() => selector.SelectedIndex = index);
            }
            else
            {
                element = (element is UIElement holder ? Combo(holder) : null) ?? element;
                PropertyInfo property = element?.GetType().GetProperty("SelectedIndex");
                if (property == null)
                    throw new ArgumentException("nothing to select in " + element);
                UI(() => property.SetValue(element, index));
            }
        }

        void Tap(object element, Point at)
        {
            // A button is clicked at once, and the point is ignored, without the press, release
            // and Tap events that a finger on the phone raises first, where Silverlight's Button
            // raises Click on the release.
            var button = element as ButtonBase ?? Ancestors(element as UIElement).OfType<ButtonBase>().FirstOrDefault();
            if (button != null)
            {
                UI(() => button.PerformClick());
                return;
            }
            var target = element as UIElement ?? throw new ArgumentException("cannot tap " + element);
            // The press lands on what the element shows at its centre: its innermost only child.
            while (target.VisualChildren().Count() == 1 && target.VisualChildren().First().IsHitTestVisible)
                target = target.VisualChildren().First();
            UI(() =>
            {
                if (target is Control control)
                    control.Focus();
                target.RaiseMouseLeftButtonDown(new MouseButtonEventArgs(at) { OriginalSource = target });
                target.RaiseMouseLeftButtonUp(new MouseButtonEventArgs(at) { OriginalSource = target });
                target.RaiseTap(new GestureEventArgs { Position = at, OriginalSource = target });
            });
        }

        /// <summary>The element NAME, if a finger can reach it: it and those around it are shown,
        /// hit-test visible and enabled.</summary>
        object Touchable(string name)
        {
            object found = Find(name);
            for (UIElement el = found as UIElement; el != null; el = el.VisualParent as UIElement)
                if (el.Visibility != Visibility.Visible || !el.IsHitTestVisible || (el as Control)?.IsEnabled == false)
                    throw new ArgumentException(name + " can't be touched now");
            return found;
        }

        /// <summary>The element named NAME on the page or in an open popup.</summary>
        public object Find(string name)
        {
            object found = Page?.FindName(name);
            if (found != null)
                return found;
            foreach (UIElement root in Roots())
                foreach (UIElement element in Tree(root))
                    if ((element as FrameworkElement)?.Name == name)
                        return element;
            UIElement held = CodeNamed().FirstOrDefault(p => p.Value == name).Key;
            if (held != null)
                return held;
            foreach (UIElement root in Roots())
                foreach (ButtonBase button in Tree(root).OfType<ButtonBase>())
                    if (button.HandlerNames().Contains(name))
                        return button;
            throw new ArgumentException("no element " + name + " on the page");
        }

        /// <summary>The unnamed elements the page's code made and holds, under the names of its fields
        /// (an array's as FIELD[i] or FIELD[i,j]); the texts it made and holds nowhere, as TextBlock.</summary>
        Dictionary<UIElement, string> CodeNamed()
        {
            var names = new Dictionary<UIElement, string>();
            foreach (FieldInfo field in Page?.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) ?? new FieldInfo[0])
            {
                object value = field.GetValue(Page);
                if (value is FrameworkElement element && string.IsNullOrEmpty(element.Name))
                    names[element] = field.Name;
                else if (value is Array array && typeof(FrameworkElement).IsAssignableFrom(array.GetType().GetElementType()))
                {
                    int flat = 0;
                    foreach (object item in array)
                    {
                        if (item is FrameworkElement held && string.IsNullOrEmpty(held.Name))
                            names[held] = field.Name + "[" + Index(array, flat) + "]";
                        flat++;
                    }
                }
            }
            if (Page != null)
                foreach (TextBlock text in Tree(Page).OfType<TextBlock>())
                    if (string.IsNullOrEmpty(text.Name) && !names.ContainsKey(text) && !System.Windows.Xaml.XamlLoader.FromMarkup.TryGetValue(text, out _))
                        names[text] = "TextBlock";
            return names;
        }

        /// <summary>The indices (i or i,j) of the FLAT-th element of ARRAY.</summary>
        static string Index(Array array, int flat)
        {
            var parts = new string[array.Rank];
            for (int d = array.Rank - 1; d >= 0; d--)
            {
                parts[d] = (flat % array.GetLength(d)).ToString();
                flat /= array.GetLength(d);
            }
            return string.Join(",", parts);
        }

        static IEnumerable<UIElement> Ancestors(UIElement element)
        {
            for (UIElement el = element?.VisualParent as UIElement; el != null; el = el.VisualParent as UIElement)
                yield return el;
        }

        IEnumerable<UIElement> Roots()
        {
            if (Page != null)
                yield return Page;
            foreach (Popup popup in popups.Where(p => p.IsOpen && p.Child != null))
                yield return popup.Child;
        }

        static IEnumerable<UIElement> Tree(UIElement root)
        {
            yield return root;
            foreach (UIElement child in root.VisualChildren())
                foreach (UIElement element in Tree(child))
                    yield return element;
        }

        /// <summary>The page as text: its URI and class, then each named element that shows something.</summary>
        public string ShowPage()
        {
            var sb = new StringBuilder();
            if (Page == null)
                return "no page\n";
            sb.Append("page ").Append(Frame.Source.OriginalString).Append(" (").Append(Page.GetType().FullName).Append(")\n");
            Dictionary<UIElement, string> codeNamed = CodeNamed();
            foreach (UIElement root in Roots())
                foreach (UIElement element in Named(root, codeNamed))
                {
                    string what = Describe(element);
                    if (what.Length > 0)
                        sb.Append("  ").Append(codeNamed.TryGetValue(element, out string name) ? name : ((FrameworkElement)element).Name).Append(what).Append('\n');
                }
            return sb.ToString();
        }

        /// <summary>The named elements under ROOT (or held by the page's code), not looking inside the app's own controls.</summary>
        static IEnumerable<UIElement> Named(UIElement root, Dictionary<UIElement, string> codeNamed)
        {
            foreach (UIElement child in root.VisualChildren())
            {
                if (!string.IsNullOrEmpty((child as FrameworkElement)?.Name) || codeNamed.ContainsKey(child))
                    yield return child;
                if (child is UserControl)
                    continue;
                foreach (UIElement element in Named(child, codeNamed))
                    yield return element;
            }
        }

        /// <summary>What ELEMENT shows: text, content, items, checked, enabled, visibility, background; a shape's margin.</summary>
        public static string Describe(UIElement element)
        {
            var parts = new List<string>();
            if (element is TextBlock block)
                parts.Add(Quote(block.Text));
            else if (element is TextBox box)
                parts.Add(Quote(box.Text));
            else if (element is Selector selector)
            {
                parts.Add("items [" + string.Join(", ", selector.Items.Cast<object>().Select(i => Quote(Text(i, selector.ItemTemplate)))) + "]");
                parts.Add("selected " + selector.SelectedIndex);
            }
            else if (element is ContentControl content && content.Content != null)
                parts.Add(Quote(Text(content.Content)));
            else if (element is UserControl || (element is Panel && Combo(element) != null))
            {
                UIElement combo = element is Panel ? Combo(element) : element;
                List<string> items = Tree(combo).OfType<TextBlock>().Where(t => t.Name.StartsWith("item")).Select(t => Quote(t.Text)).ToList();
                if (items.Count > 0)
                    parts.Add("items [" + string.Join(", ", items) + "]");
                foreach (string property in new[] { "SelectedIndex", "text" })
                {
                    object value = combo.GetType().GetProperty(property)?.GetValue(combo);
                    if (value != null)
                        parts.Add(property + " " + (value is string s ? Quote(s) : value));
                }
            }
            if (element is ToggleButton toggle)
                parts.Add(toggle.IsChecked == true ? "checked" : "unchecked");
            if (element is Control control && !control.IsEnabled)
                parts.Add("disabled");
            if (element.Visibility == Visibility.Collapsed)
                parts.Add("collapsed");
            Brush background = (element as Panel)?.Background ?? (element as Border)?.Background ?? (element as Control)?.Background ?? (element as Shape)?.Fill;
            if (background is SolidColorBrush brush && brush.Color.A != 0)
                parts.Add("background " + brush.Color);
            if (element is Shape shape)
                parts.Add("margin " + shape.Margin);
            return parts.Count == 0 ? "" : ": " + string.Join(" ", parts);
        }

        /// <summary>The app's combo control (a UserControl with a SelectedIndex) that ELEMENT is, or
        /// holds unnamed as the pages that make them in code do; else null.</summary>
        static UserControl Combo(UIElement element)
        {
            if (element is UserControl control)
                return control.GetType().GetProperty("SelectedIndex") != null ? control : null;
            foreach (UIElement child in element.VisualChildren())
                if (string.IsNullOrEmpty((child as FrameworkElement)?.Name) && Combo(child) is UserControl combo)
                    return combo;
            return null;
        }

        static string Quote(string s) { return "\"" + (s ?? "").Replace("\r\n", "\n").Replace("\n", "\\n") + "\""; }

        /// <summary>An item as its template shows it: the {Binding} texts of the template's TextBlocks.</summary>
        static string Text(object item, DataTemplate template)
        {
            var markup = template?.Markup as XElement;
            if (markup == null || item == null || item is UIElement)
                return Text(item);
            var paths = markup.Descendants().Select(e => (string)e.Attribute("Text"))
                .Select(t => t == null ? null : Regex.Match(t, @"^\{Binding (?:Path=)?(\w+)")).Where(m => m != null && m.Success);
            return string.Join(" ", paths.Select(m => item.GetType().GetProperty(m.Groups[1].Value)?.GetValue(item)).Where(v => v != null));
        }

        /// <summary>An item or content as text: a string, an element's text, or the item's string properties.</summary>
        public static string Text(object item)
        {
            switch (item)
            {
                case null: return "";
                case string s: return s;
                case TextBlock tb: return tb.Text;
                case ContentControl cc: return Text(cc.Content);
                case UIElement _: return "";
            }
            var strings = item.GetType().GetProperties().Where(p => p.PropertyType == typeof(string))
                .Select(p => (string)p.GetValue(item)).Where(s => !string.IsNullOrEmpty(s)).ToList();
            return strings.Count > 0 ? string.Join(" ", strings) : item.ToString();
        }

        /// <summary>What changed since the last report: page, message boxes, device log, exceptions, close.</summary>
        string Changes()
        {
            var sb = new StringBuilder();
            if (Page != lastPage && Page != null)
                sb.Append("page ").Append(Frame.Source.OriginalString).Append(" (").Append(Page.GetType().FullName).Append(")\n");
            lastPage = Page;
            List<string> messages = System.Windows.MessageBox.Shown;
            foreach (string m in messages.Skip(shownMessages))
                sb.Append("message: ").Append(m.Replace("\n", "\\n")).Append('\n');
            shownMessages = messages.Count;
            List<string> log = Phone.DeviceLog;
            foreach (string l in log.Skip(shownLog))
                sb.Append("device: ").Append(l).Append('\n');
            shownLog = log.Count;
            foreach (string uri in failed)
                sb.Append("navigation failed: ").Append(uri).Append('\n');
            failed.Clear();
            foreach (string e in exceptions.Skip(shownExceptions))
                sb.Append("exception: ").Append(e).Append('\n');
            shownExceptions = exceptions.Count;
            if (Closed)
                sb.Append("app closed\n");
            return sb.ToString();
        }
    }
}
