/*
 * Runs the application as a single instance. The first process registers myReceive with
 * SingletonController and runs MainWindow. Any later process only sends its command-line arguments
 * to the first one and then ends. SingletonController.Cleanup runs on both paths; in the first
 * process it runs after the main window's message loop returns. Unhandled exceptions on the UI
 * thread are turned into an error report.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;



using SolreRen.UtilityClasses;

namespace Radio_Stream_Player
{
    static class Program
    {

        /// <summary>
        /// Set before Application.Run so that myReceive can reach the window; it stays null in a
        /// process that only forwards arguments.
        /// </summary>
        static MainWindow gMainForm; //used for remoting with the singleton manager

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Hooked before any form is created, so exceptions thrown on the UI thread during Run
            // reach the reporter.
            Application.ThreadException += new ThreadExceptionEventHandler(UnhandledExceptionCatcher);

			
			if (SingletonController.IamFirst(new SingletonController.ReceiveDelegate(myReceive)))
			{
                Application.EnableVisualStyles();
                gMainForm = new MainWindow();
                Application.Run(gMainForm);
			}
			else
			{
                SingletonController.Send(args);
			}

            SingletonController.Cleanup();

        }

        /// <summary>
        /// Runs in the first instance with the arguments of a later launch; a null or empty array
        /// is ignored. Only args[0] counts: "NoArgs" shows the main window, and any other value is
        /// passed to PlayStation as the station to play.
        /// </summary>
        static void myReceive(string[] args)
        {
            if (args == null || args.Length == 0)
                return;

            if (args[0] == "NoArgs")
            {
                gMainForm.ShowMainWindow();
                return;
            }

            MainWindow.gWMPWrapper.PlayStation(args[0], true);
        }



       

        /// <summary>
        /// Event catcher for unhandled exceptions
        /// </summary>
        static void UnhandledExceptionCatcher(object sender, ThreadExceptionEventArgs e)
        {

            AppErrorReport.SubmitError ErrorSubmitter = new AppErrorReport.SubmitError();

            ErrorSubmitter.HostApplicationDataFolder = Application.CommonAppDataPath;
            ErrorSubmitter.ApplicationName = Assembly.GetExecutingAssembly().GetName().Name;
            ErrorSubmitter.ApplicationVersion = MainWindow.gAppVersion.ToString();

            // An out-of-memory exception is recorded and shown in a message box, and
            // Environment.Exit(0) then ends the process at once.
            if (e.Exception is System.OutOfMemoryException)
            {
                ErrorSubmitter.CloseApplicationWhenDone = false;
                ErrorSubmitter.AddExeception(e.Exception, "Handled Out of memory");

                string Title = "Out of memory";
                string Message = "Your computer has run out of memory, and this made Radio Stream Player crash.";
                MessageBox.Show(Message, Title);

                System.Environment.Exit(0);

                return;
            }




            // Any other exception is recorded and sent, and the submitter is told to close the
            // application when it has finished.
            ErrorSubmitter.CloseApplicationWhenDone = true;
            ErrorSubmitter.AddExeception(e.Exception, "UnhandledExceptionCatcher");
            ErrorSubmitter.SendErrorReport(true);
        }
    }
}
