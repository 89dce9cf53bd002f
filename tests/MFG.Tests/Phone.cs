using System;
using System.Linq;
using PhoneHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MFG.Tests
{
    /// <summary>The app started on a fresh stand-in phone, driven as a user drives it.</summary>
    public class Phone
    {
        /// <summary>
        /// The phone state lives in static PhoneState.Phone, shared by all tests, so they must not
        /// run in parallel.
        /// </summary>
        public readonly Shell Shell = new Shell();

        public Phone(params string[] state)
        {
            // Start comes before the state lines so that they are set on the started phone.
            Shell.Start();
            foreach (string line in state)
                PhoneState.Phone.SetLine(line);
        }

        /// <summary>Runs the commands in order; returns what the last one printed.</summary>
        public string Do(params string[] commands)
        {
            // With no commands the result is an empty string.
            string output = "";
            foreach (string command in commands)
                output = Shell.Execute(command);
            return output;
        }

        public string Show() { return Shell.ShowPage(); }

        /// <summary>The line of the page shown for the element NAME.</summary>
        public string Line(string name)
        {
            // Matching on NAME plus ":" keeps CB1 from matching CB10. Empty when the page has no
            // such element.
            return Show().Split('\n').FirstOrDefault(l => l.TrimStart().StartsWith(name + ":")) ?? "";
        }

        /// <summary>
        /// Includes any query string the page was opened with.
        /// </summary>
        public string Page { get { return Shell.Frame.Source.OriginalString; } }
    }
}
