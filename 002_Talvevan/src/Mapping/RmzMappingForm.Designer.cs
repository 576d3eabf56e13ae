namespace Talvevan.Mapping
{
    partial class RmzMappingForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelConfigurationItem = new System.Windows.Forms.Label();
            this.labelDevice = new System.Windows.Forms.Label();
            this.labelSlot = new System.Windows.Forms.Label();
            this.labelBus = new System.Windows.Forms.Label();
            this.comboBoxBus = new System.Windows.Forms.ComboBox();
            this.labelZone = new System.Windows.Forms.Label();
            this.textBoxZone = new System.Windows.Forms.TextBox();
            this.labelInstance = new System.Windows.Forms.Label();
            this.textBoxInstance = new System.Windows.Forms.TextBox();
            this.buttonSaveMapping = new System.Windows.Forms.Button();
            this.labelSelectedDevice = new System.Windows.Forms.Label();
            this.panelSettings = new System.Windows.Forms.Panel();
            this.buttonSaveSettings = new System.Windows.Forms.Button();
            this.buttonSaveSettingsToAll = new System.Windows.Forms.Button();
            this.buttonSaveEverything = new System.Windows.Forms.Button();
            this.panelBrowser = new System.Windows.Forms.Panel();
            this.BrowserGrid = new CommonTools.TreeListView();
            this.panelDigitalOutputs = new System.Windows.Forms.Panel();
            this.labelDoutSettings = new System.Windows.Forms.Label();
            this.labelCycleTime = new System.Windows.Forms.Label();
            this.textBoxCycleTime = new System.Windows.Forms.TextBox();
            this.labelPowerScaleHigh = new System.Windows.Forms.Label();
            this.textBoxPowerScaleHigh = new System.Windows.Forms.TextBox();
            this.labelPowerScaleLow = new System.Windows.Forms.Label();
            this.textBoxPowerScaleLow = new System.Windows.Forms.TextBox();
            this.panelSensorSettings = new System.Windows.Forms.Panel();
            this.labelInputType = new System.Windows.Forms.Label();
            this.comboBoxInputType = new System.Windows.Forms.ComboBox();
            this.labelSensor = new System.Windows.Forms.Label();
            this.comboBoxSensor = new System.Windows.Forms.ComboBox();
            this.labelTcType = new System.Windows.Forms.Label();
            this.comboBoxTcType = new System.Windows.Forms.ComboBox();
            this.labelOffset = new System.Windows.Forms.Label();
            this.textBoxOffset = new System.Windows.Forms.TextBox();
            this.labelScaleHigh = new System.Windows.Forms.Label();
            this.textBoxScaleHigh = new System.Windows.Forms.TextBox();
            this.labelScaleLow = new System.Windows.Forms.Label();
            this.textBoxScaleLow = new System.Windows.Forms.TextBox();
            this.panelAnalogOutputs = new System.Windows.Forms.Panel();
            this.labelAoutType = new System.Windows.Forms.Label();
            this.comboBoxAoutType = new System.Windows.Forms.ComboBox();
            this.labelElectricalHigh = new System.Windows.Forms.Label();
            this.textBoxElectricalHigh = new System.Windows.Forms.TextBox();
            this.labelElectricalLow = new System.Windows.Forms.Label();
            this.textBoxElectricalLow = new System.Windows.Forms.TextBox();
            this.labelAoutProcessHigh = new System.Windows.Forms.Label();
            this.textBoxAoutProcessHigh = new System.Windows.Forms.TextBox();
            this.labelAoutProcessLow = new System.Windows.Forms.Label();
            this.textBoxAoutProcessLow = new System.Windows.Forms.TextBox();
            this.panelLimitSettings = new System.Windows.Forms.Panel();
            this.labelLimitSensor = new System.Windows.Forms.Label();
            this.comboBoxLimitSensor = new System.Windows.Forms.ComboBox();
            this.labelLimitTcType = new System.Windows.Forms.Label();
            this.comboBoxLimitTcType = new System.Windows.Forms.ComboBox();
            this.labelLimitType = new System.Windows.Forms.Label();
            this.comboBoxLimitType = new System.Windows.Forms.ComboBox();
            this.labelConfigLevel = new System.Windows.Forms.Label();
            this.comboBoxConfigLevel = new System.Windows.Forms.ComboBox();
            this.labelLimitHys = new System.Windows.Forms.Label();
            this.textBoxLimitHys = new System.Windows.Forms.TextBox();
            this.labelLimitOutput = new System.Windows.Forms.Label();
            this.textBoxLimitOutput = new System.Windows.Forms.TextBox();
            this.labelOverTemp = new System.Windows.Forms.Label();
            this.textBoxOverTemp = new System.Windows.Forms.TextBox();
            this.labelUnderTemp = new System.Windows.Forms.Label();
            this.textBoxUnderTemp = new System.Windows.Forms.TextBox();
            this.labelSpLowerBound = new System.Windows.Forms.Label();
            this.textBoxSpLowerBound = new System.Windows.Forms.TextBox();
            this.labelSpUpperBound = new System.Windows.Forms.Label();
            this.textBoxSpUpperBound = new System.Windows.Forms.TextBox();
            this.panelCtSettings = new System.Windows.Forms.Panel();
            this.labelCtScaleHigh = new System.Windows.Forms.Label();
            this.textBoxCtScaleHigh = new System.Windows.Forms.TextBox();
            this.labelCtScaleOffset = new System.Windows.Forms.Label();
            this.textBoxCtScaleOffset = new System.Windows.Forms.TextBox();
            this.labelHeaterFunction = new System.Windows.Forms.Label();
            this.comboBoxHeaterFunction = new System.Windows.Forms.ComboBox();
            this.labelHighCurrentTrip = new System.Windows.Forms.Label();
            this.textBoxHighCurrentTrip = new System.Windows.Forms.TextBox();
            this.labelLowCurrentTrip = new System.Windows.Forms.Label();
            this.textBoxLowCurrentTrip = new System.Windows.Forms.TextBox();
            this.timerLiveData = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // labelConfigurationItem
            // 
            this.labelConfigurationItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.labelConfigurationItem.Location = new System.Drawing.Point(12, 6);
            this.labelConfigurationItem.Name = "labelConfigurationItem";
            this.labelConfigurationItem.Size = new System.Drawing.Size(400, 20);
            this.labelConfigurationItem.TabIndex = 0;
            this.labelConfigurationItem.Text = "Configuration Item";
            // 
            // labelDevice
            // 
            this.labelDevice.Location = new System.Drawing.Point(12, 32);
            this.labelDevice.Name = "labelDevice";
            this.labelDevice.Size = new System.Drawing.Size(400, 15);
            this.labelDevice.TabIndex = 1;
            this.labelDevice.Text = "Device";
            // 
            // labelSlot
            // 
            this.labelSlot.Location = new System.Drawing.Point(12, 52);
            this.labelSlot.Name = "labelSlot";
            this.labelSlot.Size = new System.Drawing.Size(400, 15);
            this.labelSlot.TabIndex = 2;
            this.labelSlot.Text = "Slot";
            // 
            // labelBus
            // 
            this.labelBus.Location = new System.Drawing.Point(12, 82);
            this.labelBus.Name = "labelBus";
            this.labelBus.Size = new System.Drawing.Size(55, 15);
            this.labelBus.TabIndex = 3;
            this.labelBus.Text = "Bus";
            // 
            // comboBoxBus
            // 
            this.comboBoxBus.Items.AddRange(new object[] {
            "0 None",
            "1 Backplane",
            "2 Legacy Watbus",
            "3 Modbus",
            "4 Optical Card"});
            this.comboBoxBus.Location = new System.Drawing.Point(70, 79);
            this.comboBoxBus.Name = "comboBoxBus";
            this.comboBoxBus.Size = new System.Drawing.Size(150, 21);
            this.comboBoxBus.TabIndex = 4;
            // 
            // labelZone
            // 
            this.labelZone.Location = new System.Drawing.Point(230, 82);
            this.labelZone.Name = "labelZone";
            this.labelZone.Size = new System.Drawing.Size(40, 15);
            this.labelZone.TabIndex = 5;
            this.labelZone.Text = "Zone";
            // 
            // textBoxZone
            // 
            this.textBoxZone.Location = new System.Drawing.Point(275, 79);
            this.textBoxZone.Name = "textBoxZone";
            this.textBoxZone.Size = new System.Drawing.Size(50, 20);
            this.textBoxZone.TabIndex = 6;
            // 
            // labelInstance
            // 
            this.labelInstance.Location = new System.Drawing.Point(335, 82);
            this.labelInstance.Name = "labelInstance";
            this.labelInstance.Size = new System.Drawing.Size(55, 15);
            this.labelInstance.TabIndex = 7;
            this.labelInstance.Text = "Instance";
            // 
            // textBoxInstance
            // 
            this.textBoxInstance.Location = new System.Drawing.Point(395, 79);
            this.textBoxInstance.Name = "textBoxInstance";
            this.textBoxInstance.Size = new System.Drawing.Size(50, 20);
            this.textBoxInstance.TabIndex = 8;
            // 
            // buttonSaveMapping
            // 
            this.buttonSaveMapping.Location = new System.Drawing.Point(455, 77);
            this.buttonSaveMapping.Name = "buttonSaveMapping";
            this.buttonSaveMapping.Size = new System.Drawing.Size(120, 25);
            this.buttonSaveMapping.TabIndex = 9;
            this.buttonSaveMapping.Text = "Save Mapping";
            this.buttonSaveMapping.UseVisualStyleBackColor = true;
            // 
            // labelSelectedDevice
            // 
            this.labelSelectedDevice.Location = new System.Drawing.Point(585, 82);
            this.labelSelectedDevice.Name = "labelSelectedDevice";
            this.labelSelectedDevice.Size = new System.Drawing.Size(300, 15);
            this.labelSelectedDevice.TabIndex = 10;
            this.labelSelectedDevice.Text = "";
            // 
            // panelSettings
            // 
            this.panelSettings.Location = new System.Drawing.Point(12, 110);
            this.panelSettings.Name = "panelSettings";
            this.panelSettings.Size = new System.Drawing.Size(976, 110);
            this.panelSettings.TabIndex = 11;
            // 
            // buttonSaveSettings
            // 
            this.buttonSaveSettings.Location = new System.Drawing.Point(12, 226);
            this.buttonSaveSettings.Name = "buttonSaveSettings";
            this.buttonSaveSettings.Size = new System.Drawing.Size(130, 25);
            this.buttonSaveSettings.TabIndex = 12;
            this.buttonSaveSettings.Text = "Save Settings";
            this.buttonSaveSettings.UseVisualStyleBackColor = true;
            // 
            // buttonSaveSettingsToAll
            // 
            this.buttonSaveSettingsToAll.Location = new System.Drawing.Point(150, 226);
            this.buttonSaveSettingsToAll.Name = "buttonSaveSettingsToAll";
            this.buttonSaveSettingsToAll.Size = new System.Drawing.Size(130, 25);
            this.buttonSaveSettingsToAll.TabIndex = 13;
            this.buttonSaveSettingsToAll.Text = "Save Settings To All";
            this.buttonSaveSettingsToAll.UseVisualStyleBackColor = true;
            // 
            // buttonSaveEverything
            // 
            this.buttonSaveEverything.Location = new System.Drawing.Point(288, 226);
            this.buttonSaveEverything.Name = "buttonSaveEverything";
            this.buttonSaveEverything.Size = new System.Drawing.Size(130, 25);
            this.buttonSaveEverything.TabIndex = 14;
            this.buttonSaveEverything.Text = "Save Everything";
            this.buttonSaveEverything.UseVisualStyleBackColor = true;
            // 
            // panelBrowser
            // 
            this.panelBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBrowser.Location = new System.Drawing.Point(12, 258);
            this.panelBrowser.Name = "panelBrowser";
            this.panelBrowser.Size = new System.Drawing.Size(976, 350);
            this.panelBrowser.TabIndex = 15;
            // 
            // BrowserGrid
            // 
            this.BrowserGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BrowserGrid.Location = new System.Drawing.Point(0, 0);
            this.BrowserGrid.Name = "BrowserGrid";
            this.BrowserGrid.Size = new System.Drawing.Size(976, 350);
            this.BrowserGrid.TabIndex = 16;
            this.panelBrowser.Controls.Add(this.BrowserGrid);
            // 
            // panelDigitalOutputs
            // 
            this.panelDigitalOutputs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDigitalOutputs.Location = new System.Drawing.Point(0, 0);
            this.panelDigitalOutputs.Name = "panelDigitalOutputs";
            this.panelDigitalOutputs.Size = new System.Drawing.Size(976, 110);
            this.panelDigitalOutputs.TabIndex = 17;
            // 
            // labelDoutSettings
            // 
            this.labelDoutSettings.Location = new System.Drawing.Point(10, 11);
            this.labelDoutSettings.Name = "labelDoutSettings";
            this.labelDoutSettings.Size = new System.Drawing.Size(130, 15);
            this.labelDoutSettings.TabIndex = 18;
            this.labelDoutSettings.Text = "Output Settings";
            this.panelDigitalOutputs.Controls.Add(this.labelDoutSettings);
            // 
            // labelCycleTime
            // 
            this.labelCycleTime.Location = new System.Drawing.Point(250, 11);
            this.labelCycleTime.Name = "labelCycleTime";
            this.labelCycleTime.Size = new System.Drawing.Size(105, 15);
            this.labelCycleTime.TabIndex = 19;
            this.labelCycleTime.Text = "Cycle Time";
            this.panelDigitalOutputs.Controls.Add(this.labelCycleTime);
            // 
            // textBoxCycleTime
            // 
            this.textBoxCycleTime.Location = new System.Drawing.Point(360, 8);
            this.textBoxCycleTime.Name = "textBoxCycleTime";
            this.textBoxCycleTime.Size = new System.Drawing.Size(110, 20);
            this.textBoxCycleTime.TabIndex = 20;
            this.panelDigitalOutputs.Controls.Add(this.textBoxCycleTime);
            // 
            // labelPowerScaleHigh
            // 
            this.labelPowerScaleHigh.Location = new System.Drawing.Point(250, 41);
            this.labelPowerScaleHigh.Name = "labelPowerScaleHigh";
            this.labelPowerScaleHigh.Size = new System.Drawing.Size(105, 15);
            this.labelPowerScaleHigh.TabIndex = 21;
            this.labelPowerScaleHigh.Text = "Power Scale High";
            this.panelDigitalOutputs.Controls.Add(this.labelPowerScaleHigh);
            // 
            // textBoxPowerScaleHigh
            // 
            this.textBoxPowerScaleHigh.Location = new System.Drawing.Point(360, 38);
            this.textBoxPowerScaleHigh.Name = "textBoxPowerScaleHigh";
            this.textBoxPowerScaleHigh.Size = new System.Drawing.Size(110, 20);
            this.textBoxPowerScaleHigh.TabIndex = 22;
            this.panelDigitalOutputs.Controls.Add(this.textBoxPowerScaleHigh);
            // 
            // labelPowerScaleLow
            // 
            this.labelPowerScaleLow.Location = new System.Drawing.Point(250, 71);
            this.labelPowerScaleLow.Name = "labelPowerScaleLow";
            this.labelPowerScaleLow.Size = new System.Drawing.Size(105, 15);
            this.labelPowerScaleLow.TabIndex = 23;
            this.labelPowerScaleLow.Text = "Power Scale Low";
            this.panelDigitalOutputs.Controls.Add(this.labelPowerScaleLow);
            // 
            // textBoxPowerScaleLow
            // 
            this.textBoxPowerScaleLow.Location = new System.Drawing.Point(360, 68);
            this.textBoxPowerScaleLow.Name = "textBoxPowerScaleLow";
            this.textBoxPowerScaleLow.Size = new System.Drawing.Size(110, 20);
            this.textBoxPowerScaleLow.TabIndex = 24;
            this.panelDigitalOutputs.Controls.Add(this.textBoxPowerScaleLow);
            // 
            // panelSensorSettings
            // 
            this.panelSensorSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSensorSettings.Location = new System.Drawing.Point(0, 0);
            this.panelSensorSettings.Name = "panelSensorSettings";
            this.panelSensorSettings.Size = new System.Drawing.Size(976, 110);
            this.panelSensorSettings.TabIndex = 25;
            // 
            // labelInputType
            // 
            this.labelInputType.Location = new System.Drawing.Point(10, 11);
            this.labelInputType.Name = "labelInputType";
            this.labelInputType.Size = new System.Drawing.Size(105, 15);
            this.labelInputType.TabIndex = 26;
            this.labelInputType.Text = "Input Type";
            this.panelSensorSettings.Controls.Add(this.labelInputType);
            // 
            // comboBoxInputType
            // 
            this.comboBoxInputType.Items.AddRange(new object[] {
            "0 Off",
            "1 Analog In",
            "2 Math",
            "3 Processed PV",
            "4 Linearization"});
            this.comboBoxInputType.Location = new System.Drawing.Point(120, 8);
            this.comboBoxInputType.Name = "comboBoxInputType";
            this.comboBoxInputType.Size = new System.Drawing.Size(110, 21);
            this.comboBoxInputType.TabIndex = 27;
            this.panelSensorSettings.Controls.Add(this.comboBoxInputType);
            // 
            // labelSensor
            // 
            this.labelSensor.Location = new System.Drawing.Point(10, 41);
            this.labelSensor.Name = "labelSensor";
            this.labelSensor.Size = new System.Drawing.Size(105, 15);
            this.labelSensor.TabIndex = 28;
            this.labelSensor.Text = "Sensor";
            this.panelSensorSettings.Controls.Add(this.labelSensor);
            // 
            // comboBoxSensor
            // 
            this.comboBoxSensor.Items.AddRange(new object[] {
            "0 TC",
            "1 100Ω RTD",
            "2 1000Ω RTD",
            "3 4-20 mA",
            "4 0-20 mA",
            "5 0-10 V"});
            this.comboBoxSensor.Location = new System.Drawing.Point(120, 38);
            this.comboBoxSensor.Name = "comboBoxSensor";
            this.comboBoxSensor.Size = new System.Drawing.Size(110, 21);
            this.comboBoxSensor.TabIndex = 29;
            this.panelSensorSettings.Controls.Add(this.comboBoxSensor);
            // 
            // labelTcType
            // 
            this.labelTcType.Location = new System.Drawing.Point(10, 71);
            this.labelTcType.Name = "labelTcType";
            this.labelTcType.Size = new System.Drawing.Size(105, 15);
            this.labelTcType.TabIndex = 30;
            this.labelTcType.Text = "TC Type";
            this.panelSensorSettings.Controls.Add(this.labelTcType);
            // 
            // comboBoxTcType
            // 
            this.comboBoxTcType.Items.AddRange(new object[] {
            "0 K",
            "1 J",
            "2 T",
            "3 E",
            "4 N",
            "5 R",
            "6 S",
            "7 B",
            "8 C",
            "9 D",
            "10 F"});
            this.comboBoxTcType.Location = new System.Drawing.Point(120, 68);
            this.comboBoxTcType.Name = "comboBoxTcType";
            this.comboBoxTcType.Size = new System.Drawing.Size(110, 21);
            this.comboBoxTcType.TabIndex = 31;
            this.panelSensorSettings.Controls.Add(this.comboBoxTcType);
            // 
            // labelOffset
            // 
            this.labelOffset.Location = new System.Drawing.Point(250, 11);
            this.labelOffset.Name = "labelOffset";
            this.labelOffset.Size = new System.Drawing.Size(105, 15);
            this.labelOffset.TabIndex = 32;
            this.labelOffset.Text = "Offset";
            this.panelSensorSettings.Controls.Add(this.labelOffset);
            // 
            // textBoxOffset
            // 
            this.textBoxOffset.Location = new System.Drawing.Point(360, 8);
            this.textBoxOffset.Name = "textBoxOffset";
            this.textBoxOffset.Size = new System.Drawing.Size(110, 20);
            this.textBoxOffset.TabIndex = 33;
            this.panelSensorSettings.Controls.Add(this.textBoxOffset);
            // 
            // labelScaleHigh
            // 
            this.labelScaleHigh.Location = new System.Drawing.Point(250, 41);
            this.labelScaleHigh.Name = "labelScaleHigh";
            this.labelScaleHigh.Size = new System.Drawing.Size(105, 15);
            this.labelScaleHigh.TabIndex = 34;
            this.labelScaleHigh.Text = "Scale High";
            this.panelSensorSettings.Controls.Add(this.labelScaleHigh);
            // 
            // textBoxScaleHigh
            // 
            this.textBoxScaleHigh.Location = new System.Drawing.Point(360, 38);
            this.textBoxScaleHigh.Name = "textBoxScaleHigh";
            this.textBoxScaleHigh.Size = new System.Drawing.Size(110, 20);
            this.textBoxScaleHigh.TabIndex = 35;
            this.panelSensorSettings.Controls.Add(this.textBoxScaleHigh);
            // 
            // labelScaleLow
            // 
            this.labelScaleLow.Location = new System.Drawing.Point(250, 71);
            this.labelScaleLow.Name = "labelScaleLow";
            this.labelScaleLow.Size = new System.Drawing.Size(105, 15);
            this.labelScaleLow.TabIndex = 36;
            this.labelScaleLow.Text = "Scale Low";
            this.panelSensorSettings.Controls.Add(this.labelScaleLow);
            // 
            // textBoxScaleLow
            // 
            this.textBoxScaleLow.Location = new System.Drawing.Point(360, 68);
            this.textBoxScaleLow.Name = "textBoxScaleLow";
            this.textBoxScaleLow.Size = new System.Drawing.Size(110, 20);
            this.textBoxScaleLow.TabIndex = 37;
            this.panelSensorSettings.Controls.Add(this.textBoxScaleLow);
            // 
            // panelAnalogOutputs
            // 
            this.panelAnalogOutputs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelAnalogOutputs.Location = new System.Drawing.Point(0, 0);
            this.panelAnalogOutputs.Name = "panelAnalogOutputs";
            this.panelAnalogOutputs.Size = new System.Drawing.Size(976, 110);
            this.panelAnalogOutputs.TabIndex = 38;
            // 
            // labelAoutType
            // 
            this.labelAoutType.Location = new System.Drawing.Point(10, 11);
            this.labelAoutType.Name = "labelAoutType";
            this.labelAoutType.Size = new System.Drawing.Size(105, 15);
            this.labelAoutType.TabIndex = 39;
            this.labelAoutType.Text = "Output Type";
            this.panelAnalogOutputs.Controls.Add(this.labelAoutType);
            // 
            // comboBoxAoutType
            // 
            this.comboBoxAoutType.Items.AddRange(new object[] {
            "0 Milliamps",
            "1 Volts"});
            this.comboBoxAoutType.Location = new System.Drawing.Point(120, 8);
            this.comboBoxAoutType.Name = "comboBoxAoutType";
            this.comboBoxAoutType.Size = new System.Drawing.Size(110, 21);
            this.comboBoxAoutType.TabIndex = 40;
            this.panelAnalogOutputs.Controls.Add(this.comboBoxAoutType);
            // 
            // labelElectricalHigh
            // 
            this.labelElectricalHigh.Location = new System.Drawing.Point(10, 41);
            this.labelElectricalHigh.Name = "labelElectricalHigh";
            this.labelElectricalHigh.Size = new System.Drawing.Size(105, 15);
            this.labelElectricalHigh.TabIndex = 41;
            this.labelElectricalHigh.Text = "Electrical High";
            this.panelAnalogOutputs.Controls.Add(this.labelElectricalHigh);
            // 
            // textBoxElectricalHigh
            // 
            this.textBoxElectricalHigh.Location = new System.Drawing.Point(120, 38);
            this.textBoxElectricalHigh.Name = "textBoxElectricalHigh";
            this.textBoxElectricalHigh.Size = new System.Drawing.Size(110, 20);
            this.textBoxElectricalHigh.TabIndex = 42;
            this.panelAnalogOutputs.Controls.Add(this.textBoxElectricalHigh);
            // 
            // labelElectricalLow
            // 
            this.labelElectricalLow.Location = new System.Drawing.Point(10, 71);
            this.labelElectricalLow.Name = "labelElectricalLow";
            this.labelElectricalLow.Size = new System.Drawing.Size(105, 15);
            this.labelElectricalLow.TabIndex = 43;
            this.labelElectricalLow.Text = "Electrical Low";
            this.panelAnalogOutputs.Controls.Add(this.labelElectricalLow);
            // 
            // textBoxElectricalLow
            // 
            this.textBoxElectricalLow.Location = new System.Drawing.Point(120, 68);
            this.textBoxElectricalLow.Name = "textBoxElectricalLow";
            this.textBoxElectricalLow.Size = new System.Drawing.Size(110, 20);
            this.textBoxElectricalLow.TabIndex = 44;
            this.panelAnalogOutputs.Controls.Add(this.textBoxElectricalLow);
            // 
            // labelAoutProcessHigh
            // 
            this.labelAoutProcessHigh.Location = new System.Drawing.Point(250, 11);
            this.labelAoutProcessHigh.Name = "labelAoutProcessHigh";
            this.labelAoutProcessHigh.Size = new System.Drawing.Size(105, 15);
            this.labelAoutProcessHigh.TabIndex = 45;
            this.labelAoutProcessHigh.Text = "Process High";
            this.panelAnalogOutputs.Controls.Add(this.labelAoutProcessHigh);
            // 
            // textBoxAoutProcessHigh
            // 
            this.textBoxAoutProcessHigh.Location = new System.Drawing.Point(360, 8);
            this.textBoxAoutProcessHigh.Name = "textBoxAoutProcessHigh";
            this.textBoxAoutProcessHigh.Size = new System.Drawing.Size(110, 20);
            this.textBoxAoutProcessHigh.TabIndex = 46;
            this.panelAnalogOutputs.Controls.Add(this.textBoxAoutProcessHigh);
            // 
            // labelAoutProcessLow
            // 
            this.labelAoutProcessLow.Location = new System.Drawing.Point(250, 41);
            this.labelAoutProcessLow.Name = "labelAoutProcessLow";
            this.labelAoutProcessLow.Size = new System.Drawing.Size(105, 15);
            this.labelAoutProcessLow.TabIndex = 47;
            this.labelAoutProcessLow.Text = "Process Low";
            this.panelAnalogOutputs.Controls.Add(this.labelAoutProcessLow);
            // 
            // textBoxAoutProcessLow
            // 
            this.textBoxAoutProcessLow.Location = new System.Drawing.Point(360, 38);
            this.textBoxAoutProcessLow.Name = "textBoxAoutProcessLow";
            this.textBoxAoutProcessLow.Size = new System.Drawing.Size(110, 20);
            this.textBoxAoutProcessLow.TabIndex = 48;
            this.panelAnalogOutputs.Controls.Add(this.textBoxAoutProcessLow);
            // 
            // panelLimitSettings
            // 
            this.panelLimitSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLimitSettings.Location = new System.Drawing.Point(0, 0);
            this.panelLimitSettings.Name = "panelLimitSettings";
            this.panelLimitSettings.Size = new System.Drawing.Size(976, 110);
            this.panelLimitSettings.TabIndex = 49;
            // 
            // labelLimitSensor
            // 
            this.labelLimitSensor.Location = new System.Drawing.Point(10, 11);
            this.labelLimitSensor.Name = "labelLimitSensor";
            this.labelLimitSensor.Size = new System.Drawing.Size(105, 15);
            this.labelLimitSensor.TabIndex = 50;
            this.labelLimitSensor.Text = "Sensor";
            this.panelLimitSettings.Controls.Add(this.labelLimitSensor);
            // 
            // comboBoxLimitSensor
            // 
            this.comboBoxLimitSensor.Items.AddRange(new object[] {
            "0 TC",
            "1 100Ω RTD",
            "2 1000Ω RTD",
            "3 4-20 mA",
            "4 0-20 mA",
            "5 0-10 V"});
            this.comboBoxLimitSensor.Location = new System.Drawing.Point(120, 8);
            this.comboBoxLimitSensor.Name = "comboBoxLimitSensor";
            this.comboBoxLimitSensor.Size = new System.Drawing.Size(110, 21);
            this.comboBoxLimitSensor.TabIndex = 51;
            this.panelLimitSettings.Controls.Add(this.comboBoxLimitSensor);
            // 
            // labelLimitTcType
            // 
            this.labelLimitTcType.Location = new System.Drawing.Point(10, 41);
            this.labelLimitTcType.Name = "labelLimitTcType";
            this.labelLimitTcType.Size = new System.Drawing.Size(105, 15);
            this.labelLimitTcType.TabIndex = 52;
            this.labelLimitTcType.Text = "TC Type";
            this.panelLimitSettings.Controls.Add(this.labelLimitTcType);
            // 
            // comboBoxLimitTcType
            // 
            this.comboBoxLimitTcType.Items.AddRange(new object[] {
            "0 K",
            "1 J",
            "2 T",
            "3 E",
            "4 N",
            "5 R",
            "6 S",
            "7 B",
            "8 C",
            "9 D",
            "10 F"});
            this.comboBoxLimitTcType.Location = new System.Drawing.Point(120, 38);
            this.comboBoxLimitTcType.Name = "comboBoxLimitTcType";
            this.comboBoxLimitTcType.Size = new System.Drawing.Size(110, 21);
            this.comboBoxLimitTcType.TabIndex = 53;
            this.panelLimitSettings.Controls.Add(this.comboBoxLimitTcType);
            // 
            // labelLimitType
            // 
            this.labelLimitType.Location = new System.Drawing.Point(10, 71);
            this.labelLimitType.Name = "labelLimitType";
            this.labelLimitType.Size = new System.Drawing.Size(105, 15);
            this.labelLimitType.TabIndex = 54;
            this.labelLimitType.Text = "Limit Type";
            this.panelLimitSettings.Controls.Add(this.labelLimitType);
            // 
            // comboBoxLimitType
            // 
            this.comboBoxLimitType.Items.AddRange(new object[] {
            "0 Both",
            "1 High",
            "2 Low",
            "3 Both"});
            this.comboBoxLimitType.Location = new System.Drawing.Point(120, 68);
            this.comboBoxLimitType.Name = "comboBoxLimitType";
            this.comboBoxLimitType.Size = new System.Drawing.Size(110, 21);
            this.comboBoxLimitType.TabIndex = 55;
            this.panelLimitSettings.Controls.Add(this.comboBoxLimitType);
            // 
            // labelConfigLevel
            // 
            this.labelConfigLevel.Location = new System.Drawing.Point(250, 11);
            this.labelConfigLevel.Name = "labelConfigLevel";
            this.labelConfigLevel.Size = new System.Drawing.Size(105, 15);
            this.labelConfigLevel.TabIndex = 56;
            this.labelConfigLevel.Text = "Config Level";
            this.panelLimitSettings.Controls.Add(this.labelConfigLevel);
            // 
            // comboBoxConfigLevel
            // 
            this.comboBoxConfigLevel.Items.AddRange(new object[] {
            "0 Full Config",
            "1 Monitor/Clear",
            "2 Monitor Only"});
            this.comboBoxConfigLevel.Location = new System.Drawing.Point(360, 8);
            this.comboBoxConfigLevel.Name = "comboBoxConfigLevel";
            this.comboBoxConfigLevel.Size = new System.Drawing.Size(110, 21);
            this.comboBoxConfigLevel.TabIndex = 57;
            this.panelLimitSettings.Controls.Add(this.comboBoxConfigLevel);
            // 
            // labelLimitHys
            // 
            this.labelLimitHys.Location = new System.Drawing.Point(250, 41);
            this.labelLimitHys.Name = "labelLimitHys";
            this.labelLimitHys.Size = new System.Drawing.Size(105, 15);
            this.labelLimitHys.TabIndex = 58;
            this.labelLimitHys.Text = "Hysteresis";
            this.panelLimitSettings.Controls.Add(this.labelLimitHys);
            // 
            // textBoxLimitHys
            // 
            this.textBoxLimitHys.Location = new System.Drawing.Point(360, 38);
            this.textBoxLimitHys.Name = "textBoxLimitHys";
            this.textBoxLimitHys.Size = new System.Drawing.Size(110, 20);
            this.textBoxLimitHys.TabIndex = 59;
            this.panelLimitSettings.Controls.Add(this.textBoxLimitHys);
            // 
            // labelLimitOutput
            // 
            this.labelLimitOutput.Location = new System.Drawing.Point(250, 71);
            this.labelLimitOutput.Name = "labelLimitOutput";
            this.labelLimitOutput.Size = new System.Drawing.Size(105, 15);
            this.labelLimitOutput.TabIndex = 60;
            this.labelLimitOutput.Text = "Output";
            this.panelLimitSettings.Controls.Add(this.labelLimitOutput);
            // 
            // textBoxLimitOutput
            // 
            this.textBoxLimitOutput.Location = new System.Drawing.Point(360, 68);
            this.textBoxLimitOutput.Name = "textBoxLimitOutput";
            this.textBoxLimitOutput.Size = new System.Drawing.Size(110, 20);
            this.textBoxLimitOutput.TabIndex = 61;
            this.panelLimitSettings.Controls.Add(this.textBoxLimitOutput);
            // 
            // labelOverTemp
            // 
            this.labelOverTemp.Location = new System.Drawing.Point(490, 11);
            this.labelOverTemp.Name = "labelOverTemp";
            this.labelOverTemp.Size = new System.Drawing.Size(105, 15);
            this.labelOverTemp.TabIndex = 62;
            this.labelOverTemp.Text = "Over Temp";
            this.panelLimitSettings.Controls.Add(this.labelOverTemp);
            // 
            // textBoxOverTemp
            // 
            this.textBoxOverTemp.Location = new System.Drawing.Point(600, 8);
            this.textBoxOverTemp.Name = "textBoxOverTemp";
            this.textBoxOverTemp.Size = new System.Drawing.Size(110, 20);
            this.textBoxOverTemp.TabIndex = 63;
            this.panelLimitSettings.Controls.Add(this.textBoxOverTemp);
            // 
            // labelUnderTemp
            // 
            this.labelUnderTemp.Location = new System.Drawing.Point(490, 41);
            this.labelUnderTemp.Name = "labelUnderTemp";
            this.labelUnderTemp.Size = new System.Drawing.Size(105, 15);
            this.labelUnderTemp.TabIndex = 64;
            this.labelUnderTemp.Text = "Under Temp";
            this.panelLimitSettings.Controls.Add(this.labelUnderTemp);
            // 
            // textBoxUnderTemp
            // 
            this.textBoxUnderTemp.Location = new System.Drawing.Point(600, 38);
            this.textBoxUnderTemp.Name = "textBoxUnderTemp";
            this.textBoxUnderTemp.Size = new System.Drawing.Size(110, 20);
            this.textBoxUnderTemp.TabIndex = 65;
            this.panelLimitSettings.Controls.Add(this.textBoxUnderTemp);
            // 
            // labelSpLowerBound
            // 
            this.labelSpLowerBound.Location = new System.Drawing.Point(490, 71);
            this.labelSpLowerBound.Name = "labelSpLowerBound";
            this.labelSpLowerBound.Size = new System.Drawing.Size(105, 15);
            this.labelSpLowerBound.TabIndex = 66;
            this.labelSpLowerBound.Text = "SP Lower Bound";
            this.panelLimitSettings.Controls.Add(this.labelSpLowerBound);
            // 
            // textBoxSpLowerBound
            // 
            this.textBoxSpLowerBound.Location = new System.Drawing.Point(600, 68);
            this.textBoxSpLowerBound.Name = "textBoxSpLowerBound";
            this.textBoxSpLowerBound.Size = new System.Drawing.Size(110, 20);
            this.textBoxSpLowerBound.TabIndex = 67;
            this.panelLimitSettings.Controls.Add(this.textBoxSpLowerBound);
            // 
            // labelSpUpperBound
            // 
            this.labelSpUpperBound.Location = new System.Drawing.Point(730, 11);
            this.labelSpUpperBound.Name = "labelSpUpperBound";
            this.labelSpUpperBound.Size = new System.Drawing.Size(105, 15);
            this.labelSpUpperBound.TabIndex = 68;
            this.labelSpUpperBound.Text = "SP Upper Bound";
            this.panelLimitSettings.Controls.Add(this.labelSpUpperBound);
            // 
            // textBoxSpUpperBound
            // 
            this.textBoxSpUpperBound.Location = new System.Drawing.Point(840, 8);
            this.textBoxSpUpperBound.Name = "textBoxSpUpperBound";
            this.textBoxSpUpperBound.Size = new System.Drawing.Size(110, 20);
            this.textBoxSpUpperBound.TabIndex = 69;
            this.panelLimitSettings.Controls.Add(this.textBoxSpUpperBound);
            // 
            // panelCtSettings
            // 
            this.panelCtSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCtSettings.Location = new System.Drawing.Point(0, 0);
            this.panelCtSettings.Name = "panelCtSettings";
            this.panelCtSettings.Size = new System.Drawing.Size(976, 110);
            this.panelCtSettings.TabIndex = 70;
            // 
            // labelCtScaleHigh
            // 
            this.labelCtScaleHigh.Location = new System.Drawing.Point(10, 11);
            this.labelCtScaleHigh.Name = "labelCtScaleHigh";
            this.labelCtScaleHigh.Size = new System.Drawing.Size(105, 15);
            this.labelCtScaleHigh.TabIndex = 71;
            this.labelCtScaleHigh.Text = "Scale High";
            this.panelCtSettings.Controls.Add(this.labelCtScaleHigh);
            // 
            // textBoxCtScaleHigh
            // 
            this.textBoxCtScaleHigh.Location = new System.Drawing.Point(120, 8);
            this.textBoxCtScaleHigh.Name = "textBoxCtScaleHigh";
            this.textBoxCtScaleHigh.Size = new System.Drawing.Size(110, 20);
            this.textBoxCtScaleHigh.TabIndex = 72;
            this.panelCtSettings.Controls.Add(this.textBoxCtScaleHigh);
            // 
            // labelCtScaleOffset
            // 
            this.labelCtScaleOffset.Location = new System.Drawing.Point(10, 41);
            this.labelCtScaleOffset.Name = "labelCtScaleOffset";
            this.labelCtScaleOffset.Size = new System.Drawing.Size(105, 15);
            this.labelCtScaleOffset.TabIndex = 73;
            this.labelCtScaleOffset.Text = "Scale Offset";
            this.panelCtSettings.Controls.Add(this.labelCtScaleOffset);
            // 
            // textBoxCtScaleOffset
            // 
            this.textBoxCtScaleOffset.Location = new System.Drawing.Point(120, 38);
            this.textBoxCtScaleOffset.Name = "textBoxCtScaleOffset";
            this.textBoxCtScaleOffset.Size = new System.Drawing.Size(110, 20);
            this.textBoxCtScaleOffset.TabIndex = 74;
            this.panelCtSettings.Controls.Add(this.textBoxCtScaleOffset);
            // 
            // labelHeaterFunction
            // 
            this.labelHeaterFunction.Location = new System.Drawing.Point(10, 71);
            this.labelHeaterFunction.Name = "labelHeaterFunction";
            this.labelHeaterFunction.Size = new System.Drawing.Size(105, 15);
            this.labelHeaterFunction.TabIndex = 75;
            this.labelHeaterFunction.Text = "Heater Function";
            this.panelCtSettings.Controls.Add(this.labelHeaterFunction);
            // 
            // comboBoxHeaterFunction
            // 
            this.comboBoxHeaterFunction.Items.AddRange(new object[] {
            "0 None",
            "1 High Fault",
            "2 Low Fault",
            "3 High and Low"});
            this.comboBoxHeaterFunction.Location = new System.Drawing.Point(120, 68);
            this.comboBoxHeaterFunction.Name = "comboBoxHeaterFunction";
            this.comboBoxHeaterFunction.Size = new System.Drawing.Size(110, 21);
            this.comboBoxHeaterFunction.TabIndex = 76;
            this.panelCtSettings.Controls.Add(this.comboBoxHeaterFunction);
            // 
            // labelHighCurrentTrip
            // 
            this.labelHighCurrentTrip.Location = new System.Drawing.Point(250, 11);
            this.labelHighCurrentTrip.Name = "labelHighCurrentTrip";
            this.labelHighCurrentTrip.Size = new System.Drawing.Size(105, 15);
            this.labelHighCurrentTrip.TabIndex = 77;
            this.labelHighCurrentTrip.Text = "High Current Trip";
            this.panelCtSettings.Controls.Add(this.labelHighCurrentTrip);
            // 
            // textBoxHighCurrentTrip
            // 
            this.textBoxHighCurrentTrip.Location = new System.Drawing.Point(360, 8);
            this.textBoxHighCurrentTrip.Name = "textBoxHighCurrentTrip";
            this.textBoxHighCurrentTrip.Size = new System.Drawing.Size(110, 20);
            this.textBoxHighCurrentTrip.TabIndex = 78;
            this.panelCtSettings.Controls.Add(this.textBoxHighCurrentTrip);
            // 
            // labelLowCurrentTrip
            // 
            this.labelLowCurrentTrip.Location = new System.Drawing.Point(250, 41);
            this.labelLowCurrentTrip.Name = "labelLowCurrentTrip";
            this.labelLowCurrentTrip.Size = new System.Drawing.Size(105, 15);
            this.labelLowCurrentTrip.TabIndex = 79;
            this.labelLowCurrentTrip.Text = "Low Current Trip";
            this.panelCtSettings.Controls.Add(this.labelLowCurrentTrip);
            // 
            // textBoxLowCurrentTrip
            // 
            this.textBoxLowCurrentTrip.Location = new System.Drawing.Point(360, 38);
            this.textBoxLowCurrentTrip.Name = "textBoxLowCurrentTrip";
            this.textBoxLowCurrentTrip.Size = new System.Drawing.Size(110, 20);
            this.textBoxLowCurrentTrip.TabIndex = 80;
            this.panelCtSettings.Controls.Add(this.textBoxLowCurrentTrip);
            // 
            // timerLiveData
            // 
            this.timerLiveData.Interval = 1000;
            this.timerLiveData.Tick += new System.EventHandler(this.timerLiveData_Tick);
            // 
            // RmzMappingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 620);
            this.Controls.Add(this.labelConfigurationItem);
            this.Controls.Add(this.labelDevice);
            this.Controls.Add(this.labelSlot);
            this.Controls.Add(this.labelBus);
            this.Controls.Add(this.comboBoxBus);
            this.Controls.Add(this.labelZone);
            this.Controls.Add(this.textBoxZone);
            this.Controls.Add(this.labelInstance);
            this.Controls.Add(this.textBoxInstance);
            this.Controls.Add(this.buttonSaveMapping);
            this.Controls.Add(this.labelSelectedDevice);
            this.Controls.Add(this.panelSettings);
            this.Controls.Add(this.buttonSaveSettings);
            this.Controls.Add(this.buttonSaveSettingsToAll);
            this.Controls.Add(this.buttonSaveEverything);
            this.Controls.Add(this.panelBrowser);
            this.Name = "RmzMappingForm";
            this.Text = "RMZ Mapping";
            this.Shown += new System.EventHandler(this.RmzMappingForm_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.RmzMappingForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public System.Windows.Forms.Label labelConfigurationItem;
        public System.Windows.Forms.Label labelDevice;
        public System.Windows.Forms.Label labelSlot;
        public System.Windows.Forms.Label labelBus;
        public System.Windows.Forms.ComboBox comboBoxBus;
        public System.Windows.Forms.Label labelZone;
        public System.Windows.Forms.TextBox textBoxZone;
        public System.Windows.Forms.Label labelInstance;
        public System.Windows.Forms.TextBox textBoxInstance;
        public System.Windows.Forms.Button buttonSaveMapping;
        public System.Windows.Forms.Label labelSelectedDevice;
        public System.Windows.Forms.Panel panelSettings;
        public System.Windows.Forms.Button buttonSaveSettings;
        public System.Windows.Forms.Button buttonSaveSettingsToAll;
        public System.Windows.Forms.Button buttonSaveEverything;
        public System.Windows.Forms.Panel panelBrowser;
        public CommonTools.TreeListView BrowserGrid;
        public System.Windows.Forms.Panel panelDigitalOutputs;
        public System.Windows.Forms.Label labelDoutSettings;
        public System.Windows.Forms.Label labelCycleTime;
        public System.Windows.Forms.TextBox textBoxCycleTime;
        public System.Windows.Forms.Label labelPowerScaleHigh;
        public System.Windows.Forms.TextBox textBoxPowerScaleHigh;
        public System.Windows.Forms.Label labelPowerScaleLow;
        public System.Windows.Forms.TextBox textBoxPowerScaleLow;
        public System.Windows.Forms.Panel panelSensorSettings;
        public System.Windows.Forms.Label labelInputType;
        public System.Windows.Forms.ComboBox comboBoxInputType;
        public System.Windows.Forms.Label labelSensor;
        public System.Windows.Forms.ComboBox comboBoxSensor;
        public System.Windows.Forms.Label labelTcType;
        public System.Windows.Forms.ComboBox comboBoxTcType;
        public System.Windows.Forms.Label labelOffset;
        public System.Windows.Forms.TextBox textBoxOffset;
        public System.Windows.Forms.Label labelScaleHigh;
        public System.Windows.Forms.TextBox textBoxScaleHigh;
        public System.Windows.Forms.Label labelScaleLow;
        public System.Windows.Forms.TextBox textBoxScaleLow;
        public System.Windows.Forms.Panel panelAnalogOutputs;
        public System.Windows.Forms.Label labelAoutType;
        public System.Windows.Forms.ComboBox comboBoxAoutType;
        public System.Windows.Forms.Label labelElectricalHigh;
        public System.Windows.Forms.TextBox textBoxElectricalHigh;
        public System.Windows.Forms.Label labelElectricalLow;
        public System.Windows.Forms.TextBox textBoxElectricalLow;
        public System.Windows.Forms.Label labelAoutProcessHigh;
        public System.Windows.Forms.TextBox textBoxAoutProcessHigh;
        public System.Windows.Forms.Label labelAoutProcessLow;
        public System.Windows.Forms.TextBox textBoxAoutProcessLow;
        public System.Windows.Forms.Panel panelLimitSettings;
        public System.Windows.Forms.Label labelLimitSensor;
        public System.Windows.Forms.ComboBox comboBoxLimitSensor;
        public System.Windows.Forms.Label labelLimitTcType;
        public System.Windows.Forms.ComboBox comboBoxLimitTcType;
        public System.Windows.Forms.Label labelLimitType;
        public System.Windows.Forms.ComboBox comboBoxLimitType;
        public System.Windows.Forms.Label labelConfigLevel;
        public System.Windows.Forms.ComboBox comboBoxConfigLevel;
        public System.Windows.Forms.Label labelLimitHys;
        public System.Windows.Forms.TextBox textBoxLimitHys;
        public System.Windows.Forms.Label labelLimitOutput;
        public System.Windows.Forms.TextBox textBoxLimitOutput;
        public System.Windows.Forms.Label labelOverTemp;
        public System.Windows.Forms.TextBox textBoxOverTemp;
        public System.Windows.Forms.Label labelUnderTemp;
        public System.Windows.Forms.TextBox textBoxUnderTemp;
        public System.Windows.Forms.Label labelSpLowerBound;
        public System.Windows.Forms.TextBox textBoxSpLowerBound;
        public System.Windows.Forms.Label labelSpUpperBound;
        public System.Windows.Forms.TextBox textBoxSpUpperBound;
        public System.Windows.Forms.Panel panelCtSettings;
        public System.Windows.Forms.Label labelCtScaleHigh;
        public System.Windows.Forms.TextBox textBoxCtScaleHigh;
        public System.Windows.Forms.Label labelCtScaleOffset;
        public System.Windows.Forms.TextBox textBoxCtScaleOffset;
        public System.Windows.Forms.Label labelHeaterFunction;
        public System.Windows.Forms.ComboBox comboBoxHeaterFunction;
        public System.Windows.Forms.Label labelHighCurrentTrip;
        public System.Windows.Forms.TextBox textBoxHighCurrentTrip;
        public System.Windows.Forms.Label labelLowCurrentTrip;
        public System.Windows.Forms.TextBox textBoxLowCurrentTrip;
        private System.Windows.Forms.Timer timerLiveData;
    }
}
