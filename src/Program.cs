/*
 * Starts the display-test form, passing the command-line arguments when there are any, and exits
 * with code 0 if creating or running the form throws. An AssemblyResolve handler, registered
 * before the form is created, loads referenced libraries that normal lookup cannot find from a
 * Common folder next to the application's own folder.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace LCDTest
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            AppDomain currentDomain = AppDomain.CurrentDomain;
            currentDomain.AssemblyResolve += new ResolveEventHandler(MyResolveEventHandler);

            try {
                if (args.Length > 0) {
                    Application.Run(new MainForm(args));
                }
                else {
                    Application.Run(new MainForm());
                }
            }
            catch (Exception) {
                Environment.Exit(0);
            }
        }
        /// <summary>
        /// Returns null for names this assembly does not reference, so those loads fail as usual.
        /// Assembly.LoadFrom throws if the matching file is absent.
        /// </summary>
        private static Assembly MyResolveEventHandler(Object sender, ResolveEventArgs args)
        {
            Assembly MyAssembly = null;
            Assembly ExecutingAssembly;
            AssemblyName[] ReferencedAssemblies;
            string file = "";

            ExecutingAssembly = Assembly.GetExecutingAssembly();
            ReferencedAssemblies = ExecutingAssembly.GetReferencedAssemblies();
            // Takes the parent of the startup folder, so a startup path ending in \Tools\LCD
            // probes \Tools\Common\.
            string commonPath = Application.StartupPath.Substring(0, Application.StartupPath.LastIndexOf('\\')) + "\\Common\\";
            foreach (AssemblyName tmpAssemblyName in ReferencedAssemblies) {
                // Compares simple names, the text before the first comma of each full name, so
                // version and culture are ignored.
                if (tmpAssemblyName.FullName.Substring(0, tmpAssemblyName.FullName.IndexOf(",")) == args.Name.Split(',')[0]) {
                    file = commonPath + args.Name.Split(',')[0] + ".dll";
                    break;
                }
            }
            if (!string.IsNullOrWhiteSpace(file)) {
                MyAssembly = Assembly.LoadFrom(file);
            }
            return MyAssembly;
        }
    }
}
