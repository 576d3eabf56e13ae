/*
 * Starts the Windows Forms application with visual styles and hands the command-line arguments to
 * the main form through its Tag property.
 */
using System;
using System.Windows.Forms;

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
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Form MyForm = new Form1();
            MyForm.Tag = args;

            Application.Run(MyForm);
        }
    }
}
