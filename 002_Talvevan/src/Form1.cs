using System;
using System.Windows.Forms;
using Talvevan.Services;

namespace Talvevan
{
	public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the tab that StartTab= in Features.eff names; without one the first tab stays.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            foreach (TabPage page in tabControl1.TabPages)
            {
                if (page.Text == FeatureSet.StartTab)
                    tabControl1.SelectedTab = page;
            }
        }
    } // Form1 ...

} // Namespace ...
