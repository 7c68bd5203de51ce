// Stand-in for the host program, Enterprise Architect, which cannot be had here: it does the host's part and
// no more. It opens a model file with the Interop.EA stand-in, creates the add-in class from the add-in
// assembly by its name (as EA does through COM), calls it as EA does, prints the menu it gets and carries out
// the actions named on the command line.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using EA;

namespace EaHost
{
    public static class Program
    {
        private const string Usage = "usage: EaHost <model file> <add-in assembly> [open:<diagram id>] [click:<menu item>] [close:<diagram id>] ...";

        /// <summary>
        /// Enterprise Architect connects an add-in once and raises its callbacks as the user works,
        /// possibly across several models. This host instead runs one fixed pass per process: one
        /// model, the start-up callbacks in this order, the command-line actions, then close and
        /// disconnect.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }

            var repository = new Repository();
            try
            {
                Step("open model " + args[0]);
                repository.OpenFile(args[0]);

                // EA registers an add-in as "<assembly>.Addin" and creates that class through COM; the
                // add-in's own dependencies are found beside it.
                var addinPath = Path.GetFullPath(args[1]);
                AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
                {
                    var candidate = Path.Combine(Path.GetDirectoryName(addinPath), new AssemblyName(e.Name).Name + ".dll");
                    return File.Exists(candidate) ? Assembly.LoadFrom(candidate) : null;
                };
                var assembly = Assembly.LoadFrom(addinPath);
                var className = assembly.GetName().Name + ".Addin";
                Step("create " + className);
                dynamic addin = Activator.CreateInstance(assembly.GetType(className, true));

                Step("EA_Connect");
                addin.EA_Connect(repository);
                Step("EA_OnInitializeTechnologies");
                string technology = addin.EA_OnInitializeTechnologies(repository);
                if (!string.IsNullOrEmpty(technology)) repository.ImportTechnology(technology);
                Step("EA_OnPostInitialized");
                addin.EA_OnPostInitialized(repository);
                Step("EA_FileOpen");
                addin.EA_FileOpen(repository);

                Step("EA_GetMenuItems");
                string header = addin.EA_GetMenuItems(repository, "MainMenu", "");
                Console.WriteLine(header);
                // Only one menu level is read here. EA treats an item starting with "-" as a
                // further submenu and asks for its items; here such an item is printed and clicked
                // like any other.
                foreach (string item in addin.EA_GetMenuItems(repository, "MainMenu", header))
                {
                    bool isEnabled = true, isChecked = false;
                    if (item != "-") addin.EA_GetMenuState(repository, "MainMenu", header, item, ref isEnabled, ref isChecked);
                    Console.WriteLine("  " + item + (isEnabled ? "" : " (disabled)"));
                }

                foreach (var action in args.Skip(2))
                {
                    var separator = Math.Max(action.IndexOf(':'), 0);
                    var value = action.Substring(separator + 1);
                    switch (action.Substring(0, separator))
                    {
                        case "open":
                            Step("open diagram " + value);
                            repository.OpenDiagram(int.Parse(value));
                            addin.EA_OnPostOpenDiagram(repository, int.Parse(value));
                            break;
                        case "click":
                            Step("click " + value);
                            addin.EA_MenuClick(repository, "MainMenu", header, value);
                            break;
                        case "close":
                            Step("close diagram " + value);
                            addin.EA_OnPostCloseDiagram(repository, int.Parse(value));
                            repository.CloseDiagram(int.Parse(value));
                            break;
                        default:
                            throw new ArgumentException("unknown action " + action + "\n" + Usage);
                    }
                }

                Step("EA_FileClose");
                addin.EA_FileClose(repository);
                Step("EA_Disconnect");
                addin.EA_Disconnect();
                Step("done");
                return 0;
            }
            catch (Exception ex)
            {
                if (ReachesWpf(ex))
                {
                    Console.WriteLine("stopped: the add-in reaches WPF, which this runtime does not have");
                }
                Console.Error.WriteLine(ex);
                return 1;
            }
            finally
            {
                repository.CloseFile();
            }
        }

        private static void Step(string text)
        {
            Console.WriteLine("> " + text);
        }

        private static bool ReachesWpf(Exception ex)
        {
            for (; ex != null; ex = ex.InnerException)
            {
                if (ex is FileNotFoundException notFound && (notFound.FileName ?? "").StartsWith("Presentation")) return true;
                if (ex is TypeLoadException && ex.Message.Contains("System.Windows")) return true;
            }
            return false;
        }
    }
}
