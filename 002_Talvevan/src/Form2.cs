/*
 * Shows a borderless splash window centred on screen with Startup.jpg from the application folder,
 * if that file exists, and closes itself when the designer's timer first ticks, five seconds after
 * the window is built.
 */
using System;
using System.Drawing;

using System.Windows.Forms;

namespace Talvevan
{
	public partial class Form2 : Form
    {
        public Form2()
        {
            InitializeComponent();
            StartPosition = FormStartPosition.CenterScreen;
        }

        private void Form2_Load(object sender, EventArgs e)
        {
            try
            {
                string startPath = Application.StartupPath;
                if (System.IO.File.Exists(startPath + @"\Startup.jpg") == true)
                {
                    pictureBox1.Image = System.Drawing.Image.FromFile(startPath + @"\Startup.jpg");
                    this.Refresh();
                }
            }
            catch
            {
                // Any failure while loading the image is ignored and the window stays blank.
                ;
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            this.Close();
        }
    } // Form2 ...

} // Namespace ...
