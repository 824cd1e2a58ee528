// Does Act!'s part for the plug-ins: creates the main window, loads each plug-in assembly named on the
// command line and calls OnLoad on its IPlugin classes, logs on to the database, shows its first
// opportunity (if any), then runs the window.
// Usage: ActHost.exe <database file> <user> <password> <plug-in dll>...
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Act.UI;

namespace ActHost
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("Usage: ActHost.exe <database file> <user> <password> <plug-in dll>...");
                return 2;
            }
            Application.EnableVisualStyles();
            ActApplication app = new ActApplication();
            foreach (string path in args.Skip(3))
            {
                Assembly assembly = Assembly.LoadFrom(path);
                foreach (Type type in assembly.GetTypes().Where(t => typeof(IPlugin).IsAssignableFrom(t) && !t.IsAbstract))
                {
                    IPlugin plugin = (IPlugin)Activator.CreateInstance(type);
                    plugin.OnLoad(app);
                    app.FormClosed += (sender, e) => plugin.OnUnLoad();
                }
            }
            app.LogOn(args[0], args[1], args[2]);
            // Act! opens on the record last viewed: here the database's first opportunity, when it has one.
            Act.Framework.Opportunities.OpportunityList opportunities = app.ActFramework.Opportunities.GetOpportunities(null);
            if (opportunities.Count > 0)
            {
                app.UIOpportunityManager.ShowOpportunity(opportunities[0]);
            }
            Application.Run(app);
            return 0;
        }
    }
}
