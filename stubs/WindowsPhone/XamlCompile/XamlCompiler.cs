// Stand-in for the Windows Phone SDK's markup compile (MarkupCompilePass1): for each XAML page
// of the app it writes the partial class with its x:Name fields and InitializeComponent, in the
// shape of the SDK's .g.cs files. A page whose class already has InitializeComponent is skipped.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Diagnostics;
using Microsoft.CodeAnalysis.Text;

namespace XamlCompile
{
    /// <summary>
    /// A repeated name keeps only its first field here, while the SDK's markup compile rejects a
    /// duplicate x:Name within one namescope.
    /// </summary>
    [Generator]
    public class XamlCompiler : IIncrementalGenerator
    {
        const string XamlNs = "http://schemas.microsoft.com/winfx/2006/xaml";
        const string PresentationNs = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

        // The namespaces the default xmlns maps to (the loader uses the same list).
        static readonly string[] DefaultNamespaces =
        {
            "System.Windows", "System.Windows.Controls", "System.Windows.Controls.Primitives",
            "System.Windows.Shapes", "System.Windows.Media", "System.Windows.Media.Animation",
            "System.Windows.Media.Imaging", "System.Windows.Documents"
        };

        public void Initialize(IncrementalGeneratorInitializationContext context)
        {
            var pages = context.AdditionalTextsProvider
                .Where(t => t.Path.EndsWith(".xaml"))
                .Combine(context.AnalyzerConfigOptionsProvider)
                .Select((pair, ct) =>
                {
                    pair.Right.GetOptions(pair.Left).TryGetValue("build_metadata.AdditionalFiles.AppPath", out var appPath);
                    return (Text: pair.Left.GetText(ct)?.ToString(), AppPath: appPath);
                });
            context.RegisterSourceOutput(pages.Combine(context.CompilationProvider), (spc, pair) =>
            {
                var (text, appPath) = pair.Left;
                if (text == null || string.IsNullOrEmpty(appPath))
                    return;
                var source = Generate(text, appPath, pair.Right);
                if (source != null)
                    spc.AddSource(appPath.Replace('/', '_').Replace(' ', '_') + ".g.cs", SourceText.From(source, Encoding.UTF8));
            });
        }

        static string Generate(string xaml, string appPath, Compilation compilation)
        {
            XElement root = XDocument.Parse(xaml).Root;
            string cls = (string)root.Attribute(XName.Get("Class", XamlNs));
            if (cls == null)
                return null;
            INamedTypeSymbol existing = compilation.GetTypeByMetadataName(cls);
            if (existing != null && existing.GetMembers("InitializeComponent").Length > 0)
                return null;

            int dot = cls.LastIndexOf('.');
            string ns = cls.Substring(0, dot), name = cls.Substring(dot + 1);
            var fields = new List<KeyValuePair<string, string>>();
            Collect(root, compilation, fields, true);
            string uri = "/" + compilation.AssemblyName + ";component/" + appPath.Replace(" ", "%20");

            var sb = new StringBuilder();
            sb.Append("#pragma warning disable 1591\r\n\r\n");
            sb.Append("namespace ").Append(ns).Append(" {\r\n    \r\n    \r\n");
            sb.Append("    /// <summary>\r\n    /// ").Append(name).Append("\r\n    /// </summary>\r\n");
            sb.Append("    public partial class ").Append(name).Append(" : ").Append(Resolve(root.Name, root, compilation)).Append(" {\r\n        \r\n");
            foreach (var f in fields)
                sb.Append("        internal ").Append(f.Value).Append(' ').Append(f.Key).Append(";\r\n        \r\n");
            sb.Append("        private bool _contentLoaded;\r\n        \r\n");
            sb.Append("        /// <summary>\r\n        /// InitializeComponent\r\n        /// </summary>\r\n");
            sb.Append("        [System.Diagnostics.DebuggerNonUserCodeAttribute()]\r\n");
            sb.Append("        public void InitializeComponent() {\r\n");
            sb.Append("            if (_contentLoaded) {\r\n                return;\r\n            }\r\n");
            sb.Append("            _contentLoaded = true;\r\n");
            sb.Append("            System.Windows.Application.LoadComponent(this, new System.Uri(\"").Append(uri).Append("\", System.UriKind.Relative));\r\n");
            foreach (var f in fields)
                sb.Append("            this.").Append(f.Key).Append(" = ((").Append(f.Value).Append(")(this.FindName(\"").Append(f.Key).Append("\")));\r\n");
            sb.Append("        }\r\n    }\r\n}\r\n\r\n#pragma warning restore 1591\r\n");
            return sb.ToString();
        }

        static void Collect(XElement element, Compilation compilation, List<KeyValuePair<string, string>> fields, bool isRoot)
        {
            bool propertyElement = element.Name.LocalName.Contains(".");
            if (!propertyElement)
            {
                string local = element.Name.LocalName;
                if (local == "DataTemplate" || local == "ControlTemplate" || local == "ItemsPanelTemplate")
                    return;
                string fieldName = (string)element.Attribute(XName.Get("Name", XamlNs)) ?? (string)element.Attribute("Name");
                if (!isRoot && fieldName != null && !fields.Any(f => f.Key == fieldName))
                    fields.Add(new KeyValuePair<string, string>(fieldName, Resolve(element.Name, element, compilation)));
            }
            foreach (XElement child in element.Elements())
                Collect(child, compilation, fields, false);
        }

        static string Resolve(XName tag, XElement scope, Compilation compilation)
        {
            string ns = tag.NamespaceName;
            if (ns.StartsWith("clr-namespace:"))
            {
                string clrNs = ns.Substring("clr-namespace:".Length).Split(';')[0];
                return clrNs + "." + tag.LocalName;
            }
            if (ns == PresentationNs || ns.Length == 0)
            {
                foreach (string candidate in DefaultNamespaces)
                    if (compilation.GetTypeByMetadataName(candidate + "." + tag.LocalName) != null)
                        return candidate + "." + tag.LocalName;
            }
            // An element type found in none of the default namespaces is written as its bare
            // element name here, whereas the SDK's markup compile stops with an unknown-type
            // error.
            return tag.LocalName;
        }
    }
}
