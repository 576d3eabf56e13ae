using System;
using System.Windows.Forms;
using CommonTools;

namespace Talvevan.Gui_Controllers
{
    /// <summary>
    /// Edits one parameter. The opener fills the text boxes, the enum combo, MemberNode,
    /// ValueChangeCallback and Mode, then shows the form; OK hands the new text back through
    /// ValueChangeCallback and closes.
    /// </summary>
    public partial class EditParameterForm : Form
    {
        // Target strings handed to ValueChangeCallback. The handlers only test for
        // TARGET_DEVICE; any other target keeps the value in the tab, marked as pending.
        private const string TARGET_DEVICE = "WriteToDevice";
        private const string TARGET_TAB = "WriteToTab";

        // InstancesToChange strings. The handlers only test for INSTANCES_ALL; any other value
        // changes the edited instance alone.
        private const string INSTANCES_THIS = "This";
        private const string INSTANCES_ALL = "All";

        public Node MemberNode;
        public SendAnswerDelegate ValueChangeCallback;

        private string _Mode;
        private bool Answered;

        public EditParameterForm()
        {
            InitializeComponent();
            Mode = "OnLine";
        }

        /// <summary>
        /// "OnLine" offers the device and the tab as targets and this or all instances.
        /// "OffLine" has no device, so the tab is the only target. "DeviceOnly" writes this
        /// instance to the device and offers nothing else.
        /// </summary>
        public string Mode
        {
            get { return _Mode; }
            set
            {
                _Mode = value;
                ApplyMode();
            }
        }

        private void ApplyMode()
        {
            if (_Mode == "OffLine")
            {
                radioButtonWriteToDevice.Visible = false;
                radioButtonWriteToTab.Visible = true;
                radioButtonWriteToTab.Checked = true;
                groupBoxInstances.Visible = true;
            }
            else if (_Mode == "DeviceOnly")
            {
                radioButtonWriteToDevice.Visible = true;
                radioButtonWriteToTab.Visible = false;
                radioButtonWriteToDevice.Checked = true;
                // Only the edited instance is written, so the instance choice is hidden.
                radioButtonThisInstance.Checked = true;
                groupBoxInstances.Visible = false;
            }
            else
            {
                // "OnLine" and anything unknown get every choice, the device being the default.
                radioButtonWriteToDevice.Visible = true;
                radioButtonWriteToTab.Visible = true;
                radioButtonWriteToDevice.Checked = true;
                groupBoxInstances.Visible = true;
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            SendAnswer();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void textBoxValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                SendAnswer();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // CancelButton covers Escape on .NET; Mono passes it on to the text box.
                e.Handled = true;
                e.SuppressKeyPress = true;
                Close();
            }
        }

        private void SendAnswer()
        {
            // Guards against a second answer when Enter and the button both fire.
            if (Answered) return;
            Answered = true;

            // The combo's text is sent when the opener showed it, the text box otherwise.
            string NewValue = comboBoxEnum.Visible ? comboBoxEnum.Text : textBoxValue.Text;
            string Target = radioButtonWriteToDevice.Checked ? TARGET_DEVICE : TARGET_TAB;
            string Instances = radioButtonAllInstances.Checked ? INSTANCES_ALL : INSTANCES_THIS;

            if (ValueChangeCallback != null)
                ValueChangeCallback(NewValue, MemberNode, Target, Instances);

            Close();
        }
    }
}
