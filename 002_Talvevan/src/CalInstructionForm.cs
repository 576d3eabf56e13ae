/*
 * Window that shows one resource-loaded label; the constructor only builds it.
 */
using System.Windows.Forms;

namespace Talvevan
{
    public partial class CalInstructionForm : Form
    {
        public CalInstructionForm()
        {
            InitializeComponent();
        }
    }
}
