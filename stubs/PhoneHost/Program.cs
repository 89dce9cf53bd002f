// Stand-in for the phone's shell: dotnet run --project stubs/PhoneHost [-- DEVICE-FILE]
// starts MFG on the stand-in phone, then takes one command a line (see Shell.Help).
using System;

namespace PhoneHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var shell = new Shell();
            Console.Write(shell.Start(args.Length > 0 ? args[0] : null));
            string line;
            while (!shell.Closed && (line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "quit")
                    break;
                Console.Write(shell.Execute(line));
            }
            return 0;
        }
    }
}
