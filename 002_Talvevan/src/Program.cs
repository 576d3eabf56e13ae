using System;
using System.Windows.Forms;
using System.Threading;
using Talvevan.Services;
using Talvevan;

namespace Talvevan
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {

            //SINGLE INSTANCE CODE
            using (Mutex mutex = new Mutex(false, "Dashboard.exe") )
            {
                // A second launch exits here unless FeatureSet.AllowMultipleInstances is set. The
                // mutex stays held for the whole run because Application.Run blocks inside the
                // using block.
                if (!mutex.WaitOne(TimeSpan.Zero) && !FeatureSet.AllowMultipleInstances)
                {
                     MessageBox.Show("Only one instance of Dashboard is allowed.");
                     return;

                }



                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                // Form2 runs its own message loop on a separate STA thread, so each form must only
                // be touched from the thread that runs it. It starts once Form1 is built: Mono's
                // libgdiplus sets up its fonts without a lock.
                Thread Form2Thread = new Thread(ThreadStart);
                Form2Thread.TrySetApartmentState(ApartmentState.STA);

                Form MainForm = new Form1();
                MainForm.Tag = args;
                Form2Thread.Start();


                Application.Run(MainForm);
            }


        }

        private static void ThreadStart()
        {

            Application.Run(new Form2());


        }

    }
}
