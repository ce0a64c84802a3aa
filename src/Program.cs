using System;
using System.Windows.Forms;

namespace readerurls
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Runs the message loop until the main form is closed.
            Application.Run(new fReaderURLs());
        }
    }
}
