using System;

namespace Example
{
    /// <summary>dotnet run --project example [-- SCENE]: loads SCENE (default MenuPage) and plays commands from standard input.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Host.Start(args.Length > 0 ? args[0] : "MenuPage");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var output = Host.Do(line);
                if (output.Length > 0) Console.WriteLine(output);
            }
            return 0;
        }
    }
}
