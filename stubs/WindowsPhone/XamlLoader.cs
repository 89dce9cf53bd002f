// Stand-in for the XAML parser behind Application.LoadComponent: builds the element tree of an
// embedded XAML onto its component, registers the x:Names, converts attribute strings, wires
// event handlers to the root's methods, and follows {Binding} and {StaticResource}.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Xml.Linq;

namespace System.Windows.Xaml
{
    public static class XamlLoader
    {
        const string XamlNs = "http://schemas.microsoft.com/winfx/2006/xaml";
        const string PresentationNs = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

        static readonly string[] DefaultNamespaces =
        {
            "System.Windows", "System.Windows.Controls", "System.Windows.Controls.Primitives",
            "System.Windows.Shapes", "System.Windows.Media", "System.Windows.Media.Animation",
            "System.Windows.Media.Imaging", "System.Windows.Documents"
        };

        /// <summary>The elements made from markup (the rest the app's code made).</summary>
        internal static readonly System.Runtime.CompilerServices.ConditionalWeakTable<object, object> FromMarkup = new System.Runtime.CompilerServices.ConditionalWeakTable<object, object>();

        /// <summary>The app: the assembly whose embedded XAML the frame navigates to.</summary>
        public static Assembly AppAssembly { get { return Application.Current?.GetType().Assembly; } }

        /// <summary>The x:Class of the page embedded under PATH (an app path such as /FactoryMenu/MainPage.xaml), or null when no page is there.</summary>
        public static Type PageType(string path)
        {
            Assembly app = AppAssembly;
            string xaml = app == null ? null : Read(app, Uri.UnescapeDataString(path).TrimStart('/'));
            if (xaml == null)
                return null;
            Match m = Regex.Match(xaml, "x:Class=\"([^\"]+)\"");
            Type type = m.Success ? app.GetType(m.Groups[1].Value) : null;
            return typeof(Microsoft.Phone.Controls.PhoneApplicationPage).IsAssignableFrom(type) ? type : null;
        }

        static string Read(Assembly assembly, string name)
        {
            using (Stream stream = assembly.GetManifestResourceStream(name))
            {
                if (stream == null)
                    return null;
                using (var reader = new StreamReader(stream))
                    return reader.ReadToEnd();
            }
        }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            // "/MFG;component/FactoryMenu/6.Engineer%20Menu/Engineer_Menu.xaml"
            string uri = Uri.UnescapeDataString(resourceLocator.OriginalString).TrimStart('/');
            int sep = uri.IndexOf(";component/", StringComparison.Ordinal);
            string assemblyName = uri.Substring(0, sep), path = uri.Substring(sep + ";component/".Length);
            Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == assemblyName)
                ?? component.GetType().Assembly;
            string xaml = Read(assembly, path);
            if (xaml == null)
                throw new InvalidOperationException("No XAML resource " + path + " in " + assemblyName);
            var loader = new Loader(component);
            loader.Fill(component, XDocument.Parse(xaml).Root);
            if (component is FrameworkElement fe)
                fe.NameScope = loader.Names;
        }

        class Loader
        {
            readonly object root;
            internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();
            readonly List<object> ancestors = new List<object>();

            internal Loader(object root) { this.root = root; }

            internal void Fill(object target, XElement element)
            {
                ancestors.Add(target);
                foreach (XAttribute attribute in element.Attributes())
                    SetAttribute(target, attribute);
                var textParts = element.Nodes().OfType<XText>().Select(t => t.Value.Trim()).Where(t => t.Length > 0).ToList();
                if (textParts.Count > 0)
                    SetContent(target, string.Join(" ", textParts));
                foreach (XElement child in element.Elements())
                {
                    if (child.Name.LocalName.Contains("."))
                        FillProperty(target, child);
                    else
                    {
                        object created = Create(child);
                        if (created != null)
                            SetContent(target, created);
                    }
                }
                ancestors.RemoveAt(ancestors.Count - 1);
            }

            object Create(XElement element)
            {
                Type type = ResolveType(element.Name);
                if (type == null)
                    throw new InvalidOperationException("Unknown XAML element " + element.Name);
                object created = Activator.CreateInstance(type);
                FromMarkup.AddOrUpdate(created, null);
                if (created is FrameworkTemplate template)
                {
                    template.Markup = element;
                    return created;
                }
                if (created is Style)
                {
                    ((Style)created).TargetType = null;
                    return created;
                }
                Fill(created, element);
                return created;
            }

            void FillProperty(object target, XElement element)
            {
                string propertyName = element.Name.LocalName.Substring(element.Name.LocalName.IndexOf('.') + 1);
                PropertyInfo property = target.GetType().GetProperty(propertyName);
                // A property element naming a property the target lacks is skipped silently here,
                // whereas Silverlight raises a parse error for it.
                if (property == null)
                    return;
                if (propertyName == "Resources" && target is FrameworkElement || target is Application && propertyName == "Resources")
                {
                    var dictionary = (ResourceDictionary)property.GetValue(target);
                    ancestors.Add(target);
                    foreach (XElement child in element.Elements())
                    {
                        object value = Create(child);
                        string key = (string)child.Attribute(XName.Get("Key", XamlNs)) ?? (string)child.Attribute(XName.Get("Name", XamlNs));
                        if (key != null)
                            dictionary[key] = value;
                    }
                    ancestors.RemoveAt(ancestors.Count - 1);
                    return;
                }
                object current = property.GetValue(target);
                ancestors.Add(target);
                foreach (XElement child in element.Elements())
                {
                    object value = Create(child);
                    if (current is IList list && !(current is Array) && !property.CanWrite || current is IList && !(value is IList))
                        ((IList)current).Add(value);
                    else if (property.CanWrite)
                        property.SetValue(target, Convert(value, property.PropertyType));
                    else if (current != null)
                        current.GetType().GetMethod("Add")?.Invoke(current, new[] { value });
                }
                ancestors.RemoveAt(ancestors.Count - 1);
            }

            void SetContent(object target, object value)
            {
                var attribute = target.GetType().GetCustomAttribute<ContentPropertyAttribute>(true);
                if (attribute == null)
                    return;
                PropertyInfo property = target.GetType().GetProperty(attribute.Name);
                if (value is string text && target is TextBlock block)
                {
                    block.Text = block.Text + text;
                    return;
                }
                object current = property.GetValue(target);
                if (current is IList list && !(current is string))
                    list.Add(value);
                else if (current != null && !(current is string) && current.GetType().GetMethod("Add") != null && !property.CanWrite)
                    current.GetType().GetMethod("Add").Invoke(current, new[] { value });
                else
                    property.SetValue(target, Convert(value, property.PropertyType));
            }

            void SetAttribute(object target, XAttribute attribute)
            {
                XName name = attribute.Name;
                if (attribute.IsNamespaceDeclaration)
                    return;
                if (name.NamespaceName == XamlNs)
                {
                    if (name.LocalName == "Name")
                        Register(target, attribute.Value);
                    return;
                }
                if (name.NamespaceName.Length > 0 && !name.NamespaceName.StartsWith("clr-namespace:"))
                    return; // d:, mc: and the like
                string local = name.LocalName;
                if (local.Contains("."))
                {
                    SetAttached(target, attribute);
                    return;
                }
                if (local == "Name")
                    Register(target, attribute.Value);
                EventInfo ev = target.GetType().GetEvent(local);
                if (ev != null)
                {
                    MethodInfo handler = root.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (handler == null)
                        throw new InvalidOperationException("No handler " + attribute.Value + " on " + root.GetType().Name + " for " + local);
                    ev.AddEventHandler(target, Delegate.CreateDelegate(ev.EventHandlerType, root, handler));
                    return;
                }
                PropertyInfo property = target.GetType().GetProperty(local);
                // An attribute naming no event or writable property of the target is ignored here,
                // while Silverlight's parser throws a parse error for an unknown attribute.
                if (property == null || !property.CanWrite)
                    return;
                string value = attribute.Value;
                if (value.StartsWith("{") && !value.StartsWith("{}"))
                {
                    SetExtension(target, property, value);
                    return;
                }
                object converted = ConvertString(value, property.PropertyType);
                // Text that ConvertString can't convert leaves a value-type property unchanged and
                // sets a reference-type property to null, where Silverlight raises a parse error
                // instead.
                if (converted != null || !property.PropertyType.IsValueType)
                    property.SetValue(target, converted);
            }

            void Register(object target, string name)
            {
                Names[name] = target;
                if (target is FrameworkElement fe)
                    fe.Name = name;
            }

            void SetAttached(object target, XAttribute attribute)
            {
                string local = attribute.Name.LocalName;
                int dot = local.IndexOf('.');
                Type owner = ResolveType(XName.Get(local.Substring(0, dot), attribute.Name.NamespaceName.Length > 0 ? attribute.Name.NamespaceName : PresentationNs));
                MethodInfo setter = owner?.GetMethod("Set" + local.Substring(dot + 1), BindingFlags.Public | BindingFlags.Static);
                if (setter == null)
                    return;
                var parameters = setter.GetParameters();
                if (!parameters[0].ParameterType.IsInstanceOfType(target))
                    return;
                object value = attribute.Value.StartsWith("{") ? Lookup(attribute.Value) : ConvertString(attribute.Value, parameters[1].ParameterType);
                if (value != null || !parameters[1].ParameterType.IsValueType)
                    setter.Invoke(null, new[] { target, value });
            }

            object Lookup(string extension)
            {
                string[] parts = extension.Trim('{', '}').Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                return parts[0] == "StaticResource" && parts.Length > 1 ? StaticResource(parts[1].Trim()) : null;
            }

            void SetExtension(object target, PropertyInfo property, string extension)
            {
                string[] parts = extension.Trim('{', '}').Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                // Only StaticResource, Binding and x:Null are acted on. Any other extension, such
                // as TemplateBinding or RelativeSource, is dropped without notice, whereas
                // Silverlight applies it.
                switch (parts[0])
                {
                    case "StaticResource":
                        object resource = StaticResource(parts[1].Trim());
                        if (resource != null && Convert(resource, property.PropertyType) is object value)
                            property.SetValue(target, value);
                        break;
                    case "Binding":
                        if (target is FrameworkElement fe)
                        {
                            // Only the part before the first comma is read as the path, so Mode,
                            // Converter, ElementName and the other settings are dropped. A first
                            // part such as Mode=TwoWay leaves an empty path. Silverlight's Binding
                            // honours all of these settings.
                            string path = parts.Length > 1 ? parts[1].Split(',')[0].Trim() : "";
                            if (path.StartsWith("Path="))
                                path = path.Substring(5);
                            if (path.Contains("="))
                                path = "";
                            var binding = new Binding { Target = property, Path = path };
                            (fe.Bindings ?? (fe.Bindings = new List<Binding>())).Add(binding);
                            binding.Update(fe);
                        }
                        break;
                    case "x:Null":
                        property.SetValue(target, null);
                        break;
                }
            }

            object StaticResource(string key)
            {
                for (int i = ancestors.Count - 1; i >= 0; i--)
                    if (ancestors[i] is FrameworkElement fe && fe.Resources.Contains(key))
                        return fe.Resources[key];
                // A key that no ancestor holds falls through to the application's dictionary, and
                // when that yields null, SetExtension sets nothing. Silverlight instead raises a
                // parse error for a missing static resource.
                return Application.Current?.Resources[key];
            }

        }

        static Type ResolveType(XName name)
        {
            string ns = name.NamespaceName;
            if (ns.StartsWith("clr-namespace:"))
            {
                string full = ns.Substring("clr-namespace:".Length).Split(';')[0] + "." + name.LocalName;
                return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(full)).FirstOrDefault(t => t != null);
            }
            Assembly platform = typeof(XamlLoader).Assembly;
            return DefaultNamespaces.Select(n => platform.GetType(n + "." + name.LocalName)).FirstOrDefault(t => t != null);
        }

        /// <summary>VALUE as TYPE: itself when it fits, else converted from its text.</summary>
        public static object Convert(object value, Type type)
        {
            if (value == null)
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value))
                return value;
            if (value is string s)
                return ConvertString(s, type);
            if (type == typeof(string))
                return value.ToString();
            Type underlying = Nullable.GetUnderlyingType(type) ?? type;
            if (value is Color c && typeof(Brush).IsAssignableFrom(type))
                return new SolidColorBrush(c);
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(underlying))
                return System.Convert.ChangeType(value, underlying, CultureInfo.InvariantCulture);
            return ConvertString(value.ToString(), type);
        }

        static double[] Numbers(string text)
        {
            return text.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(n => double.Parse(n, CultureInfo.InvariantCulture)).ToArray();
        }

        /// <summary>TEXT of a XAML attribute as TYPE, or null when it can't be converted.</summary>
        public static object ConvertString(string text, Type type)
        {
            Type t = Nullable.GetUnderlyingType(type) ?? type;
            try
            {
                if (t == typeof(string) || t == typeof(object)) return text;
                if (t == typeof(double)) return text == "Auto" ? double.NaN : double.Parse(text, CultureInfo.InvariantCulture);
                if (t.IsPrimitive) return System.Convert.ChangeType(text, t, CultureInfo.InvariantCulture);
                if (t.IsEnum) return Enum.Parse(t, text, true);
                if (t == typeof(Thickness))
                {
                    double[] n = Numbers(text);
                    return n.Length == 1 ? new Thickness(n[0]) : n.Length == 2 ? new Thickness(n[0], n[1], n[0], n[1]) : new Thickness(n[0], n[1], n[2], n[3]);
                }
                // Only the first number is used, so "1,2,3,4" gives a uniform radius of 1, while
                // Silverlight reads four values as one radius per corner.
                if (t == typeof(CornerRadius)) return new CornerRadius(Numbers(text)[0]);
                if (t == typeof(Point)) { double[] n = Numbers(text); return new Point(n[0], n[1]); }
                if (t == typeof(Color)) return Colors.TryParse(text, out Color c) ? (object)c : null;
                if (typeof(Brush).IsAssignableFrom(t)) return Colors.TryParse(text, out Color b) ? new SolidColorBrush(b) : null;
                if (t == typeof(TimeSpan)) return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
                if (t == typeof(Duration))
                    return text == "Automatic" ? Duration.Automatic : text == "Forever" ? Duration.Forever : new Duration(TimeSpan.Parse(text, CultureInfo.InvariantCulture));
                if (t == typeof(KeyTime)) return KeyTime.FromTimeSpan(TimeSpan.Parse(text, CultureInfo.InvariantCulture));
                if (t == typeof(RepeatBehavior))
                    return text == "Forever" ? RepeatBehavior.Forever : text.EndsWith("x") ? new RepeatBehavior(double.Parse(text.TrimEnd('x'), CultureInfo.InvariantCulture)) : new RepeatBehavior(TimeSpan.Parse(text, CultureInfo.InvariantCulture));
                if (t == typeof(GridLength))
                {
                    if (text == "Auto") return GridLength.Auto;
                    if (text.EndsWith("*")) return new GridLength(text == "*" ? 1 : double.Parse(text.TrimEnd('*'), CultureInfo.InvariantCulture), GridUnitType.Star);
                    return new GridLength(double.Parse(text, CultureInfo.InvariantCulture));
                }
                if (t == typeof(FontFamily)) return new FontFamily(text);
                if (t == typeof(FontWeight)) return typeof(FontWeights).GetProperty(text)?.GetValue(null);
                if (t == typeof(FontStyle)) return typeof(FontStyles).GetProperty(text)?.GetValue(null);
                if (t == typeof(Uri)) return new Uri(text, UriKind.RelativeOrAbsolute);
                if (t == typeof(ImageSource)) return new BitmapImage(new Uri(text, UriKind.RelativeOrAbsolute));
                if (t == typeof(PropertyPath)) return new PropertyPath(text);
                if (t == typeof(InputScope))
                {
                    var scope = new InputScope();
                    scope.Names.Add(new InputScopeName((InputScopeNameValue)Enum.Parse(typeof(InputScopeNameValue), text, true)));
                    return scope;
                }
            }
            catch (FormatException) { }
            catch (ArgumentException) { }
            catch (OverflowException) { }
            return null;
        }
    }
}
