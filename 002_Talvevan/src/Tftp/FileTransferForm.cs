/*
 * Copies a file from a device to the PC over TFTP while a small form shows progress. StartUpload
 * resets a sequencer and enables a 500 ms timer, and the timer's second tick calls InitiateUpload,
 * which sets up the client, labels, progress bar and output file and then starts the transfer. The
 * transfer callbacks only close the writer and change the shared fields CurrentProgress and
 * Sequencer. The timer reads those fields to redraw the controls and, once the sequencer passes
 * 10, stops itself and closes the form. DeviceName must be set before the second tick to appear on
 * the device label.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Tftp.Net;
using System.IO;

namespace Talvevan.Tftp
{
    public class FileTransferForm : Form
    {
        #region Code added by designer
        private IContainer components = null;
        private Timer timer1;
        private Label labelDeviceFile;
        private Label labelPcFile;
        private ProgressBar progressBarFileTransfer;
        private Label labelFileSize;
        private Label labelTransferred;
        private Label labelDevice;
        #endregion

        #region Instance Members
        public string DeviceFileWithPath;
        public string PcFileWithPath;
        /// <summary>
        /// Timer state: 0 waits one tick, 1 starts the transfer, 2 shows progress while it runs,
        /// and each value above 2 is a pause tick after finish or error.
        /// </summary>
        private int Sequencer;
        private TftpClient Client;
        private StreamWriter Writer;
        private UInt32 UploadSize;
        /// <summary>
        /// Bytes moved so far; the callbacks write it and the timer reads it. On finish it is set
        /// to UploadSize so the bar shows full.
        /// </summary>
        private UInt32 CurrentProgress;
        public string DeviceName;             
        /// <summary>
        /// The constructor always replaces this initial value with its IpAddr argument.
        /// </summary>
        private string IpAddress = "192.168.0.100";        
        #endregion

        #region Constructors
        public FileTransferForm(string IpAddr, string DeviceFile, string PcFile, UInt32 FileSize)
        {
            InitializeComponent();

            //Get the Files to upload
            DeviceFileWithPath = DeviceFile;
            PcFileWithPath = PcFile;
            // Used as the progress bar maximum and as the value shown once the transfer finishes.
            UploadSize = FileSize;
            IpAddress = IpAddr;
        }
        #endregion



        //-----------------------------------------------------
        //  StartUpload
        // 
        //  Method to start the file upload
        //-----------------------------------------------------
        public void StartUpload()
        {
            // Starting from 0 gives one idle tick, so InitiateUpload runs on the second tick,
            // about 1 s after the timer is enabled.
            Sequencer = 0;
            timer1.Enabled = true;
        }

        //-------------------------------------------------------------------
        // Timer Tick.   Occurs every 500 msec.  This method is used to 
        // get around the synchronisity issues with the tftp control 
        // methods.
        //------------------------------------------------------------------
        private void timer1_Tick(object sender, EventArgs e)
        {
            //Handle the first pass
            if (Sequencer == 0)
            {
                // The first tick only advances to 1, delaying the transfer by one interval.
                Sequencer++;

            }
            //Handle the second pass by starting the upload
            else if(Sequencer == 1)
            {
                InitiateUpload();
                Sequencer = 2;
            }
            //Handles all of the parts if the upload
            else if(Sequencer == 2)
            {
                // Controls are updated only here in the timer, while the handlers just set fields.
                // Value must stay within 0..Maximum (UploadSize), or ProgressBar throws.
                progressBarFileTransfer.Value = (int) CurrentProgress;
                labelTransferred.Text = "Transferred:  " + CurrentProgress.ToString();
            }
            //Handles the cycles after done, pausing before closing
            else if(Sequencer > 2)
            {
                // Counts the pause ticks. A finish or error moves Sequencer from 2 to 3, and eight
                // more ticks bring it to 11, about 4 s, before the form closes.
                Sequencer++;
                //Set progress to 100%  Complete
                progressBarFileTransfer.Value = (int) CurrentProgress;
                labelTransferred.Text = "Transferred:  " + CurrentProgress.ToString();
            }


            //Stop the timer and close after the pause cycles
            if (Sequencer > 10)
            {
                // The timer is disabled first so no further tick runs against a closing form.
                timer1.Enabled = false;
                this.Close();
            }
        }

        //----------------------------------------------
        //Method to Configure and start the upload
        //---------------------------------------------- 
        public void InitiateUpload()
        {
            //Create the tftp client
            Client = new TftpClient(IpAddress );

            //Initialize the label texts
            this.labelDevice.Text = "Device:          " + DeviceName + "      " + IpAddress;
            this.labelDeviceFile.Text = "DeviceFile:  " + DeviceFileWithPath;
            this.labelPcFile.Text = "PC File:         " + PcFileWithPath;
            this.labelFileSize.Text = "File Size:     " + UploadSize.ToString();


                        
            //Configure the progress bar
            progressBarFileTransfer.Maximum = (int)UploadSize;
            // Maximum is set before Value because Value must lie between Minimum and Maximum.
            progressBarFileTransfer.Value = 0;



            // Open device file, which will "upload" it to pc
            var Transfer = Client.Download(DeviceFileWithPath);

            //Set up the handlers
            Transfer.OnProgress += new TftpProgressHandler(Transfer_OnProgress);
            // All handlers are attached before Start at the end of the method, so no progress,
            // finish or error event arrives unhandled.
            Transfer.OnFinished += new TftpEventHandler(Transfer_OnFinshed);
            Transfer.OnError += new TftpErrorHandler(Transfer_OnError);
            // Octet mode moves the bytes unchanged instead of converting them as netascii text.
            Transfer.TransferMode = TftpTransferMode.octet;
           
            //Create the file writer
            Writer = new StreamWriter(PcFileWithPath);

            //Reset the progess
            CurrentProgress = 0;
            //Set the sequencer to the state to start the transfer
            Sequencer = 2;


            //Start the Upload
            Transfer.Start(Writer.BaseStream);
        }

        //-----------------------------------------------------------
        //Method to update the upload progress
        //-----------------------------------------------------------
        void Transfer_OnProgress(ITftpTransfer transfer, TftpTransferProgress Progress)
        {
            //Update the progress()
            CurrentProgress = (uint) Progress.TransferredBytes;
        }

        //-----------------------------------------------------
        //Method to process errors that occur during upload
        //-----------------------------------------------------
        void Transfer_OnError(ITftpTransfer transfer, TftpTransferError error)
        {
            //Close the writer
            Writer.Close();
            //Move to next cycle
            Sequencer++;
        }

        //-----------------------------------------------
        //Methodd tooen handle transfer completion
        //-----------------------------------------------
        void Transfer_OnFinshed(ITftpTransfer transfer)
        {
            //Close the writer
            Writer.Close();
            //Set progess to 100%
            CurrentProgress = UploadSize;
            //Move to next cycle
            Sequencer++;
        }

        #region Code added by designer
        protected override void Dispose(bool disposing)
        {
            // Disposing components also disposes timer1, which was created inside that container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; it also sets the timer's 500 ms interval and wires it to timer1_Tick.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.labelDeviceFile = new System.Windows.Forms.Label();
            this.labelPcFile = new System.Windows.Forms.Label();
            this.progressBarFileTransfer = new System.Windows.Forms.ProgressBar();
            this.labelFileSize = new System.Windows.Forms.Label();
            this.labelTransferred = new System.Windows.Forms.Label();
            this.labelDevice = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // labelDeviceFile
            // 
            this.labelDeviceFile.AutoSize = true;
            this.labelDeviceFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDeviceFile.Location = new System.Drawing.Point(10, 40);
            this.labelDeviceFile.Name = "labelDeviceFile";
            this.labelDeviceFile.Size = new System.Drawing.Size(79, 16);
            this.labelDeviceFile.TabIndex = 0;
            this.labelDeviceFile.Text = "Device File:";
            // 
            // labelPcFile
            // 
            this.labelPcFile.AutoSize = true;
            this.labelPcFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPcFile.Location = new System.Drawing.Point(10, 70);
            this.labelPcFile.Name = "labelPcFile";
            this.labelPcFile.Size = new System.Drawing.Size(54, 16);
            this.labelPcFile.TabIndex = 1;
            this.labelPcFile.Text = "PC File:";
            // 
            // progressBarFileTransfer
            // 
            this.progressBarFileTransfer.Location = new System.Drawing.Point(13, 130);
            this.progressBarFileTransfer.Name = "progressBarFileTransfer";
            this.progressBarFileTransfer.Size = new System.Drawing.Size(740, 19);
            this.progressBarFileTransfer.TabIndex = 2;
            // 
            // labelFileSize
            // 
            this.labelFileSize.AutoSize = true;
            this.labelFileSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFileSize.Location = new System.Drawing.Point(10, 100);
            this.labelFileSize.Name = "labelFileSize";
            this.labelFileSize.Size = new System.Drawing.Size(62, 16);
            this.labelFileSize.TabIndex = 3;
            this.labelFileSize.Text = "File Size:";
            // 
            // labelTransferred
            // 
            this.labelTransferred.AutoSize = true;
            this.labelTransferred.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTransferred.Location = new System.Drawing.Point(208, 100);
            this.labelTransferred.Name = "labelTransferred";
            this.labelTransferred.Size = new System.Drawing.Size(81, 16);
            this.labelTransferred.TabIndex = 4;
            this.labelTransferred.Text = "Transferred:";
            // 
            // labelDevice
            // 
            this.labelDevice.AutoSize = true;
            this.labelDevice.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDevice.Location = new System.Drawing.Point(10, 10);
            this.labelDevice.Name = "labelDevice";
            this.labelDevice.Size = new System.Drawing.Size(54, 16);
            this.labelDevice.TabIndex = 5;
            this.labelDevice.Text = "Device:";
            // 
            // FileTransferForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1006, 173);
            this.Controls.Add(this.labelDevice);
            this.Controls.Add(this.labelTransferred);
            this.Controls.Add(this.labelFileSize);
            this.Controls.Add(this.progressBarFileTransfer);
            this.Controls.Add(this.labelPcFile);
            this.Controls.Add(this.labelDeviceFile);
            this.Name = "FileTransferForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FileTransferForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
