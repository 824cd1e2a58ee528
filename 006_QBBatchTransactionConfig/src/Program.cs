namespace QBBatchTransactionConfig
{
    using System;
    using System.Windows.Forms;

    // Start of the settings program: the sync settings of the Act! database named on the command line.
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new UpdateDatabase(args.Length > 0 ? System.IO.Path.GetFileName(args[0]) : ""));
        }
    }
}
