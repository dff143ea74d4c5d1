using System;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;



using SolreRen.UtilityClasses;

namespace Radio_Stream_Player
{
    static class Program
    {

        static MainWindow gMainForm; //used for remoting with the singleton manager

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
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

            AppErrorReport.SubmitError s = new AppErrorReport.SubmitError();

            s.HostApplicationDataFolder = Application.CommonAppDataPath;
            s.ApplicationName = Assembly.GetExecutingAssembly().GetName().Name;
            s.ApplicationVersion = MainWindow.gAppVersion.ToString();

            if (e.Exception is System.OutOfMemoryException)
            {
                s.CloseApplicationWhenDone = false;
                s.AddExeception(e.Exception, "Handled Out of memory");

                string txt1 = "Out of memory";
                string Error1 = "Your computer has run out of memory, and this made Radio Stream Player crash.";
                MessageBox.Show(Error1, txt1);

                System.Environment.Exit(0);

                return;
            }




            s.CloseApplicationWhenDone = true;
            s.AddExeception(e.Exception, "UnhandledExceptionCatcher");
            s.SendErrorReport(true);
        }
    }
}
