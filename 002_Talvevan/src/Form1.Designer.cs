namespace Talvevan
{
	partial class Form1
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
            this.tabPagePedestal = new System.Windows.Forms.TabPage();
            this.tabControlPedestal = new System.Windows.Forms.TabControl();
            this.tabPagePedLive = new System.Windows.Forms.TabPage();
            this.tableLayoutPanelPedLive = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanelPedLive = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonPedWriteLive = new System.Windows.Forms.Button();
            this.buttonPedClearFaults = new System.Windows.Forms.Button();
            this.buttonPedControlRefTc = new System.Windows.Forms.Button();
            this.buttonPedControlTwoWire = new System.Windows.Forms.Button();
            this.buttonPedLiveMaxPlus = new System.Windows.Forms.Button();
            this.buttonPedLiveMaxMinus = new System.Windows.Forms.Button();
            this.buttonPedLiveMinPlus = new System.Windows.Forms.Button();
            this.buttonPedLiveMinMinus = new System.Windows.Forms.Button();
            this.buttonPedLiveTimePlus = new System.Windows.Forms.Button();
            this.buttonPedLiveTimeMinus = new System.Windows.Forms.Button();
            this.buttonPedLiveZeroTime = new System.Windows.Forms.Button();
            this.dataGridViewPedLive = new System.Windows.Forms.DataGridView();
            this.columnPedLiveName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedLiveZone1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedLiveZone2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedLiveUnits = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedLiveZone3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedLiveZone4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedLiveZone5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedLiveZone6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedLiveNew1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedLiveNew2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedLiveShow = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.columnPedLiveNew3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedLiveNew4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedLiveNew5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedLiveNew6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.chartPedLive = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.listBoxPedEventLog = new System.Windows.Forms.ListBox();
            this.tabPagePedPowerDelivery = new System.Windows.Forms.TabPage();
            this.tableLayoutPanelPedPowerDelivery = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanelPedPowerDelivery = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonPedWritePower = new System.Windows.Forms.Button();
            this.dataGridViewPedPower = new System.Windows.Forms.DataGridView();
            this.columnPedPowerItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPowerZone1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPowerZone2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPowerZone3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPowerZone4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPowerZone5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPowerZone6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPowerUnits = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPowerNew1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPowerNew2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.chartPedCurrentLimit = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartPedVoltageLimit = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartPedSlew = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartPedPowerDelivery = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabPagePedAts = new System.Windows.Forms.TabPage();
            this.tableLayoutPanelPedAts = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanelPedAts = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonPedAtsMaxPlus = new System.Windows.Forms.Button();
            this.buttonPedAtsMaxMinus = new System.Windows.Forms.Button();
            this.buttonPedAtsMinPlus = new System.Windows.Forms.Button();
            this.buttonPedAtsMinMinus = new System.Windows.Forms.Button();
            this.buttonPedAtsTimePlus = new System.Windows.Forms.Button();
            this.buttonPedAtsTimeMinus = new System.Windows.Forms.Button();
            this.buttonPedAtsZeroTime = new System.Windows.Forms.Button();
            this.dataGridViewPedAts = new System.Windows.Forms.DataGridView();
            this.columnPedAtsItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedAtsZone1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedAtsZone2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedAtsUnits = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedAtsShow = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.columnPedAtsZone3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedAtsZone4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedAtsZone5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedAtsZone6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.chartPedAts = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabPagePedCalibration = new System.Windows.Forms.TabPage();
            this.tableLayoutPanelPedCalibration = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanelPedCalibration = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonPedWriteCal = new System.Windows.Forms.Button();
            this.buttonPedCommitCal1 = new System.Windows.Forms.Button();
            this.buttonPedCommitCal2 = new System.Windows.Forms.Button();
            this.buttonPedToggleCal = new System.Windows.Forms.Button();
            this.buttonPedLegacyCal = new System.Windows.Forms.Button();
            this.buttonPedCaptureLow = new System.Windows.Forms.Button();
            this.buttonPedCaptureHigh = new System.Windows.Forms.Button();
            this.dataGridViewPedCal = new System.Windows.Forms.DataGridView();
            this.columnPedCalItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedCalZone1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedCalZone2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedCalUnits = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedCalNew1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedCalNew2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPagePedScaling = new System.Windows.Forms.TabPage();
            this.tableLayoutPanelPedScaling = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanelPedScaling = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonPedWriteScaling = new System.Windows.Forms.Button();
            this.buttonPedWriteRates = new System.Windows.Forms.Button();
            this.dataGridViewPedScaling = new System.Windows.Forms.DataGridView();
            this.columnPedScalingItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedScalingTemperature = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedScalingScale = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewPedRate = new System.Windows.Forms.DataGridView();
            this.columnPedRateItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedRateRampPv = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedRateRateUp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedRateRateDown = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPagePedSources = new System.Windows.Forms.TabPage();
            this.tableLayoutPanelPedSources = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanelPedSources = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonPedWriteSources = new System.Windows.Forms.Button();
            this.dataGridViewPedSources = new System.Windows.Forms.DataGridView();
            this.columnPedSourcesItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedSourcesLocation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedSourcesValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedSourcesError = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedSourcesSelected = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedSourcesSource = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedSourcesZone = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedSourcesInstance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedSourcesNewSelection = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedSourcesNewSource = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedSourcesNewZone = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedSourcesNewInstance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedSourcesRemoteDevice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPagePedMetrology = new System.Windows.Forms.TabPage();
            this.tableLayoutPanelPedMetrology = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanelPedMetrology = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonPedWriteMetrology = new System.Windows.Forms.Button();
            this.buttonPedWriteMetrics = new System.Windows.Forms.Button();
            this.buttonPedClearMetrologyErrors = new System.Windows.Forms.Button();
            this.dataGridViewPedMetrology1 = new System.Windows.Forms.DataGridView();
            this.columnPedMetrology1Sensor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology1Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology1Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology1Error = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology1Source = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology1Zone = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology1Instance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology1NewSource = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology1NewZone = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology1NewInstance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology1RemoteDevice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology1X = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology1Y = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewPedMetrology2 = new System.Windows.Forms.DataGridView();
            this.columnPedMetrology2Sensor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology2Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology2Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology2Error = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology2Source = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology2Zone = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology2Instance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology2NewSource = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology2NewZone = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology2NewInstance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology2RemoteDevice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology2X = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology2Y = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewPedMetrology3 = new System.Windows.Forms.DataGridView();
            this.columnPedMetrology3Sensor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology3Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology3Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology3Error = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology3Source = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology3Zone = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology3Instance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology3NewSource = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology3NewZone = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology3NewInstance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology3RemoteDevice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology3X = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology3Y = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewPedMetrology4 = new System.Windows.Forms.DataGridView();
            this.columnPedMetrology4Sensor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology4Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology4Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology4Error = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology4Source = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology4Zone = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology4Instance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology4NewSource = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology4NewZone = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology4NewInstance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology4RemoteDevice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology4X = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology4Y = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewPedMetrology5 = new System.Windows.Forms.DataGridView();
            this.columnPedMetrology5Sensor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology5Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology5Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology5Error = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology5Source = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology5Zone = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology5Instance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology5NewSource = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology5NewZone = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology5NewInstance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology5RemoteDevice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology5X = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology5Y = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewPedMetrology6 = new System.Windows.Forms.DataGridView();
            this.columnPedMetrology6Sensor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology6Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology6Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology6Error = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology6Source = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology6Zone = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology6Instance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology6NewSource = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology6NewZone = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology6NewInstance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology6RemoteDevice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology6X = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetrology6Y = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewPedMetrics = new System.Windows.Forms.DataGridView();
            this.columnPedMetricsItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetricsGroup1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetricsGroup2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetricsGroup3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetricsGroup4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetricsGroup5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMetricsGroup6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.chartPedMetrology = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabPagePedProtection = new System.Windows.Forms.TabPage();
            this.tableLayoutPanelPedProtection = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanelPedProtection = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonPedWriteProtection = new System.Windows.Forms.Button();
            this.buttonPedClearProtection = new System.Windows.Forms.Button();
            this.buttonPedFaultLog = new System.Windows.Forms.Button();
            this.dataGridViewPedProtection = new System.Windows.Forms.DataGridView();
            this.columnPedProtectionName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedProtectionStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedProtectionValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedProtectionRefValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedProtectionUnits = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedProtectionDelta = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedProtectionLeading = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedProtectionLagging = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedProtectionMax = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedProtectionMin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedProtectionDelay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedProtectionWarningHigh = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedProtectionWarningLow = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedProtectionRelax = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedProtectionOverrideState = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedProtectionOverrideCommand = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.chartPedZoneToZone = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartPedZoneToTc = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartPedRate = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartPedLoadVoltage = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartPedOverCurrent = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartPedHeatsink = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabPagePedFaults = new System.Windows.Forms.TabPage();
            this.tableLayoutPanelPedFaults = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanelPedFaults = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonPedWriteFaults = new System.Windows.Forms.Button();
            this.buttonPedClearFaults2 = new System.Windows.Forms.Button();
            this.dataGridViewPedMitigation = new System.Windows.Forms.DataGridView();
            this.columnPedMitigationCondition = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMitigationLimit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMitigationUnits = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMitigationValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMitigationNewLimit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMitigationDelay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedMitigationNewDelay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewPedFaults = new System.Windows.Forms.DataGridView();
            this.columnPedFaultsCondition = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedFaultsLimit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedFaultsUnits = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedFaultsValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedFaultsNewLimit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedFaultsDelay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedFaultsNewDelay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewPedReadings = new System.Windows.Forms.DataGridView();
            this.columnPedReadingsCondition = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedReadingsLimit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedReadingsUnits = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedReadingsValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedReadingsNewLimit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedReadingsDelay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedReadingsNewDelay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPagePedPrints = new System.Windows.Forms.TabPage();
            this.tableLayoutPanelPedPrints = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanelPedPrints = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonPedSavePrints1 = new System.Windows.Forms.Button();
            this.buttonPedSavePrints2 = new System.Windows.Forms.Button();
            this.buttonPedCopyPrints12 = new System.Windows.Forms.Button();
            this.buttonPedCopyPrints21 = new System.Windows.Forms.Button();
            this.buttonPedCopyPrintsAll = new System.Windows.Forms.Button();
            this.dataGridViewPedPrints1 = new System.Windows.Forms.DataGridView();
            this.columnPedPrints1Parameter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPrints1Print1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPrints1New1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPrints1Print2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPrints1New2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPrints1Print3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPrints1New3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPrints1Print4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPrints1New4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPrints1Print5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPrints1New5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPrints1Print6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPrints1New6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPrints1Print7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPrints1New7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPrints1Print8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPrints1New8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewPedPrints2 = new System.Windows.Forms.DataGridView();
            this.columnPedPrints2Parameter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPrints2Print1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPrints2New1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPrints2Print2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPrints2New2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPrints2Print3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPrints2New3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPrints2Print4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPrints2New4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPrints2Print5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPrints2New5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPrints2Print6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPrints2New6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPrints2Print7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPrints2New7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPrints2Print8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedPrints2New8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPagePedRtoT = new System.Windows.Forms.TabPage();
            this.tableLayoutPanelPedRtoT = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanelPedRtoT = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonPedReadRtoT1 = new System.Windows.Forms.Button();
            this.buttonPedReadRtoT2 = new System.Windows.Forms.Button();
            this.buttonPedWriteRtoT1 = new System.Windows.Forms.Button();
            this.buttonPedWriteRtoT2 = new System.Windows.Forms.Button();
            this.buttonPedWriteTcr1 = new System.Windows.Forms.Button();
            this.buttonPedWriteTcr2 = new System.Windows.Forms.Button();
            this.buttonPedNewCurve1 = new System.Windows.Forms.Button();
            this.buttonPedNewCurve2 = new System.Windows.Forms.Button();
            this.dataGridViewPedRtoT1 = new System.Windows.Forms.DataGridView();
            this.columnPedRtoT1Row = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedRtoT1CalSP = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedRtoT1Filament = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedRtoT1TC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedRtoT1Offset = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedRtoT1WattageGain = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedRtoT1Time = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewPedRtoRo1 = new System.Windows.Forms.DataGridView();
            this.columnPedRtoRo1Filament = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedRtoRo1RRo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedRtoRo1R = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedRtoRo1Ro = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedRtoRo1PPM = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewPedTcr1 = new System.Windows.Forms.DataGridView();
            this.columnPedTcr1Item = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedTcr1Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedTcr1Units = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedTcr1New = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.chartPedOffset1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.dataGridViewPedRtoT2 = new System.Windows.Forms.DataGridView();
            this.columnPedRtoT2Row = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedRtoT2CalSP = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedRtoT2Filament = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedRtoT2TC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedRtoT2Offset = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedRtoT2WattageGain = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedRtoT2Time = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewPedRtoRo2 = new System.Windows.Forms.DataGridView();
            this.columnPedRtoRo2Filament = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedRtoRo2RRo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedRtoRo2R = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedRtoRo2Ro = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedRtoRo2PPM = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewPedTcr2 = new System.Windows.Forms.DataGridView();
            this.columnPedTcr2Item = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedTcr2Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedTcr2Units = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedTcr2New = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.chartPedOffset2 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartPedRvsT = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartPedPpm = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabPagePedAllZones = new System.Windows.Forms.TabPage();
            this.tableLayoutPanelPedAllZones = new System.Windows.Forms.TableLayoutPanel();
            this.chartPedAllZones = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.dataGridViewPedAllZones = new System.Windows.Forms.DataGridView();
            this.columnPedAllZonesItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPedAllZonesValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPagePedLogging = new System.Windows.Forms.TabPage();
            this.tableLayoutPanelPedLogging = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanelPedLogging = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonPedStartLogging = new System.Windows.Forms.Button();
            this.buttonPedStopLogging = new System.Windows.Forms.Button();
            this.labelPedLogging = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedLive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedLive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedPower)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedCurrentLimit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedVoltageLimit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedSlew)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedPowerDelivery)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedAts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedAts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedCal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedScaling)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedSources)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedMetrology1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedMetrology2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedMetrology3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedMetrology4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedMetrology5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedMetrology6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedMetrics)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedMetrology)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedProtection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedZoneToZone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedZoneToTc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedLoadVoltage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedOverCurrent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedHeatsink)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedMitigation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedFaults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedReadings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedPrints1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedPrints2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedRtoT1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedRtoRo1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedTcr1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedOffset1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedRtoT2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedRtoRo2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedTcr2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedOffset2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedRvsT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedPpm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedAllZones)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedAllZones)).BeginInit();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageSetup = new System.Windows.Forms.TabPage();
            this.dataGridViewSetup = new System.Windows.Forms.DataGridView();
            this.columnSetupItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnSetupValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonSaveSettings = new System.Windows.Forms.Button();
            this.tabPageDevices = new System.Windows.Forms.TabPage();
            this.treeViewDevices = new System.Windows.Forms.TreeView();
            this.panelParameters = new System.Windows.Forms.Panel();
            this.labelDisplayLevel = new System.Windows.Forms.Label();
            this.numericUpDownDisplayLevel = new System.Windows.Forms.NumericUpDown();
            this.labelGroupBy = new System.Windows.Forms.Label();
            this.comboBoxGroupBy = new System.Windows.Forms.ComboBox();
            this.buttonSaveTab = new System.Windows.Forms.Button();
            this.labelCommandValue = new System.Windows.Forms.Label();
            this.textBoxCommandValue = new System.Windows.Forms.TextBox();
            this.textBoxDeviceLog = new System.Windows.Forms.TextBox();
            this.tabControlParameters = new System.Windows.Forms.TabControl();
            this.tabPageFiles = new System.Windows.Forms.TabPage();
            this.treeViewFiles = new System.Windows.Forms.TreeView();
            this.contextMenuDevices = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemUploadToTab = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemWriteTabToDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSaveToFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSaveNonVolatile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemReboot = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemFullDefaults = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSetModelNumber = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemReadModelNumber = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemReadRmzMode = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSetRmzMode = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSafeMode = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemGetAvailableDrives = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMountDrive = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemReadDriveStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemValidateDataTypes = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemValidateAccess = new System.Windows.Forms.ToolStripMenuItem();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.tabPageLiveWatch = new System.Windows.Forms.TabPage();
            this.panelLiveWatchControls = new System.Windows.Forms.Panel();
            this.buttonLiveWatchStart = new System.Windows.Forms.Button();
            this.buttonLiveWatchStop = new System.Windows.Forms.Button();
            this.labelLiveWatchInterval = new System.Windows.Forms.Label();
            this.numericUpDownLiveWatchInterval = new System.Windows.Forms.NumericUpDown();
            this.buttonLiveWatchSave = new System.Windows.Forms.Button();
            this.buttonLiveWatchLoad = new System.Windows.Forms.Button();
            this.buttonLiveWatchClear = new System.Windows.Forms.Button();
            this.checkBoxLiveWatchLog = new System.Windows.Forms.CheckBox();
            this.labelLiveWatchXOrigin = new System.Windows.Forms.Label();
            this.buttonLiveWatchXDown = new System.Windows.Forms.Button();
            this.numericUpDownLiveWatchXOrigin = new System.Windows.Forms.NumericUpDown();
            this.buttonLiveWatchXUp = new System.Windows.Forms.Button();
            this.buttonLiveWatchXReset = new System.Windows.Forms.Button();
            this.labelLiveWatchMinY = new System.Windows.Forms.Label();
            this.buttonLiveWatchMinYDown = new System.Windows.Forms.Button();
            this.buttonLiveWatchMinYUp = new System.Windows.Forms.Button();
            this.labelLiveWatchMaxY = new System.Windows.Forms.Label();
            this.buttonLiveWatchMaxYDown = new System.Windows.Forms.Button();
            this.buttonLiveWatchMaxYUp = new System.Windows.Forms.Button();
            this.panelLiveWatchGrid = new System.Windows.Forms.Panel();
            this.chartLiveWatch = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabPageCompare = new System.Windows.Forms.TabPage();
            this.labelCompareNew = new System.Windows.Forms.Label();
            this.treeViewCompareNew = new System.Windows.Forms.TreeView();
            this.labelCompareReference = new System.Windows.Forms.Label();
            this.treeViewCompareReference = new System.Windows.Forms.TreeView();
            this.buttonCompareAll = new System.Windows.Forms.Button();
            this.buttonCompareWritable = new System.Windows.Forms.Button();
            this.buttonCompareSwap = new System.Windows.Forms.Button();
            this.buttonCompareRefresh = new System.Windows.Forms.Button();
            this.buttonCompareDocumentation = new System.Windows.Forms.Button();
            this.buttonCompareSaveDelta = new System.Windows.Forms.Button();
            this.buttonCompareSaveShort = new System.Windows.Forms.Button();
            this.dataGridViewCompare = new System.Windows.Forms.DataGridView();
            this.columnCompareLoop = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCompareParameter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCompareCoe = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCompareSubIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCompareClass = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCompareClassName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCompareMember = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCompareInstance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCompareNewValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCompareReferenceValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPageAssembly = new System.Windows.Forms.TabPage();
            this.treeViewAssemblyDevices = new System.Windows.Forms.TreeView();
            this.buttonAssemblyChooser = new System.Windows.Forms.Button();
            this.buttonAssemblyReadAll = new System.Windows.Forms.Button();
            this.labelAssemblyRead = new System.Windows.Forms.Label();
            this.dataGridViewAssemblyRead = new System.Windows.Forms.DataGridView();
            this.columnAssemblyReadItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAssemblyReadName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAssemblyReadClass = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAssemblyReadMember = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAssemblyReadInstance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAssemblyReadDataType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAssemblyReadValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAssemblyReadWriteValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAssemblyReadEnum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonAssemblyReadAccept = new System.Windows.Forms.Button();
            this.buttonAssemblyReadSetup = new System.Windows.Forms.Button();
            this.buttonAssemblyReadValues = new System.Windows.Forms.Button();
            this.labelAssemblyWrite = new System.Windows.Forms.Label();
            this.dataGridViewAssemblyWrite = new System.Windows.Forms.DataGridView();
            this.columnAssemblyWriteItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAssemblyWriteName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAssemblyWriteClass = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAssemblyWriteMember = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAssemblyWriteInstance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAssemblyWriteDataType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAssemblyWriteValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAssemblyWriteWriteValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAssemblyWriteEnum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonAssemblyWriteAccept = new System.Windows.Forms.Button();
            this.buttonAssemblyWriteSetup = new System.Windows.Forms.Button();
            this.buttonAssemblyWriteValues = new System.Windows.Forms.Button();
            this.tabPageGateway = new System.Windows.Forms.TabPage();
            this.buttonGatewaySetup = new System.Windows.Forms.Button();
            this.buttonGatewayLoadCsv = new System.Windows.Forms.Button();
            this.treeViewGatewayChooser = new System.Windows.Forms.TreeView();
            this.dataGridViewGatewayCsv = new System.Windows.Forms.DataGridView();
            this.columnGatewayRegister = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnGatewayBus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnGatewaySegment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnGatewayZone = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnGatewayClass = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnGatewayInstance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnGatewayMember = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPageTemplates = new System.Windows.Forms.TabPage();
            this.buttonTemplatesRefresh = new System.Windows.Forms.Button();
            this.treeViewTemplates = new System.Windows.Forms.TreeView();
            this.tabControl1.SuspendLayout();
            this.tabPageSetup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSetup)).BeginInit();
            this.tabPageDevices.SuspendLayout();
            this.panelParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDisplayLevel)).BeginInit();
            this.tabControlParameters.SuspendLayout();
            this.tabPageFiles.SuspendLayout();
            this.contextMenuDevices.SuspendLayout();
            this.tabPageLiveWatch.SuspendLayout();
            this.panelLiveWatchControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLiveWatchInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLiveWatchXOrigin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartLiveWatch)).BeginInit();
            this.tabPageCompare.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCompare)).BeginInit();
            this.tabPageAssembly.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAssemblyRead)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAssemblyWrite)).BeginInit();
            this.tabPageGateway.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewGatewayCsv)).BeginInit();
            this.tabPageTemplates.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageSetup);
            this.tabControl1.Controls.Add(this.tabPageDevices);
            this.tabControl1.Controls.Add(this.tabPageCompare);
            this.tabControl1.Controls.Add(this.tabPageAssembly);
            this.tabControl1.Controls.Add(this.tabPageGateway);
            this.tabControl1.Controls.Add(this.tabPageTemplates);
            this.tabControl1.Controls.Add(this.tabPagePedestal);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1000, 660);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPageSetup
            // 
            this.tabPageSetup.Controls.Add(this.dataGridViewSetup);
            this.tabPageSetup.Controls.Add(this.buttonSaveSettings);
            this.tabPageSetup.Location = new System.Drawing.Point(4, 22);
            this.tabPageSetup.Name = "tabPageSetup";
            this.tabPageSetup.Size = new System.Drawing.Size(992, 634);
            this.tabPageSetup.TabIndex = 0;
            this.tabPageSetup.Text = "Setup";
            // 
            // dataGridViewSetup
            // 
            this.dataGridViewSetup.AllowUserToAddRows = false;
            this.dataGridViewSetup.AllowUserToDeleteRows = false;
            this.dataGridViewSetup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewSetup.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnSetupItem,
            this.columnSetupValue});
            this.dataGridViewSetup.Location = new System.Drawing.Point(8, 8);
            this.dataGridViewSetup.Name = "dataGridViewSetup";
            this.dataGridViewSetup.RowHeadersVisible = false;
            this.dataGridViewSetup.Size = new System.Drawing.Size(976, 580);
            this.dataGridViewSetup.TabIndex = 0;
            // 
            // columnSetupItem
            // 
            this.columnSetupItem.HeaderText = "Setting";
            this.columnSetupItem.Name = "columnSetupItem";
            this.columnSetupItem.ReadOnly = true;
            this.columnSetupItem.Width = 250;
            // 
            // columnSetupValue
            // 
            this.columnSetupValue.HeaderText = "Value";
            this.columnSetupValue.Name = "columnSetupValue";
            this.columnSetupValue.Width = 400;
            // 
            // buttonSaveSettings
            // 
            this.buttonSaveSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonSaveSettings.Location = new System.Drawing.Point(8, 598);
            this.buttonSaveSettings.Name = "buttonSaveSettings";
            this.buttonSaveSettings.Size = new System.Drawing.Size(120, 28);
            this.buttonSaveSettings.TabIndex = 1;
            this.buttonSaveSettings.Text = "Save Settings";
            this.buttonSaveSettings.Click += new System.EventHandler(this.buttonSaveSettings_Click);
            // 
            // tabPageDevices
            // 
            this.tabPageDevices.Controls.Add(this.tabControlParameters);
            this.tabPageDevices.Controls.Add(this.panelParameters);
            this.tabPageDevices.Controls.Add(this.textBoxDeviceLog);
            this.tabPageDevices.Controls.Add(this.treeViewDevices);
            this.tabPageDevices.Location = new System.Drawing.Point(4, 22);
            this.tabPageDevices.Name = "tabPageDevices";
            this.tabPageDevices.Size = new System.Drawing.Size(992, 634);
            this.tabPageDevices.TabIndex = 1;
            this.tabPageDevices.Text = "Devices";
            // 
            // treeViewDevices
            // 
            this.treeViewDevices.AllowDrop = true;
            this.treeViewDevices.Dock = System.Windows.Forms.DockStyle.Left;
            this.treeViewDevices.Location = new System.Drawing.Point(0, 0);
            this.treeViewDevices.Name = "treeViewDevices";
            this.treeViewDevices.Size = new System.Drawing.Size(240, 634);
            this.treeViewDevices.TabIndex = 0;
            this.treeViewDevices.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewDevices_NodeMouseClick);
            this.treeViewDevices.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeViewDevices_DragEnter);
            this.treeViewDevices.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeViewDevices_DragDrop);
            // 
            // panelParameters
            // 
            this.panelParameters.Controls.Add(this.labelDisplayLevel);
            this.panelParameters.Controls.Add(this.numericUpDownDisplayLevel);
            this.panelParameters.Controls.Add(this.labelGroupBy);
            this.panelParameters.Controls.Add(this.comboBoxGroupBy);
            this.panelParameters.Controls.Add(this.buttonSaveTab);
            this.panelParameters.Controls.Add(this.labelCommandValue);
            this.panelParameters.Controls.Add(this.textBoxCommandValue);
            this.panelParameters.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelParameters.Location = new System.Drawing.Point(240, 0);
            this.panelParameters.Name = "panelParameters";
            this.panelParameters.Size = new System.Drawing.Size(752, 32);
            this.panelParameters.TabIndex = 1;
            // 
            // labelDisplayLevel
            // 
            this.labelDisplayLevel.AutoSize = true;
            this.labelDisplayLevel.Location = new System.Drawing.Point(6, 9);
            this.labelDisplayLevel.Name = "labelDisplayLevel";
            this.labelDisplayLevel.Size = new System.Drawing.Size(70, 13);
            this.labelDisplayLevel.TabIndex = 0;
            this.labelDisplayLevel.Text = "Display Level";
            // 
            // numericUpDownDisplayLevel
            // 
            this.numericUpDownDisplayLevel.Location = new System.Drawing.Point(82, 6);
            this.numericUpDownDisplayLevel.Maximum = new decimal(new int[] { 3, 0, 0, 0 });
            this.numericUpDownDisplayLevel.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownDisplayLevel.Name = "numericUpDownDisplayLevel";
            this.numericUpDownDisplayLevel.Size = new System.Drawing.Size(40, 20);
            this.numericUpDownDisplayLevel.TabIndex = 1;
            this.numericUpDownDisplayLevel.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownDisplayLevel.ValueChanged += new System.EventHandler(this.numericUpDownDisplayLevel_ValueChanged);
            // 
            // labelGroupBy
            // 
            this.labelGroupBy.AutoSize = true;
            this.labelGroupBy.Location = new System.Drawing.Point(136, 9);
            this.labelGroupBy.Name = "labelGroupBy";
            this.labelGroupBy.Size = new System.Drawing.Size(51, 13);
            this.labelGroupBy.TabIndex = 2;
            this.labelGroupBy.Text = "Group By";
            // 
            // comboBoxGroupBy
            // 
            this.comboBoxGroupBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGroupBy.Items.AddRange(new object[] {
            "Class: All Members",
            "Parameter: All Instances"});
            this.comboBoxGroupBy.Location = new System.Drawing.Point(192, 5);
            this.comboBoxGroupBy.Name = "comboBoxGroupBy";
            this.comboBoxGroupBy.Size = new System.Drawing.Size(160, 21);
            this.comboBoxGroupBy.TabIndex = 3;
            this.comboBoxGroupBy.SelectedIndexChanged += new System.EventHandler(this.comboBoxGroupBy_SelectedIndexChanged);
            // 
            // buttonSaveTab
            // 
            this.buttonSaveTab.Location = new System.Drawing.Point(364, 3);
            this.buttonSaveTab.Name = "buttonSaveTab";
            this.buttonSaveTab.Size = new System.Drawing.Size(120, 25);
            this.buttonSaveTab.TabIndex = 4;
            this.buttonSaveTab.Text = "Save Tab To File...";
            this.buttonSaveTab.Click += new System.EventHandler(this.buttonSaveTab_Click);
            // 
            // labelCommandValue
            // 
            this.labelCommandValue.AutoSize = true;
            this.labelCommandValue.Location = new System.Drawing.Point(500, 9);
            this.labelCommandValue.Name = "labelCommandValue";
            this.labelCommandValue.Size = new System.Drawing.Size(84, 13);
            this.labelCommandValue.TabIndex = 5;
            this.labelCommandValue.Text = "Command Value";
            // 
            // textBoxCommandValue
            // 
            this.textBoxCommandValue.Location = new System.Drawing.Point(590, 6);
            this.textBoxCommandValue.Name = "textBoxCommandValue";
            this.textBoxCommandValue.Size = new System.Drawing.Size(150, 20);
            this.textBoxCommandValue.TabIndex = 6;
            // 
            // textBoxDeviceLog
            // 
            this.textBoxDeviceLog.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.textBoxDeviceLog.Location = new System.Drawing.Point(240, 534);
            this.textBoxDeviceLog.Multiline = true;
            this.textBoxDeviceLog.Name = "textBoxDeviceLog";
            this.textBoxDeviceLog.ReadOnly = true;
            this.textBoxDeviceLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxDeviceLog.Size = new System.Drawing.Size(752, 100);
            this.textBoxDeviceLog.TabIndex = 3;
            // 
            // tabControlParameters
            // 
            this.tabControlParameters.Controls.Add(this.tabPageFiles);
            this.tabControlParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlParameters.Location = new System.Drawing.Point(240, 32);
            this.tabControlParameters.Name = "tabControlParameters";
            this.tabControlParameters.SelectedIndex = 0;
            this.tabControlParameters.Size = new System.Drawing.Size(752, 502);
            this.tabControlParameters.TabIndex = 2;
            this.tabControlParameters.SelectedIndexChanged += new System.EventHandler(this.tabControlParameters_SelectedIndexChanged);
            // 
            // tabPageFiles
            // 
            this.tabPageFiles.Controls.Add(this.treeViewFiles);
            this.tabPageFiles.Location = new System.Drawing.Point(4, 22);
            this.tabPageFiles.Name = "tabPageFiles";
            this.tabPageFiles.Size = new System.Drawing.Size(744, 476);
            this.tabPageFiles.TabIndex = 0;
            this.tabPageFiles.Text = "Files";
            // 
            // treeViewFiles
            // 
            this.treeViewFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewFiles.Location = new System.Drawing.Point(0, 0);
            this.treeViewFiles.Name = "treeViewFiles";
            this.treeViewFiles.ShowNodeToolTips = true;
            this.treeViewFiles.Size = new System.Drawing.Size(744, 476);
            this.treeViewFiles.TabIndex = 0;
            this.treeViewFiles.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeViewFiles_ItemDrag);
            this.treeViewFiles.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewFiles_NodeMouseDoubleClick);
            // 
            // contextMenuDevices
            // 
            this.contextMenuDevices.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemUploadToTab,
            this.toolStripMenuItemWriteTabToDevice,
            this.toolStripMenuItemSaveToFile,
            this.toolStripMenuItemSaveNonVolatile,
            this.toolStripSeparator1,
            this.toolStripMenuItemReboot,
            this.toolStripMenuItemFullDefaults,
            this.toolStripMenuItemSetModelNumber,
            this.toolStripMenuItemReadModelNumber,
            this.toolStripMenuItemReadRmzMode,
            this.toolStripMenuItemSetRmzMode,
            this.toolStripMenuItemSafeMode,
            this.toolStripSeparator2,
            this.toolStripMenuItemGetAvailableDrives,
            this.toolStripMenuItemMountDrive,
            this.toolStripMenuItemReadDriveStatus,
            this.toolStripSeparator3,
            this.toolStripMenuItemValidateDataTypes,
            this.toolStripMenuItemValidateAccess});
            this.contextMenuDevices.Name = "contextMenuDevices";
            this.contextMenuDevices.Size = new System.Drawing.Size(220, 378);
            // 
            // toolStripMenuItemUploadToTab
            // 
            this.toolStripMenuItemUploadToTab.Name = "toolStripMenuItemUploadToTab";
            this.toolStripMenuItemUploadToTab.Size = new System.Drawing.Size(219, 22);
            this.toolStripMenuItemUploadToTab.Text = "Upload To Tab";
            this.toolStripMenuItemUploadToTab.Click += new System.EventHandler(this.toolStripMenuItemUploadToTab_Click);
            // 
            // toolStripMenuItemWriteTabToDevice
            // 
            this.toolStripMenuItemWriteTabToDevice.Name = "toolStripMenuItemWriteTabToDevice";
            this.toolStripMenuItemWriteTabToDevice.Size = new System.Drawing.Size(219, 22);
            this.toolStripMenuItemWriteTabToDevice.Text = "Write Selected Tab To Device";
            this.toolStripMenuItemWriteTabToDevice.Click += new System.EventHandler(this.toolStripMenuItemWriteTabToDevice_Click);
            // 
            // toolStripMenuItemSaveToFile
            // 
            this.toolStripMenuItemSaveToFile.Name = "toolStripMenuItemSaveToFile";
            this.toolStripMenuItemSaveToFile.Size = new System.Drawing.Size(219, 22);
            this.toolStripMenuItemSaveToFile.Text = "Save To File...";
            this.toolStripMenuItemSaveToFile.Click += new System.EventHandler(this.toolStripMenuItemSaveToFile_Click);
            // 
            // toolStripMenuItemSaveNonVolatile
            // 
            this.toolStripMenuItemSaveNonVolatile.Name = "toolStripMenuItemSaveNonVolatile";
            this.toolStripMenuItemSaveNonVolatile.Size = new System.Drawing.Size(219, 22);
            this.toolStripMenuItemSaveNonVolatile.Text = "Save To Non-Volatile";
            this.toolStripMenuItemSaveNonVolatile.Click += new System.EventHandler(this.toolStripMenuItemSaveNonVolatile_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(216, 6);
            // 
            // toolStripMenuItemReboot
            // 
            this.toolStripMenuItemReboot.Name = "toolStripMenuItemReboot";
            this.toolStripMenuItemReboot.Size = new System.Drawing.Size(219, 22);
            this.toolStripMenuItemReboot.Text = "Reboot";
            this.toolStripMenuItemReboot.Click += new System.EventHandler(this.toolStripMenuItemReboot_Click);
            // 
            // toolStripMenuItemFullDefaults
            // 
            this.toolStripMenuItemFullDefaults.Name = "toolStripMenuItemFullDefaults";
            this.toolStripMenuItemFullDefaults.Size = new System.Drawing.Size(219, 22);
            this.toolStripMenuItemFullDefaults.Text = "Full Defaults";
            this.toolStripMenuItemFullDefaults.Click += new System.EventHandler(this.toolStripMenuItemFullDefaults_Click);
            // 
            // toolStripMenuItemSetModelNumber
            // 
            this.toolStripMenuItemSetModelNumber.Name = "toolStripMenuItemSetModelNumber";
            this.toolStripMenuItemSetModelNumber.Size = new System.Drawing.Size(219, 22);
            this.toolStripMenuItemSetModelNumber.Text = "Set Model Number";
            this.toolStripMenuItemSetModelNumber.Click += new System.EventHandler(this.toolStripMenuItemSetModelNumber_Click);
            // 
            // toolStripMenuItemReadModelNumber
            // 
            this.toolStripMenuItemReadModelNumber.Name = "toolStripMenuItemReadModelNumber";
            this.toolStripMenuItemReadModelNumber.Size = new System.Drawing.Size(219, 22);
            this.toolStripMenuItemReadModelNumber.Text = "Read Model Number";
            this.toolStripMenuItemReadModelNumber.Click += new System.EventHandler(this.toolStripMenuItemReadModelNumber_Click);
            // 
            // toolStripMenuItemReadRmzMode
            // 
            this.toolStripMenuItemReadRmzMode.Name = "toolStripMenuItemReadRmzMode";
            this.toolStripMenuItemReadRmzMode.Size = new System.Drawing.Size(219, 22);
            this.toolStripMenuItemReadRmzMode.Text = "Read RMZ Mode";
            this.toolStripMenuItemReadRmzMode.Click += new System.EventHandler(this.toolStripMenuItemReadRmzMode_Click);
            // 
            // toolStripMenuItemSetRmzMode
            // 
            this.toolStripMenuItemSetRmzMode.Name = "toolStripMenuItemSetRmzMode";
            this.toolStripMenuItemSetRmzMode.Size = new System.Drawing.Size(219, 22);
            this.toolStripMenuItemSetRmzMode.Text = "Set RMZ Mode";
            this.toolStripMenuItemSetRmzMode.Click += new System.EventHandler(this.toolStripMenuItemSetRmzMode_Click);
            // 
            // toolStripMenuItemSafeMode
            // 
            this.toolStripMenuItemSafeMode.Name = "toolStripMenuItemSafeMode";
            this.toolStripMenuItemSafeMode.Size = new System.Drawing.Size(219, 22);
            this.toolStripMenuItemSafeMode.Text = "All Loops To Safe Mode";
            this.toolStripMenuItemSafeMode.Click += new System.EventHandler(this.toolStripMenuItemSafeMode_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(216, 6);
            // 
            // toolStripMenuItemGetAvailableDrives
            // 
            this.toolStripMenuItemGetAvailableDrives.Name = "toolStripMenuItemGetAvailableDrives";
            this.toolStripMenuItemGetAvailableDrives.Size = new System.Drawing.Size(219, 22);
            this.toolStripMenuItemGetAvailableDrives.Text = "Get Available Drives";
            this.toolStripMenuItemGetAvailableDrives.Click += new System.EventHandler(this.toolStripMenuItemGetAvailableDrives_Click);
            // 
            // toolStripMenuItemMountDrive
            // 
            this.toolStripMenuItemMountDrive.Name = "toolStripMenuItemMountDrive";
            this.toolStripMenuItemMountDrive.Size = new System.Drawing.Size(219, 22);
            this.toolStripMenuItemMountDrive.Text = "Mount Drive";
            this.toolStripMenuItemMountDrive.Click += new System.EventHandler(this.toolStripMenuItemMountDrive_Click);
            // 
            // toolStripMenuItemReadDriveStatus
            // 
            this.toolStripMenuItemReadDriveStatus.Name = "toolStripMenuItemReadDriveStatus";
            this.toolStripMenuItemReadDriveStatus.Size = new System.Drawing.Size(219, 22);
            this.toolStripMenuItemReadDriveStatus.Text = "Read Drive Status";
            this.toolStripMenuItemReadDriveStatus.Click += new System.EventHandler(this.toolStripMenuItemReadDriveStatus_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(216, 6);
            // 
            // toolStripMenuItemValidateDataTypes
            // 
            this.toolStripMenuItemValidateDataTypes.Name = "toolStripMenuItemValidateDataTypes";
            this.toolStripMenuItemValidateDataTypes.Size = new System.Drawing.Size(219, 22);
            this.toolStripMenuItemValidateDataTypes.Text = "Validate Data Types";
            this.toolStripMenuItemValidateDataTypes.Click += new System.EventHandler(this.toolStripMenuItemValidateDataTypes_Click);
            // 
            // toolStripMenuItemValidateAccess
            // 
            this.toolStripMenuItemValidateAccess.Name = "toolStripMenuItemValidateAccess";
            this.toolStripMenuItemValidateAccess.Size = new System.Drawing.Size(219, 22);
            this.toolStripMenuItemValidateAccess.Text = "Validate Access";
            this.toolStripMenuItemValidateAccess.Click += new System.EventHandler(this.toolStripMenuItemValidateAccess_Click);
            // Probe calibration, probe production and loop tuning tabs.
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Series series3 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series4 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series5 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series6 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea3 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Series series7 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea4 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Series series8 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series9 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.tabPageProbeCal = new System.Windows.Forms.TabPage();
            this.tabPageProbeProduction = new System.Windows.Forms.TabPage();
            this.tabPageLoopTuning = new System.Windows.Forms.TabPage();
            this.labelOpticChannel = new System.Windows.Forms.Label();
            this.comboBoxOpticChannel = new System.Windows.Forms.ComboBox();
            this.buttonProbeCalStart = new System.Windows.Forms.Button();
            this.buttonProbeCalStop = new System.Windows.Forms.Button();
            this.buttonRestartAverage = new System.Windows.Forms.Button();
            this.buttonWriteCalTables = new System.Windows.Forms.Button();
            this.buttonSaveCalTables = new System.Windows.Forms.Button();
            this.labelDecayAverage = new System.Windows.Forms.Label();
            this.textBoxDecayAverage = new System.Windows.Forms.TextBox();
            this.labelDecayTime = new System.Windows.Forms.Label();
            this.textBoxDecayTime = new System.Windows.Forms.TextBox();
            this.chartDecayTime = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartProbeReading = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.dataGridViewProbeOffsets = new System.Windows.Forms.DataGridView();
            this.columnOffsetName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnOffsetValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.labelCalTable1 = new System.Windows.Forms.Label();
            this.dataGridViewCalTable1 = new System.Windows.Forms.DataGridView();
            this.columnCalPoint1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCalTemperature1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCalDecayTime1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.labelCalTable2 = new System.Windows.Forms.Label();
            this.dataGridViewCalTable2 = new System.Windows.Forms.DataGridView();
            this.columnCalPoint2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCalTemperature2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCalDecayTime2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.labelCalTable3 = new System.Windows.Forms.Label();
            this.dataGridViewCalTable3 = new System.Windows.Forms.DataGridView();
            this.columnCalPoint3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCalTemperature3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCalDecayTime3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.labelCalTable4 = new System.Windows.Forms.Label();
            this.dataGridViewCalTable4 = new System.Windows.Forms.DataGridView();
            this.columnCalPoint4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCalTemperature4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCalDecayTime4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.labelProductionChannel = new System.Windows.Forms.Label();
            this.comboBoxProductionChannel = new System.Windows.Forms.ComboBox();
            this.buttonProductionStart = new System.Windows.Forms.Button();
            this.buttonProductionStop = new System.Windows.Forms.Button();
            this.buttonCaptureTemp = new System.Windows.Forms.Button();
            this.buttonCaptureCurrent = new System.Windows.Forms.Button();
            this.labelRevision = new System.Windows.Forms.Label();
            this.textBoxRevision = new System.Windows.Forms.TextBox();
            this.labelDateCode = new System.Windows.Forms.Label();
            this.textBoxDateCode = new System.Windows.Forms.TextBox();
            this.labelProbeSerial = new System.Windows.Forms.Label();
            this.textBoxProbeSerial = new System.Windows.Forms.TextBox();
            this.buttonCaptureAndLog = new System.Windows.Forms.Button();
            this.chartProduction = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.dataGridViewProductionLog = new System.Windows.Forms.DataGridView();
            this.columnLogRevision = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnLogDateCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnLogTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnLogSerial = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnLogTemperature = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnLogCurrent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewPid = new System.Windows.Forms.DataGridView();
            this.columnPidName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPidValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewInputValues = new System.Windows.Forms.DataGridView();
            this.columnInputName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnInputValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.chartInput = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabPageProbeCal.SuspendLayout();
            this.tabPageProbeProduction.SuspendLayout();
            this.tabPageLoopTuning.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartDecayTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartProbeReading)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProbeOffsets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCalTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCalTable2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCalTable3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCalTable4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartProduction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProductionLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInputValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartInput)).BeginInit();
            // 
            // tabControl1: the probe calibration, probe production and loop tuning tabs
            // 
            this.tabControl1.Controls.Add(this.tabPageProbeCal);
            this.tabControl1.Controls.Add(this.tabPageProbeProduction);
            this.tabControl1.Controls.Add(this.tabPageLoopTuning);
            // 
            // labelOpticChannel
            // 
            this.labelOpticChannel.AutoSize = true;
            this.labelOpticChannel.Location = new System.Drawing.Point(8, 12);
            this.labelOpticChannel.Name = "labelOpticChannel";
            this.labelOpticChannel.TabIndex = 0;
            this.labelOpticChannel.Text = "Channel";
            // 
            // comboBoxOpticChannel
            // 
            this.comboBoxOpticChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOpticChannel.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4"});
            this.comboBoxOpticChannel.Location = new System.Drawing.Point(60, 8);
            this.comboBoxOpticChannel.Name = "comboBoxOpticChannel";
            this.comboBoxOpticChannel.Size = new System.Drawing.Size(50, 21);
            this.comboBoxOpticChannel.TabIndex = 1;
            // 
            // buttonProbeCalStart
            // 
            this.buttonProbeCalStart.Location = new System.Drawing.Point(120, 6);
            this.buttonProbeCalStart.Name = "buttonProbeCalStart";
            this.buttonProbeCalStart.Size = new System.Drawing.Size(80, 25);
            this.buttonProbeCalStart.TabIndex = 2;
            this.buttonProbeCalStart.Text = "Start";
            this.buttonProbeCalStart.Click += new System.EventHandler(this.buttonProbeCalStart_Click);
            // 
            // buttonProbeCalStop
            // 
            this.buttonProbeCalStop.Location = new System.Drawing.Point(206, 6);
            this.buttonProbeCalStop.Name = "buttonProbeCalStop";
            this.buttonProbeCalStop.Size = new System.Drawing.Size(80, 25);
            this.buttonProbeCalStop.TabIndex = 3;
            this.buttonProbeCalStop.Text = "Stop";
            this.buttonProbeCalStop.Click += new System.EventHandler(this.buttonProbeCalStop_Click);
            // 
            // buttonRestartAverage
            // 
            this.buttonRestartAverage.Location = new System.Drawing.Point(292, 6);
            this.buttonRestartAverage.Name = "buttonRestartAverage";
            this.buttonRestartAverage.Size = new System.Drawing.Size(110, 25);
            this.buttonRestartAverage.TabIndex = 4;
            this.buttonRestartAverage.Text = "Restart Average";
            this.buttonRestartAverage.Click += new System.EventHandler(this.buttonRestartAverage_Click);
            // 
            // buttonWriteCalTables
            // 
            this.buttonWriteCalTables.Location = new System.Drawing.Point(408, 6);
            this.buttonWriteCalTables.Name = "buttonWriteCalTables";
            this.buttonWriteCalTables.Size = new System.Drawing.Size(140, 25);
            this.buttonWriteCalTables.TabIndex = 5;
            this.buttonWriteCalTables.Text = "Write Tables To Device";
            this.buttonWriteCalTables.Click += new System.EventHandler(this.buttonWriteCalTables_Click);
            // 
            // buttonSaveCalTables
            // 
            this.buttonSaveCalTables.Location = new System.Drawing.Point(554, 6);
            this.buttonSaveCalTables.Name = "buttonSaveCalTables";
            this.buttonSaveCalTables.Size = new System.Drawing.Size(90, 25);
            this.buttonSaveCalTables.TabIndex = 6;
            this.buttonSaveCalTables.Text = "Save Tables";
            this.buttonSaveCalTables.Click += new System.EventHandler(this.buttonSaveCalTables_Click);
            // 
            // labelDecayAverage
            // 
            this.labelDecayAverage.AutoSize = true;
            this.labelDecayAverage.Location = new System.Drawing.Point(660, 12);
            this.labelDecayAverage.Name = "labelDecayAverage";
            this.labelDecayAverage.TabIndex = 7;
            this.labelDecayAverage.Text = "Average";
            // 
            // textBoxDecayAverage
            // 
            this.textBoxDecayAverage.ReadOnly = true;
            this.textBoxDecayAverage.Location = new System.Drawing.Point(712, 8);
            this.textBoxDecayAverage.Name = "textBoxDecayAverage";
            this.textBoxDecayAverage.Size = new System.Drawing.Size(100, 20);
            this.textBoxDecayAverage.TabIndex = 8;
            // 
            // labelDecayTime
            // 
            this.labelDecayTime.AutoSize = true;
            this.labelDecayTime.Location = new System.Drawing.Point(824, 12);
            this.labelDecayTime.Name = "labelDecayTime";
            this.labelDecayTime.TabIndex = 9;
            this.labelDecayTime.Text = "Decay Time";
            // 
            // textBoxDecayTime
            // 
            this.textBoxDecayTime.ReadOnly = true;
            this.textBoxDecayTime.Location = new System.Drawing.Point(890, 8);
            this.textBoxDecayTime.Name = "textBoxDecayTime";
            this.textBoxDecayTime.Size = new System.Drawing.Size(94, 20);
            this.textBoxDecayTime.TabIndex = 10;
            // 
            // chartDecayTime
            // 
            chartArea1.Name = "ChartArea1";
            this.chartDecayTime.ChartAreas.Add(chartArea1);
            this.chartDecayTime.Location = new System.Drawing.Point(8, 40);
            this.chartDecayTime.Name = "chartDecayTime";
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series1.Name = "Decay Time";
            this.chartDecayTime.Series.Add(series1);
            series2.ChartArea = "ChartArea1";
            series2.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series2.Name = "Average";
            this.chartDecayTime.Series.Add(series2);
            this.chartDecayTime.Size = new System.Drawing.Size(484, 280);
            this.chartDecayTime.TabIndex = 11;
            // 
            // chartProbeReading
            // 
            chartArea2.Name = "ChartArea1";
            this.chartProbeReading.ChartAreas.Add(chartArea2);
            this.chartProbeReading.Location = new System.Drawing.Point(500, 40);
            this.chartProbeReading.Name = "chartProbeReading";
            series3.ChartArea = "ChartArea1";
            series3.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series3.Name = "Temperature";
            this.chartProbeReading.Series.Add(series3);
            series4.ChartArea = "ChartArea1";
            series4.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series4.Name = "Series2";
            this.chartProbeReading.Series.Add(series4);
            series5.ChartArea = "ChartArea1";
            series5.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series5.Name = "Series3";
            this.chartProbeReading.Series.Add(series5);
            series6.ChartArea = "ChartArea1";
            series6.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series6.Name = "Series4";
            this.chartProbeReading.Series.Add(series6);
            this.chartProbeReading.Size = new System.Drawing.Size(484, 280);
            this.chartProbeReading.TabIndex = 12;
            // 
            // dataGridViewProbeOffsets
            // 
            this.dataGridViewProbeOffsets.AllowUserToAddRows = false;
            this.dataGridViewProbeOffsets.AllowUserToDeleteRows = false;
            this.dataGridViewProbeOffsets.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnOffsetName,
            this.columnOffsetValue});
            this.dataGridViewProbeOffsets.Location = new System.Drawing.Point(8, 328);
            this.dataGridViewProbeOffsets.Name = "dataGridViewProbeOffsets";
            this.dataGridViewProbeOffsets.ReadOnly = true;
            this.dataGridViewProbeOffsets.RowHeadersVisible = false;
            this.dataGridViewProbeOffsets.Size = new System.Drawing.Size(200, 298);
            this.dataGridViewProbeOffsets.TabIndex = 13;
            // 
            // columnOffsetName
            // 
            this.columnOffsetName.HeaderText = "Offset";
            this.columnOffsetName.Name = "columnOffsetName";
            this.columnOffsetName.Width = 125;
            // 
            // columnOffsetValue
            // 
            this.columnOffsetValue.HeaderText = "Value";
            this.columnOffsetValue.Name = "columnOffsetValue";
            this.columnOffsetValue.Width = 70;
            // 
            // labelCalTable1
            // 
            this.labelCalTable1.AutoSize = true;
            this.labelCalTable1.Location = new System.Drawing.Point(216, 328);
            this.labelCalTable1.Name = "labelCalTable1";
            this.labelCalTable1.TabIndex = 14;
            this.labelCalTable1.Text = "Probe 1 Table";
            // 
            // dataGridViewCalTable1
            // 
            this.dataGridViewCalTable1.AllowUserToAddRows = false;
            this.dataGridViewCalTable1.AllowUserToDeleteRows = false;
            this.dataGridViewCalTable1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnCalPoint1,
            this.columnCalTemperature1,
            this.columnCalDecayTime1});
            this.dataGridViewCalTable1.Location = new System.Drawing.Point(216, 344);
            this.dataGridViewCalTable1.Name = "dataGridViewCalTable1";
            this.dataGridViewCalTable1.RowHeadersVisible = false;
            this.dataGridViewCalTable1.Size = new System.Drawing.Size(186, 282);
            this.dataGridViewCalTable1.TabIndex = 15;
            // 
            // columnCalPoint1
            // 
            this.columnCalPoint1.HeaderText = "Point";
            this.columnCalPoint1.Name = "columnCalPoint1";
            this.columnCalPoint1.ReadOnly = true;
            this.columnCalPoint1.Width = 40;
            // 
            // columnCalTemperature1
            // 
            this.columnCalTemperature1.HeaderText = "Temperature";
            this.columnCalTemperature1.Name = "columnCalTemperature1";
            this.columnCalTemperature1.Width = 70;
            // 
            // columnCalDecayTime1
            // 
            this.columnCalDecayTime1.HeaderText = "Decay Time";
            this.columnCalDecayTime1.Name = "columnCalDecayTime1";
            this.columnCalDecayTime1.Width = 70;
            // 
            // labelCalTable2
            // 
            this.labelCalTable2.AutoSize = true;
            this.labelCalTable2.Location = new System.Drawing.Point(408, 328);
            this.labelCalTable2.Name = "labelCalTable2";
            this.labelCalTable2.TabIndex = 16;
            this.labelCalTable2.Text = "Probe 2 Table";
            // 
            // dataGridViewCalTable2
            // 
            this.dataGridViewCalTable2.AllowUserToAddRows = false;
            this.dataGridViewCalTable2.AllowUserToDeleteRows = false;
            this.dataGridViewCalTable2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnCalPoint2,
            this.columnCalTemperature2,
            this.columnCalDecayTime2});
            this.dataGridViewCalTable2.Location = new System.Drawing.Point(408, 344);
            this.dataGridViewCalTable2.Name = "dataGridViewCalTable2";
            this.dataGridViewCalTable2.RowHeadersVisible = false;
            this.dataGridViewCalTable2.Size = new System.Drawing.Size(186, 282);
            this.dataGridViewCalTable2.TabIndex = 17;
            // 
            // columnCalPoint2
            // 
            this.columnCalPoint2.HeaderText = "Point";
            this.columnCalPoint2.Name = "columnCalPoint2";
            this.columnCalPoint2.ReadOnly = true;
            this.columnCalPoint2.Width = 40;
            // 
            // columnCalTemperature2
            // 
            this.columnCalTemperature2.HeaderText = "Temperature";
            this.columnCalTemperature2.Name = "columnCalTemperature2";
            this.columnCalTemperature2.Width = 70;
            // 
            // columnCalDecayTime2
            // 
            this.columnCalDecayTime2.HeaderText = "Decay Time";
            this.columnCalDecayTime2.Name = "columnCalDecayTime2";
            this.columnCalDecayTime2.Width = 70;
            // 
            // labelCalTable3
            // 
            this.labelCalTable3.AutoSize = true;
            this.labelCalTable3.Location = new System.Drawing.Point(600, 328);
            this.labelCalTable3.Name = "labelCalTable3";
            this.labelCalTable3.TabIndex = 18;
            this.labelCalTable3.Text = "Probe 3 Table";
            // 
            // dataGridViewCalTable3
            // 
            this.dataGridViewCalTable3.AllowUserToAddRows = false;
            this.dataGridViewCalTable3.AllowUserToDeleteRows = false;
            this.dataGridViewCalTable3.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnCalPoint3,
            this.columnCalTemperature3,
            this.columnCalDecayTime3});
            this.dataGridViewCalTable3.Location = new System.Drawing.Point(600, 344);
            this.dataGridViewCalTable3.Name = "dataGridViewCalTable3";
            this.dataGridViewCalTable3.RowHeadersVisible = false;
            this.dataGridViewCalTable3.Size = new System.Drawing.Size(186, 282);
            this.dataGridViewCalTable3.TabIndex = 19;
            // 
            // columnCalPoint3
            // 
            this.columnCalPoint3.HeaderText = "Point";
            this.columnCalPoint3.Name = "columnCalPoint3";
            this.columnCalPoint3.ReadOnly = true;
            this.columnCalPoint3.Width = 40;
            // 
            // columnCalTemperature3
            // 
            this.columnCalTemperature3.HeaderText = "Temperature";
            this.columnCalTemperature3.Name = "columnCalTemperature3";
            this.columnCalTemperature3.Width = 70;
            // 
            // columnCalDecayTime3
            // 
            this.columnCalDecayTime3.HeaderText = "Decay Time";
            this.columnCalDecayTime3.Name = "columnCalDecayTime3";
            this.columnCalDecayTime3.Width = 70;
            // 
            // labelCalTable4
            // 
            this.labelCalTable4.AutoSize = true;
            this.labelCalTable4.Location = new System.Drawing.Point(792, 328);
            this.labelCalTable4.Name = "labelCalTable4";
            this.labelCalTable4.TabIndex = 20;
            this.labelCalTable4.Text = "Probe 4 Table";
            // 
            // dataGridViewCalTable4
            // 
            this.dataGridViewCalTable4.AllowUserToAddRows = false;
            this.dataGridViewCalTable4.AllowUserToDeleteRows = false;
            this.dataGridViewCalTable4.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnCalPoint4,
            this.columnCalTemperature4,
            this.columnCalDecayTime4});
            this.dataGridViewCalTable4.Location = new System.Drawing.Point(792, 344);
            this.dataGridViewCalTable4.Name = "dataGridViewCalTable4";
            this.dataGridViewCalTable4.RowHeadersVisible = false;
            this.dataGridViewCalTable4.Size = new System.Drawing.Size(186, 282);
            this.dataGridViewCalTable4.TabIndex = 21;
            // 
            // columnCalPoint4
            // 
            this.columnCalPoint4.HeaderText = "Point";
            this.columnCalPoint4.Name = "columnCalPoint4";
            this.columnCalPoint4.ReadOnly = true;
            this.columnCalPoint4.Width = 40;
            // 
            // columnCalTemperature4
            // 
            this.columnCalTemperature4.HeaderText = "Temperature";
            this.columnCalTemperature4.Name = "columnCalTemperature4";
            this.columnCalTemperature4.Width = 70;
            // 
            // columnCalDecayTime4
            // 
            this.columnCalDecayTime4.HeaderText = "Decay Time";
            this.columnCalDecayTime4.Name = "columnCalDecayTime4";
            this.columnCalDecayTime4.Width = 70;
            // 
            // labelProductionChannel
            // 
            this.labelProductionChannel.AutoSize = true;
            this.labelProductionChannel.Location = new System.Drawing.Point(8, 12);
            this.labelProductionChannel.Name = "labelProductionChannel";
            this.labelProductionChannel.TabIndex = 0;
            this.labelProductionChannel.Text = "Channel";
            // 
            // comboBoxProductionChannel
            // 
            this.comboBoxProductionChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxProductionChannel.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4"});
            this.comboBoxProductionChannel.Location = new System.Drawing.Point(60, 8);
            this.comboBoxProductionChannel.Name = "comboBoxProductionChannel";
            this.comboBoxProductionChannel.Size = new System.Drawing.Size(50, 21);
            this.comboBoxProductionChannel.TabIndex = 1;
            // 
            // buttonProductionStart
            // 
            this.buttonProductionStart.Location = new System.Drawing.Point(120, 6);
            this.buttonProductionStart.Name = "buttonProductionStart";
            this.buttonProductionStart.Size = new System.Drawing.Size(80, 25);
            this.buttonProductionStart.TabIndex = 2;
            this.buttonProductionStart.Text = "Start";
            this.buttonProductionStart.Click += new System.EventHandler(this.buttonProductionStart_Click);
            // 
            // buttonProductionStop
            // 
            this.buttonProductionStop.Location = new System.Drawing.Point(206, 6);
            this.buttonProductionStop.Name = "buttonProductionStop";
            this.buttonProductionStop.Size = new System.Drawing.Size(80, 25);
            this.buttonProductionStop.TabIndex = 3;
            this.buttonProductionStop.Text = "Stop";
            this.buttonProductionStop.Click += new System.EventHandler(this.buttonProductionStop_Click);
            // 
            // buttonCaptureTemp
            // 
            this.buttonCaptureTemp.Location = new System.Drawing.Point(292, 6);
            this.buttonCaptureTemp.Name = "buttonCaptureTemp";
            this.buttonCaptureTemp.Size = new System.Drawing.Size(130, 25);
            this.buttonCaptureTemp.TabIndex = 4;
            this.buttonCaptureTemp.Text = "Capture Temperature";
            this.buttonCaptureTemp.Click += new System.EventHandler(this.buttonCaptureTemp_Click);
            // 
            // buttonCaptureCurrent
            // 
            this.buttonCaptureCurrent.Location = new System.Drawing.Point(428, 6);
            this.buttonCaptureCurrent.Name = "buttonCaptureCurrent";
            this.buttonCaptureCurrent.Size = new System.Drawing.Size(110, 25);
            this.buttonCaptureCurrent.TabIndex = 5;
            this.buttonCaptureCurrent.Text = "Capture Current";
            this.buttonCaptureCurrent.Click += new System.EventHandler(this.buttonCaptureCurrent_Click);
            // 
            // labelRevision
            // 
            this.labelRevision.AutoSize = true;
            this.labelRevision.Location = new System.Drawing.Point(8, 45);
            this.labelRevision.Name = "labelRevision";
            this.labelRevision.TabIndex = 6;
            this.labelRevision.Text = "Revision";
            // 
            // textBoxRevision
            // 
            this.textBoxRevision.Location = new System.Drawing.Point(70, 42);
            this.textBoxRevision.Name = "textBoxRevision";
            this.textBoxRevision.Size = new System.Drawing.Size(80, 20);
            this.textBoxRevision.TabIndex = 7;
            // 
            // labelDateCode
            // 
            this.labelDateCode.AutoSize = true;
            this.labelDateCode.Location = new System.Drawing.Point(164, 45);
            this.labelDateCode.Name = "labelDateCode";
            this.labelDateCode.TabIndex = 8;
            this.labelDateCode.Text = "Date Code";
            // 
            // textBoxDateCode
            // 
            this.textBoxDateCode.Location = new System.Drawing.Point(230, 42);
            this.textBoxDateCode.Name = "textBoxDateCode";
            this.textBoxDateCode.Size = new System.Drawing.Size(80, 20);
            this.textBoxDateCode.TabIndex = 9;
            // 
            // labelProbeSerial
            // 
            this.labelProbeSerial.AutoSize = true;
            this.labelProbeSerial.Location = new System.Drawing.Point(324, 45);
            this.labelProbeSerial.Name = "labelProbeSerial";
            this.labelProbeSerial.TabIndex = 10;
            this.labelProbeSerial.Text = "Serial Number";
            // 
            // textBoxProbeSerial
            // 
            this.textBoxProbeSerial.Location = new System.Drawing.Point(410, 42);
            this.textBoxProbeSerial.Name = "textBoxProbeSerial";
            this.textBoxProbeSerial.Size = new System.Drawing.Size(120, 20);
            this.textBoxProbeSerial.TabIndex = 11;
            // 
            // buttonCaptureAndLog
            // 
            this.buttonCaptureAndLog.Location = new System.Drawing.Point(544, 40);
            this.buttonCaptureAndLog.Name = "buttonCaptureAndLog";
            this.buttonCaptureAndLog.Size = new System.Drawing.Size(120, 25);
            this.buttonCaptureAndLog.TabIndex = 12;
            this.buttonCaptureAndLog.Text = "Capture And Log";
            this.buttonCaptureAndLog.Click += new System.EventHandler(this.buttonCaptureAndLog_Click);
            // 
            // chartProduction
            // 
            chartArea3.Name = "ChartArea1";
            this.chartProduction.ChartAreas.Add(chartArea3);
            this.chartProduction.Location = new System.Drawing.Point(8, 74);
            this.chartProduction.Name = "chartProduction";
            series7.ChartArea = "ChartArea1";
            series7.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series7.Name = "Temperature";
            this.chartProduction.Series.Add(series7);
            this.chartProduction.Size = new System.Drawing.Size(976, 260);
            this.chartProduction.TabIndex = 13;
            // 
            // dataGridViewProductionLog
            // 
            this.dataGridViewProductionLog.AllowUserToAddRows = false;
            this.dataGridViewProductionLog.AllowUserToDeleteRows = false;
            this.dataGridViewProductionLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewProductionLog.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnLogRevision,
            this.columnLogDateCode,
            this.columnLogTime,
            this.columnLogSerial,
            this.columnLogTemperature,
            this.columnLogCurrent});
            this.dataGridViewProductionLog.Location = new System.Drawing.Point(8, 342);
            this.dataGridViewProductionLog.Name = "dataGridViewProductionLog";
            this.dataGridViewProductionLog.ReadOnly = true;
            this.dataGridViewProductionLog.RowHeadersVisible = false;
            this.dataGridViewProductionLog.Size = new System.Drawing.Size(976, 284);
            this.dataGridViewProductionLog.TabIndex = 14;
            // 
            // columnLogRevision
            // 
            this.columnLogRevision.HeaderText = "Revision";
            this.columnLogRevision.Name = "columnLogRevision";
            this.columnLogRevision.Width = 100;
            // 
            // columnLogDateCode
            // 
            this.columnLogDateCode.HeaderText = "Date Code";
            this.columnLogDateCode.Name = "columnLogDateCode";
            this.columnLogDateCode.Width = 100;
            // 
            // columnLogTime
            // 
            this.columnLogTime.HeaderText = "Time";
            this.columnLogTime.Name = "columnLogTime";
            this.columnLogTime.Width = 160;
            // 
            // columnLogSerial
            // 
            this.columnLogSerial.HeaderText = "Serial Number";
            this.columnLogSerial.Name = "columnLogSerial";
            this.columnLogSerial.Width = 140;
            // 
            // columnLogTemperature
            // 
            this.columnLogTemperature.HeaderText = "Temperature";
            this.columnLogTemperature.Name = "columnLogTemperature";
            this.columnLogTemperature.Width = 100;
            // 
            // columnLogCurrent
            // 
            this.columnLogCurrent.HeaderText = "LED Current";
            this.columnLogCurrent.Name = "columnLogCurrent";
            this.columnLogCurrent.Width = 100;
            // 
            // dataGridViewPid
            // 
            this.dataGridViewPid.AllowUserToAddRows = false;
            this.dataGridViewPid.AllowUserToDeleteRows = false;
            this.dataGridViewPid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnPidName,
            this.columnPidValue});
            this.dataGridViewPid.Location = new System.Drawing.Point(8, 8);
            this.dataGridViewPid.Name = "dataGridViewPid";
            this.dataGridViewPid.RowHeadersVisible = false;
            this.dataGridViewPid.Size = new System.Drawing.Size(320, 120);
            this.dataGridViewPid.TabIndex = 0;
            // 
            // columnPidName
            // 
            this.columnPidName.HeaderText = "PID";
            this.columnPidName.Name = "columnPidName";
            this.columnPidName.ReadOnly = true;
            this.columnPidName.Width = 150;
            // 
            // columnPidValue
            // 
            this.columnPidValue.HeaderText = "Value";
            this.columnPidValue.Name = "columnPidValue";
            this.columnPidValue.Width = 150;
            // 
            // dataGridViewInputValues
            // 
            this.dataGridViewInputValues.AllowUserToAddRows = false;
            this.dataGridViewInputValues.AllowUserToDeleteRows = false;
            this.dataGridViewInputValues.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnInputName,
            this.columnInputValue});
            this.dataGridViewInputValues.Location = new System.Drawing.Point(8, 136);
            this.dataGridViewInputValues.Name = "dataGridViewInputValues";
            this.dataGridViewInputValues.RowHeadersVisible = false;
            this.dataGridViewInputValues.Size = new System.Drawing.Size(320, 170);
            this.dataGridViewInputValues.TabIndex = 1;
            // 
            // columnInputName
            // 
            this.columnInputName.HeaderText = "Input";
            this.columnInputName.Name = "columnInputName";
            this.columnInputName.ReadOnly = true;
            this.columnInputName.Width = 150;
            // 
            // columnInputValue
            // 
            this.columnInputValue.HeaderText = "Value";
            this.columnInputValue.Name = "columnInputValue";
            this.columnInputValue.Width = 150;
            // 
            // chartInput
            // 
            chartArea4.Name = "ChartArea1";
            this.chartInput.ChartAreas.Add(chartArea4);
            this.chartInput.Location = new System.Drawing.Point(336, 8);
            this.chartInput.Name = "chartInput";
            series8.ChartArea = "ChartArea1";
            series8.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series8.Name = "Input";
            this.chartInput.Series.Add(series8);
            series9.ChartArea = "ChartArea1";
            series9.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series9.Name = "Set Point";
            this.chartInput.Series.Add(series9);
            this.chartInput.Size = new System.Drawing.Size(648, 618);
            this.chartInput.TabIndex = 2;
            // 
            // tabPageProbeCal
            // 
            this.tabPageProbeCal.Controls.Add(this.labelOpticChannel);
            this.tabPageProbeCal.Controls.Add(this.comboBoxOpticChannel);
            this.tabPageProbeCal.Controls.Add(this.buttonProbeCalStart);
            this.tabPageProbeCal.Controls.Add(this.buttonProbeCalStop);
            this.tabPageProbeCal.Controls.Add(this.buttonRestartAverage);
            this.tabPageProbeCal.Controls.Add(this.buttonWriteCalTables);
            this.tabPageProbeCal.Controls.Add(this.buttonSaveCalTables);
            this.tabPageProbeCal.Controls.Add(this.labelDecayAverage);
            this.tabPageProbeCal.Controls.Add(this.textBoxDecayAverage);
            this.tabPageProbeCal.Controls.Add(this.labelDecayTime);
            this.tabPageProbeCal.Controls.Add(this.textBoxDecayTime);
            this.tabPageProbeCal.Controls.Add(this.chartDecayTime);
            this.tabPageProbeCal.Controls.Add(this.chartProbeReading);
            this.tabPageProbeCal.Controls.Add(this.dataGridViewProbeOffsets);
            this.tabPageProbeCal.Controls.Add(this.labelCalTable1);
            this.tabPageProbeCal.Controls.Add(this.dataGridViewCalTable1);
            this.tabPageProbeCal.Controls.Add(this.labelCalTable2);
            this.tabPageProbeCal.Controls.Add(this.dataGridViewCalTable2);
            this.tabPageProbeCal.Controls.Add(this.labelCalTable3);
            this.tabPageProbeCal.Controls.Add(this.dataGridViewCalTable3);
            this.tabPageProbeCal.Controls.Add(this.labelCalTable4);
            this.tabPageProbeCal.Controls.Add(this.dataGridViewCalTable4);
            this.tabPageProbeCal.Location = new System.Drawing.Point(4, 22);
            this.tabPageProbeCal.Name = "tabPageProbeCal";
            this.tabPageProbeCal.Size = new System.Drawing.Size(992, 634);
            this.tabPageProbeCal.TabIndex = 2;
            this.tabPageProbeCal.Text = "Probe Calibration";
            // 
            // tabPageProbeProduction
            // 
            this.tabPageProbeProduction.Controls.Add(this.labelProductionChannel);
            this.tabPageProbeProduction.Controls.Add(this.comboBoxProductionChannel);
            this.tabPageProbeProduction.Controls.Add(this.buttonProductionStart);
            this.tabPageProbeProduction.Controls.Add(this.buttonProductionStop);
            this.tabPageProbeProduction.Controls.Add(this.buttonCaptureTemp);
            this.tabPageProbeProduction.Controls.Add(this.buttonCaptureCurrent);
            this.tabPageProbeProduction.Controls.Add(this.labelRevision);
            this.tabPageProbeProduction.Controls.Add(this.textBoxRevision);
            this.tabPageProbeProduction.Controls.Add(this.labelDateCode);
            this.tabPageProbeProduction.Controls.Add(this.textBoxDateCode);
            this.tabPageProbeProduction.Controls.Add(this.labelProbeSerial);
            this.tabPageProbeProduction.Controls.Add(this.textBoxProbeSerial);
            this.tabPageProbeProduction.Controls.Add(this.buttonCaptureAndLog);
            this.tabPageProbeProduction.Controls.Add(this.chartProduction);
            this.tabPageProbeProduction.Controls.Add(this.dataGridViewProductionLog);
            this.tabPageProbeProduction.Location = new System.Drawing.Point(4, 22);
            this.tabPageProbeProduction.Name = "tabPageProbeProduction";
            this.tabPageProbeProduction.Size = new System.Drawing.Size(992, 634);
            this.tabPageProbeProduction.TabIndex = 3;
            this.tabPageProbeProduction.Text = "Probe Production";
            // 
            // tabPageLoopTuning
            // 
            this.tabPageLoopTuning.Controls.Add(this.dataGridViewPid);
            this.tabPageLoopTuning.Controls.Add(this.dataGridViewInputValues);
            this.tabPageLoopTuning.Controls.Add(this.chartInput);
            this.tabPageLoopTuning.Location = new System.Drawing.Point(4, 22);
            this.tabPageLoopTuning.Name = "tabPageLoopTuning";
            this.tabPageLoopTuning.Size = new System.Drawing.Size(992, 634);
            this.tabPageLoopTuning.TabIndex = 4;
            this.tabPageLoopTuning.Text = "Loop Tuning";
            ((System.ComponentModel.ISupportInitialize)(this.chartDecayTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartProbeReading)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProbeOffsets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCalTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCalTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCalTable3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCalTable4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartProduction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProductionLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInputValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartInput)).EndInit();
            this.tabPageProbeCal.ResumeLayout(false);
            this.tabPageProbeCal.PerformLayout();
            this.tabPageProbeProduction.ResumeLayout(false);
            this.tabPageProbeProduction.PerformLayout();
            this.tabPageLoopTuning.ResumeLayout(false);
            this.tabPageLoopTuning.PerformLayout();
            // 
            // timer1
            // 
            this.timer1.Interval = 200;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // Pedestal tab (IxvaTix pages)
            // 
            // tabPagePedestal
            // 
            this.tabPagePedestal.Controls.Add(this.tabControlPedestal);
            this.tabPagePedestal.Location = new System.Drawing.Point(4, 22);
            this.tabPagePedestal.Name = "tabPagePedestal";
            this.tabPagePedestal.Size = new System.Drawing.Size(992, 634);
            this.tabPagePedestal.TabIndex = 2;
            this.tabPagePedestal.Text = "Pedestal";
            this.tabPagePedestal.VisibleChanged += new System.EventHandler(this.tabPagePedestal_VisibleChanged);
            // 
            // tabControlPedestal
            // 
            this.tabControlPedestal.Controls.Add(this.tabPagePedLive);
            this.tabControlPedestal.Controls.Add(this.tabPagePedPowerDelivery);
            this.tabControlPedestal.Controls.Add(this.tabPagePedAts);
            this.tabControlPedestal.Controls.Add(this.tabPagePedCalibration);
            this.tabControlPedestal.Controls.Add(this.tabPagePedScaling);
            this.tabControlPedestal.Controls.Add(this.tabPagePedSources);
            this.tabControlPedestal.Controls.Add(this.tabPagePedMetrology);
            this.tabControlPedestal.Controls.Add(this.tabPagePedProtection);
            this.tabControlPedestal.Controls.Add(this.tabPagePedFaults);
            this.tabControlPedestal.Controls.Add(this.tabPagePedPrints);
            this.tabControlPedestal.Controls.Add(this.tabPagePedRtoT);
            this.tabControlPedestal.Controls.Add(this.tabPagePedAllZones);
            this.tabControlPedestal.Controls.Add(this.tabPagePedLogging);
            this.tabControlPedestal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPedestal.Name = "tabControlPedestal";
            this.tabControlPedestal.SelectedIndex = 0;
            // 
            // tabPagePedLive
            // 
            this.tabPagePedLive.Controls.Add(this.tableLayoutPanelPedLive);
            this.tabPagePedLive.Controls.Add(this.flowLayoutPanelPedLive);
            this.tabPagePedLive.Name = "tabPagePedLive";
            this.tabPagePedLive.TabIndex = 0;
            this.tabPagePedLive.Text = "Live";
            this.flowLayoutPanelPedLive.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanelPedLive.Height = 30;
            this.flowLayoutPanelPedLive.Name = "flowLayoutPanelPedLive";
            this.flowLayoutPanelPedLive.Controls.Add(this.buttonPedWriteLive);
            this.buttonPedWriteLive.AutoSize = true;
            this.buttonPedWriteLive.Name = "buttonPedWriteLive";
            this.buttonPedWriteLive.Text = "Write New Values";
            this.buttonPedWriteLive.Click += new System.EventHandler(this.buttonPedWriteLive_Click);
            this.flowLayoutPanelPedLive.Controls.Add(this.buttonPedClearFaults);
            this.buttonPedClearFaults.AutoSize = true;
            this.buttonPedClearFaults.Name = "buttonPedClearFaults";
            this.buttonPedClearFaults.Text = "Clear Faults";
            this.buttonPedClearFaults.Click += new System.EventHandler(this.buttonPedClearFaults_Click);
            this.flowLayoutPanelPedLive.Controls.Add(this.buttonPedControlRefTc);
            this.buttonPedControlRefTc.AutoSize = true;
            this.buttonPedControlRefTc.Name = "buttonPedControlRefTc";
            this.buttonPedControlRefTc.Text = "Control To Ref TC";
            this.buttonPedControlRefTc.Click += new System.EventHandler(this.buttonPedControlRefTc_Click);
            this.flowLayoutPanelPedLive.Controls.Add(this.buttonPedControlTwoWire);
            this.buttonPedControlTwoWire.AutoSize = true;
            this.buttonPedControlTwoWire.Name = "buttonPedControlTwoWire";
            this.buttonPedControlTwoWire.Text = "Control To Two Wire";
            this.buttonPedControlTwoWire.Click += new System.EventHandler(this.buttonPedControlTwoWire_Click);
            this.flowLayoutPanelPedLive.Controls.Add(this.buttonPedLiveMaxPlus);
            this.buttonPedLiveMaxPlus.AutoSize = true;
            this.buttonPedLiveMaxPlus.Name = "buttonPedLiveMaxPlus";
            this.buttonPedLiveMaxPlus.Text = "Max +";
            this.buttonPedLiveMaxPlus.Click += new System.EventHandler(this.buttonPedLiveMaxPlus_Click);
            this.flowLayoutPanelPedLive.Controls.Add(this.buttonPedLiveMaxMinus);
            this.buttonPedLiveMaxMinus.AutoSize = true;
            this.buttonPedLiveMaxMinus.Name = "buttonPedLiveMaxMinus";
            this.buttonPedLiveMaxMinus.Text = "Max -";
            this.buttonPedLiveMaxMinus.Click += new System.EventHandler(this.buttonPedLiveMaxMinus_Click);
            this.flowLayoutPanelPedLive.Controls.Add(this.buttonPedLiveMinPlus);
            this.buttonPedLiveMinPlus.AutoSize = true;
            this.buttonPedLiveMinPlus.Name = "buttonPedLiveMinPlus";
            this.buttonPedLiveMinPlus.Text = "Min +";
            this.buttonPedLiveMinPlus.Click += new System.EventHandler(this.buttonPedLiveMinPlus_Click);
            this.flowLayoutPanelPedLive.Controls.Add(this.buttonPedLiveMinMinus);
            this.buttonPedLiveMinMinus.AutoSize = true;
            this.buttonPedLiveMinMinus.Name = "buttonPedLiveMinMinus";
            this.buttonPedLiveMinMinus.Text = "Min -";
            this.buttonPedLiveMinMinus.Click += new System.EventHandler(this.buttonPedLiveMinMinus_Click);
            this.flowLayoutPanelPedLive.Controls.Add(this.buttonPedLiveTimePlus);
            this.buttonPedLiveTimePlus.AutoSize = true;
            this.buttonPedLiveTimePlus.Name = "buttonPedLiveTimePlus";
            this.buttonPedLiveTimePlus.Text = "Time +";
            this.buttonPedLiveTimePlus.Click += new System.EventHandler(this.buttonPedLiveTimePlus_Click);
            this.flowLayoutPanelPedLive.Controls.Add(this.buttonPedLiveTimeMinus);
            this.buttonPedLiveTimeMinus.AutoSize = true;
            this.buttonPedLiveTimeMinus.Name = "buttonPedLiveTimeMinus";
            this.buttonPedLiveTimeMinus.Text = "Time -";
            this.buttonPedLiveTimeMinus.Click += new System.EventHandler(this.buttonPedLiveTimeMinus_Click);
            this.flowLayoutPanelPedLive.Controls.Add(this.buttonPedLiveZeroTime);
            this.buttonPedLiveZeroTime.AutoSize = true;
            this.buttonPedLiveZeroTime.Name = "buttonPedLiveZeroTime";
            this.buttonPedLiveZeroTime.Text = "Zero Time";
            this.buttonPedLiveZeroTime.Click += new System.EventHandler(this.buttonPedLiveZeroTime_Click);
            this.tableLayoutPanelPedLive.ColumnCount = 2;
            this.tableLayoutPanelPedLive.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55F));
            this.tableLayoutPanelPedLive.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanelPedLive.RowCount = 2;
            this.tableLayoutPanelPedLive.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.tableLayoutPanelPedLive.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanelPedLive.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelPedLive.Name = "tableLayoutPanelPedLive";
            this.tableLayoutPanelPedLive.Controls.Add(this.dataGridViewPedLive, 0, 0);
            this.tableLayoutPanelPedLive.SetRowSpan(this.dataGridViewPedLive, 2);
            this.dataGridViewPedLive.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPedLive.Name = "dataGridViewPedLive";
            this.dataGridViewPedLive.AllowUserToAddRows = false;
            this.dataGridViewPedLive.RowHeadersVisible = false;
            this.dataGridViewPedLive.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPedLive.Columns.Add(this.columnPedLiveName);
            this.columnPedLiveName.HeaderText = "Name";
            this.columnPedLiveName.Name = "Name";
            this.dataGridViewPedLive.Columns.Add(this.columnPedLiveZone1);
            this.columnPedLiveZone1.HeaderText = "Zone 1";
            this.columnPedLiveZone1.Name = "Zone1";
            this.dataGridViewPedLive.Columns.Add(this.columnPedLiveZone2);
            this.columnPedLiveZone2.HeaderText = "Zone 2";
            this.columnPedLiveZone2.Name = "Zone2";
            this.dataGridViewPedLive.Columns.Add(this.columnPedLiveUnits);
            this.columnPedLiveUnits.HeaderText = "Units";
            this.columnPedLiveUnits.Name = "Units";
            this.dataGridViewPedLive.Columns.Add(this.columnPedLiveZone3);
            this.columnPedLiveZone3.HeaderText = "Zone 3";
            this.columnPedLiveZone3.Name = "Zone3";
            this.dataGridViewPedLive.Columns.Add(this.columnPedLiveZone4);
            this.columnPedLiveZone4.HeaderText = "Zone 4";
            this.columnPedLiveZone4.Name = "Zone4";
            this.dataGridViewPedLive.Columns.Add(this.columnPedLiveZone5);
            this.columnPedLiveZone5.HeaderText = "Zone 5";
            this.columnPedLiveZone5.Name = "Zone5";
            this.dataGridViewPedLive.Columns.Add(this.columnPedLiveZone6);
            this.columnPedLiveZone6.HeaderText = "Zone 6";
            this.columnPedLiveZone6.Name = "Zone6";
            this.dataGridViewPedLive.Columns.Add(this.columnPedLiveNew1);
            this.columnPedLiveNew1.HeaderText = "New 1";
            this.columnPedLiveNew1.Name = "New1";
            this.dataGridViewPedLive.Columns.Add(this.columnPedLiveNew2);
            this.columnPedLiveNew2.HeaderText = "New 2";
            this.columnPedLiveNew2.Name = "New2";
            this.dataGridViewPedLive.Columns.Add(this.columnPedLiveShow);
            this.columnPedLiveShow.HeaderText = "Show";
            this.columnPedLiveShow.Name = "Show";
            this.dataGridViewPedLive.Columns.Add(this.columnPedLiveNew3);
            this.columnPedLiveNew3.HeaderText = "New 3";
            this.columnPedLiveNew3.Name = "New3";
            this.dataGridViewPedLive.Columns.Add(this.columnPedLiveNew4);
            this.columnPedLiveNew4.HeaderText = "New 4";
            this.columnPedLiveNew4.Name = "New4";
            this.dataGridViewPedLive.Columns.Add(this.columnPedLiveNew5);
            this.columnPedLiveNew5.HeaderText = "New 5";
            this.columnPedLiveNew5.Name = "New5";
            this.dataGridViewPedLive.Columns.Add(this.columnPedLiveNew6);
            this.columnPedLiveNew6.HeaderText = "New 6";
            this.columnPedLiveNew6.Name = "New6";
            this.tableLayoutPanelPedLive.Controls.Add(this.chartPedLive, 1, 0);
            this.chartPedLive.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartPedLive.Name = "chartPedLive";
            this.chartPedLive.ChartAreas.Add(new System.Windows.Forms.DataVisualization.Charting.ChartArea("chartAreaPedLive"));
            this.chartPedLive.Legends.Add(new System.Windows.Forms.DataVisualization.Charting.Legend("legendPedLive"));
            this.tableLayoutPanelPedLive.Controls.Add(this.listBoxPedEventLog, 1, 1);
            this.listBoxPedEventLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxPedEventLog.Name = "listBoxPedEventLog";
            // 
            // tabPagePedPowerDelivery
            // 
            this.tabPagePedPowerDelivery.Controls.Add(this.tableLayoutPanelPedPowerDelivery);
            this.tabPagePedPowerDelivery.Controls.Add(this.flowLayoutPanelPedPowerDelivery);
            this.tabPagePedPowerDelivery.Name = "tabPagePedPowerDelivery";
            this.tabPagePedPowerDelivery.TabIndex = 1;
            this.tabPagePedPowerDelivery.Text = "Power Delivery";
            this.flowLayoutPanelPedPowerDelivery.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanelPedPowerDelivery.Height = 30;
            this.flowLayoutPanelPedPowerDelivery.Name = "flowLayoutPanelPedPowerDelivery";
            this.flowLayoutPanelPedPowerDelivery.Controls.Add(this.buttonPedWritePower);
            this.buttonPedWritePower.AutoSize = true;
            this.buttonPedWritePower.Name = "buttonPedWritePower";
            this.buttonPedWritePower.Text = "Write";
            this.buttonPedWritePower.Click += new System.EventHandler(this.buttonPedWritePower_Click);
            this.tableLayoutPanelPedPowerDelivery.ColumnCount = 3;
            this.tableLayoutPanelPedPowerDelivery.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanelPedPowerDelivery.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanelPedPowerDelivery.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanelPedPowerDelivery.RowCount = 2;
            this.tableLayoutPanelPedPowerDelivery.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelPedPowerDelivery.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelPedPowerDelivery.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelPedPowerDelivery.Name = "tableLayoutPanelPedPowerDelivery";
            this.tableLayoutPanelPedPowerDelivery.Controls.Add(this.dataGridViewPedPower, 0, 0);
            this.tableLayoutPanelPedPowerDelivery.SetRowSpan(this.dataGridViewPedPower, 2);
            this.dataGridViewPedPower.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPedPower.Name = "dataGridViewPedPower";
            this.dataGridViewPedPower.AllowUserToAddRows = false;
            this.dataGridViewPedPower.RowHeadersVisible = false;
            this.dataGridViewPedPower.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPedPower.Columns.Add(this.columnPedPowerItem);
            this.columnPedPowerItem.HeaderText = "Item";
            this.columnPedPowerItem.Name = "Item";
            this.dataGridViewPedPower.Columns.Add(this.columnPedPowerZone1);
            this.columnPedPowerZone1.HeaderText = "Zone 1";
            this.columnPedPowerZone1.Name = "Zone1";
            this.dataGridViewPedPower.Columns.Add(this.columnPedPowerZone2);
            this.columnPedPowerZone2.HeaderText = "Zone 2";
            this.columnPedPowerZone2.Name = "Zone2";
            this.dataGridViewPedPower.Columns.Add(this.columnPedPowerZone3);
            this.columnPedPowerZone3.HeaderText = "Zone 3";
            this.columnPedPowerZone3.Name = "Zone3";
            this.dataGridViewPedPower.Columns.Add(this.columnPedPowerZone4);
            this.columnPedPowerZone4.HeaderText = "Zone 4";
            this.columnPedPowerZone4.Name = "Zone4";
            this.dataGridViewPedPower.Columns.Add(this.columnPedPowerZone5);
            this.columnPedPowerZone5.HeaderText = "Zone 5";
            this.columnPedPowerZone5.Name = "Zone5";
            this.dataGridViewPedPower.Columns.Add(this.columnPedPowerZone6);
            this.columnPedPowerZone6.HeaderText = "Zone 6";
            this.columnPedPowerZone6.Name = "Zone6";
            this.dataGridViewPedPower.Columns.Add(this.columnPedPowerUnits);
            this.columnPedPowerUnits.HeaderText = "Units";
            this.columnPedPowerUnits.Name = "Units";
            this.dataGridViewPedPower.Columns.Add(this.columnPedPowerNew1);
            this.columnPedPowerNew1.HeaderText = "New 1";
            this.columnPedPowerNew1.Name = "New1";
            this.dataGridViewPedPower.Columns.Add(this.columnPedPowerNew2);
            this.columnPedPowerNew2.HeaderText = "New 2";
            this.columnPedPowerNew2.Name = "New2";
            this.tableLayoutPanelPedPowerDelivery.Controls.Add(this.chartPedCurrentLimit, 1, 0);
            this.chartPedCurrentLimit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartPedCurrentLimit.Name = "chartPedCurrentLimit";
            this.chartPedCurrentLimit.ChartAreas.Add(new System.Windows.Forms.DataVisualization.Charting.ChartArea("chartAreaPedCurrentLimit"));
            this.chartPedCurrentLimit.Legends.Add(new System.Windows.Forms.DataVisualization.Charting.Legend("legendPedCurrentLimit"));
            this.tableLayoutPanelPedPowerDelivery.Controls.Add(this.chartPedVoltageLimit, 2, 0);
            this.chartPedVoltageLimit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartPedVoltageLimit.Name = "chartPedVoltageLimit";
            this.chartPedVoltageLimit.ChartAreas.Add(new System.Windows.Forms.DataVisualization.Charting.ChartArea("chartAreaPedVoltageLimit"));
            this.chartPedVoltageLimit.Legends.Add(new System.Windows.Forms.DataVisualization.Charting.Legend("legendPedVoltageLimit"));
            this.tableLayoutPanelPedPowerDelivery.Controls.Add(this.chartPedSlew, 1, 1);
            this.chartPedSlew.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartPedSlew.Name = "chartPedSlew";
            this.chartPedSlew.ChartAreas.Add(new System.Windows.Forms.DataVisualization.Charting.ChartArea("chartAreaPedSlew"));
            this.chartPedSlew.Legends.Add(new System.Windows.Forms.DataVisualization.Charting.Legend("legendPedSlew"));
            this.tableLayoutPanelPedPowerDelivery.Controls.Add(this.chartPedPowerDelivery, 2, 1);
            this.chartPedPowerDelivery.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartPedPowerDelivery.Name = "chartPedPowerDelivery";
            this.chartPedPowerDelivery.ChartAreas.Add(new System.Windows.Forms.DataVisualization.Charting.ChartArea("chartAreaPedPowerDelivery"));
            this.chartPedPowerDelivery.Legends.Add(new System.Windows.Forms.DataVisualization.Charting.Legend("legendPedPowerDelivery"));
            // 
            // tabPagePedAts
            // 
            this.tabPagePedAts.Controls.Add(this.tableLayoutPanelPedAts);
            this.tabPagePedAts.Controls.Add(this.flowLayoutPanelPedAts);
            this.tabPagePedAts.Name = "tabPagePedAts";
            this.tabPagePedAts.TabIndex = 2;
            this.tabPagePedAts.Text = "ATS";
            this.flowLayoutPanelPedAts.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanelPedAts.Height = 30;
            this.flowLayoutPanelPedAts.Name = "flowLayoutPanelPedAts";
            this.flowLayoutPanelPedAts.Controls.Add(this.buttonPedAtsMaxPlus);
            this.buttonPedAtsMaxPlus.AutoSize = true;
            this.buttonPedAtsMaxPlus.Name = "buttonPedAtsMaxPlus";
            this.buttonPedAtsMaxPlus.Text = "Max +";
            this.buttonPedAtsMaxPlus.Click += new System.EventHandler(this.buttonPedAtsMaxPlus_Click);
            this.flowLayoutPanelPedAts.Controls.Add(this.buttonPedAtsMaxMinus);
            this.buttonPedAtsMaxMinus.AutoSize = true;
            this.buttonPedAtsMaxMinus.Name = "buttonPedAtsMaxMinus";
            this.buttonPedAtsMaxMinus.Text = "Max -";
            this.buttonPedAtsMaxMinus.Click += new System.EventHandler(this.buttonPedAtsMaxMinus_Click);
            this.flowLayoutPanelPedAts.Controls.Add(this.buttonPedAtsMinPlus);
            this.buttonPedAtsMinPlus.AutoSize = true;
            this.buttonPedAtsMinPlus.Name = "buttonPedAtsMinPlus";
            this.buttonPedAtsMinPlus.Text = "Min +";
            this.buttonPedAtsMinPlus.Click += new System.EventHandler(this.buttonPedAtsMinPlus_Click);
            this.flowLayoutPanelPedAts.Controls.Add(this.buttonPedAtsMinMinus);
            this.buttonPedAtsMinMinus.AutoSize = true;
            this.buttonPedAtsMinMinus.Name = "buttonPedAtsMinMinus";
            this.buttonPedAtsMinMinus.Text = "Min -";
            this.buttonPedAtsMinMinus.Click += new System.EventHandler(this.buttonPedAtsMinMinus_Click);
            this.flowLayoutPanelPedAts.Controls.Add(this.buttonPedAtsTimePlus);
            this.buttonPedAtsTimePlus.AutoSize = true;
            this.buttonPedAtsTimePlus.Name = "buttonPedAtsTimePlus";
            this.buttonPedAtsTimePlus.Text = "Time +";
            this.buttonPedAtsTimePlus.Click += new System.EventHandler(this.buttonPedAtsTimePlus_Click);
            this.flowLayoutPanelPedAts.Controls.Add(this.buttonPedAtsTimeMinus);
            this.buttonPedAtsTimeMinus.AutoSize = true;
            this.buttonPedAtsTimeMinus.Name = "buttonPedAtsTimeMinus";
            this.buttonPedAtsTimeMinus.Text = "Time -";
            this.buttonPedAtsTimeMinus.Click += new System.EventHandler(this.buttonPedAtsTimeMinus_Click);
            this.flowLayoutPanelPedAts.Controls.Add(this.buttonPedAtsZeroTime);
            this.buttonPedAtsZeroTime.AutoSize = true;
            this.buttonPedAtsZeroTime.Name = "buttonPedAtsZeroTime";
            this.buttonPedAtsZeroTime.Text = "Zero Time";
            this.buttonPedAtsZeroTime.Click += new System.EventHandler(this.buttonPedAtsZeroTime_Click);
            this.tableLayoutPanelPedAts.ColumnCount = 2;
            this.tableLayoutPanelPedAts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelPedAts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelPedAts.RowCount = 1;
            this.tableLayoutPanelPedAts.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelPedAts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelPedAts.Name = "tableLayoutPanelPedAts";
            this.tableLayoutPanelPedAts.Controls.Add(this.dataGridViewPedAts, 0, 0);
            this.dataGridViewPedAts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPedAts.Name = "dataGridViewPedAts";
            this.dataGridViewPedAts.AllowUserToAddRows = false;
            this.dataGridViewPedAts.RowHeadersVisible = false;
            this.dataGridViewPedAts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPedAts.Columns.Add(this.columnPedAtsItem);
            this.columnPedAtsItem.HeaderText = "Item";
            this.columnPedAtsItem.Name = "Item";
            this.dataGridViewPedAts.Columns.Add(this.columnPedAtsZone1);
            this.columnPedAtsZone1.HeaderText = "Zone 1";
            this.columnPedAtsZone1.Name = "Zone1";
            this.dataGridViewPedAts.Columns.Add(this.columnPedAtsZone2);
            this.columnPedAtsZone2.HeaderText = "Zone 2";
            this.columnPedAtsZone2.Name = "Zone2";
            this.dataGridViewPedAts.Columns.Add(this.columnPedAtsUnits);
            this.columnPedAtsUnits.HeaderText = "Units";
            this.columnPedAtsUnits.Name = "Units";
            this.dataGridViewPedAts.Columns.Add(this.columnPedAtsShow);
            this.columnPedAtsShow.HeaderText = "Show";
            this.columnPedAtsShow.Name = "Show";
            this.dataGridViewPedAts.Columns.Add(this.columnPedAtsZone3);
            this.columnPedAtsZone3.HeaderText = "Zone 3";
            this.columnPedAtsZone3.Name = "Zone3";
            this.dataGridViewPedAts.Columns.Add(this.columnPedAtsZone4);
            this.columnPedAtsZone4.HeaderText = "Zone 4";
            this.columnPedAtsZone4.Name = "Zone4";
            this.dataGridViewPedAts.Columns.Add(this.columnPedAtsZone5);
            this.columnPedAtsZone5.HeaderText = "Zone 5";
            this.columnPedAtsZone5.Name = "Zone5";
            this.dataGridViewPedAts.Columns.Add(this.columnPedAtsZone6);
            this.columnPedAtsZone6.HeaderText = "Zone 6";
            this.columnPedAtsZone6.Name = "Zone6";
            this.tableLayoutPanelPedAts.Controls.Add(this.chartPedAts, 1, 0);
            this.chartPedAts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartPedAts.Name = "chartPedAts";
            this.chartPedAts.ChartAreas.Add(new System.Windows.Forms.DataVisualization.Charting.ChartArea("chartAreaPedAts"));
            this.chartPedAts.Legends.Add(new System.Windows.Forms.DataVisualization.Charting.Legend("legendPedAts"));
            // 
            // tabPagePedCalibration
            // 
            this.tabPagePedCalibration.Controls.Add(this.tableLayoutPanelPedCalibration);
            this.tabPagePedCalibration.Controls.Add(this.flowLayoutPanelPedCalibration);
            this.tabPagePedCalibration.Name = "tabPagePedCalibration";
            this.tabPagePedCalibration.TabIndex = 3;
            this.tabPagePedCalibration.Text = "Calibration";
            this.flowLayoutPanelPedCalibration.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanelPedCalibration.Height = 30;
            this.flowLayoutPanelPedCalibration.Name = "flowLayoutPanelPedCalibration";
            this.flowLayoutPanelPedCalibration.Controls.Add(this.buttonPedWriteCal);
            this.buttonPedWriteCal.AutoSize = true;
            this.buttonPedWriteCal.Name = "buttonPedWriteCal";
            this.buttonPedWriteCal.Text = "Write";
            this.buttonPedWriteCal.Click += new System.EventHandler(this.buttonPedWriteCal_Click);
            this.flowLayoutPanelPedCalibration.Controls.Add(this.buttonPedCommitCal1);
            this.buttonPedCommitCal1.AutoSize = true;
            this.buttonPedCommitCal1.Name = "buttonPedCommitCal1";
            this.buttonPedCommitCal1.Text = "Commit Zone 1";
            this.buttonPedCommitCal1.Click += new System.EventHandler(this.buttonPedCommitCal1_Click);
            this.flowLayoutPanelPedCalibration.Controls.Add(this.buttonPedCommitCal2);
            this.buttonPedCommitCal2.AutoSize = true;
            this.buttonPedCommitCal2.Name = "buttonPedCommitCal2";
            this.buttonPedCommitCal2.Text = "Commit Zone 2";
            this.buttonPedCommitCal2.Click += new System.EventHandler(this.buttonPedCommitCal2_Click);
            this.flowLayoutPanelPedCalibration.Controls.Add(this.buttonPedToggleCal);
            this.buttonPedToggleCal.AutoSize = true;
            this.buttonPedToggleCal.Name = "buttonPedToggleCal";
            this.buttonPedToggleCal.Text = "Toggle Cal Enable";
            this.buttonPedToggleCal.Click += new System.EventHandler(this.buttonPedToggleCal_Click);
            this.flowLayoutPanelPedCalibration.Controls.Add(this.buttonPedLegacyCal);
            this.buttonPedLegacyCal.AutoSize = true;
            this.buttonPedLegacyCal.Name = "buttonPedLegacyCal";
            this.buttonPedLegacyCal.Text = "Transfer Legacy Cal";
            this.buttonPedLegacyCal.Click += new System.EventHandler(this.buttonPedLegacyCal_Click);
            this.flowLayoutPanelPedCalibration.Controls.Add(this.buttonPedCaptureLow);
            this.buttonPedCaptureLow.AutoSize = true;
            this.buttonPedCaptureLow.Name = "buttonPedCaptureLow";
            this.buttonPedCaptureLow.Text = "Capture Low";
            this.buttonPedCaptureLow.Click += new System.EventHandler(this.buttonPedCaptureLow_Click);
            this.flowLayoutPanelPedCalibration.Controls.Add(this.buttonPedCaptureHigh);
            this.buttonPedCaptureHigh.AutoSize = true;
            this.buttonPedCaptureHigh.Name = "buttonPedCaptureHigh";
            this.buttonPedCaptureHigh.Text = "Capture High";
            this.buttonPedCaptureHigh.Click += new System.EventHandler(this.buttonPedCaptureHigh_Click);
            this.tableLayoutPanelPedCalibration.ColumnCount = 1;
            this.tableLayoutPanelPedCalibration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelPedCalibration.RowCount = 1;
            this.tableLayoutPanelPedCalibration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelPedCalibration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelPedCalibration.Name = "tableLayoutPanelPedCalibration";
            this.tableLayoutPanelPedCalibration.Controls.Add(this.dataGridViewPedCal, 0, 0);
            this.dataGridViewPedCal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPedCal.Name = "dataGridViewPedCal";
            this.dataGridViewPedCal.AllowUserToAddRows = false;
            this.dataGridViewPedCal.RowHeadersVisible = false;
            this.dataGridViewPedCal.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPedCal.Columns.Add(this.columnPedCalItem);
            this.columnPedCalItem.HeaderText = "Item";
            this.columnPedCalItem.Name = "Item";
            this.dataGridViewPedCal.Columns.Add(this.columnPedCalZone1);
            this.columnPedCalZone1.HeaderText = "Zone 1";
            this.columnPedCalZone1.Name = "Zone1";
            this.dataGridViewPedCal.Columns.Add(this.columnPedCalZone2);
            this.columnPedCalZone2.HeaderText = "Zone 2";
            this.columnPedCalZone2.Name = "Zone2";
            this.dataGridViewPedCal.Columns.Add(this.columnPedCalUnits);
            this.columnPedCalUnits.HeaderText = "Units";
            this.columnPedCalUnits.Name = "Units";
            this.dataGridViewPedCal.Columns.Add(this.columnPedCalNew1);
            this.columnPedCalNew1.HeaderText = "New 1";
            this.columnPedCalNew1.Name = "New1";
            this.dataGridViewPedCal.Columns.Add(this.columnPedCalNew2);
            this.columnPedCalNew2.HeaderText = "New 2";
            this.columnPedCalNew2.Name = "New2";
            // 
            // tabPagePedScaling
            // 
            this.tabPagePedScaling.Controls.Add(this.tableLayoutPanelPedScaling);
            this.tabPagePedScaling.Controls.Add(this.flowLayoutPanelPedScaling);
            this.tabPagePedScaling.Name = "tabPagePedScaling";
            this.tabPagePedScaling.TabIndex = 4;
            this.tabPagePedScaling.Text = "Scaling";
            this.flowLayoutPanelPedScaling.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanelPedScaling.Height = 30;
            this.flowLayoutPanelPedScaling.Name = "flowLayoutPanelPedScaling";
            this.flowLayoutPanelPedScaling.Controls.Add(this.buttonPedWriteScaling);
            this.buttonPedWriteScaling.AutoSize = true;
            this.buttonPedWriteScaling.Name = "buttonPedWriteScaling";
            this.buttonPedWriteScaling.Text = "Write";
            this.buttonPedWriteScaling.Click += new System.EventHandler(this.buttonPedWriteScaling_Click);
            this.flowLayoutPanelPedScaling.Controls.Add(this.buttonPedWriteRates);
            this.buttonPedWriteRates.AutoSize = true;
            this.buttonPedWriteRates.Name = "buttonPedWriteRates";
            this.buttonPedWriteRates.Text = "Write Rates";
            this.buttonPedWriteRates.Click += new System.EventHandler(this.buttonPedWriteRates_Click);
            this.tableLayoutPanelPedScaling.ColumnCount = 2;
            this.tableLayoutPanelPedScaling.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelPedScaling.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelPedScaling.RowCount = 1;
            this.tableLayoutPanelPedScaling.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelPedScaling.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelPedScaling.Name = "tableLayoutPanelPedScaling";
            this.tableLayoutPanelPedScaling.Controls.Add(this.dataGridViewPedScaling, 0, 0);
            this.dataGridViewPedScaling.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPedScaling.Name = "dataGridViewPedScaling";
            this.dataGridViewPedScaling.AllowUserToAddRows = false;
            this.dataGridViewPedScaling.RowHeadersVisible = false;
            this.dataGridViewPedScaling.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPedScaling.Columns.Add(this.columnPedScalingItem);
            this.columnPedScalingItem.HeaderText = "Item";
            this.columnPedScalingItem.Name = "Item";
            this.dataGridViewPedScaling.Columns.Add(this.columnPedScalingTemperature);
            this.columnPedScalingTemperature.HeaderText = "Temperature";
            this.columnPedScalingTemperature.Name = "Temperature";
            this.dataGridViewPedScaling.Columns.Add(this.columnPedScalingScale);
            this.columnPedScalingScale.HeaderText = "Scale";
            this.columnPedScalingScale.Name = "Scale";
            this.tableLayoutPanelPedScaling.Controls.Add(this.dataGridViewPedRate, 1, 0);
            this.dataGridViewPedRate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPedRate.Name = "dataGridViewPedRate";
            this.dataGridViewPedRate.AllowUserToAddRows = false;
            this.dataGridViewPedRate.RowHeadersVisible = false;
            this.dataGridViewPedRate.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPedRate.Columns.Add(this.columnPedRateItem);
            this.columnPedRateItem.HeaderText = "Item";
            this.columnPedRateItem.Name = "Item";
            this.dataGridViewPedRate.Columns.Add(this.columnPedRateRampPv);
            this.columnPedRateRampPv.HeaderText = "Ramp PV";
            this.columnPedRateRampPv.Name = "RampPV";
            this.dataGridViewPedRate.Columns.Add(this.columnPedRateRateUp);
            this.columnPedRateRateUp.HeaderText = "Rate Up";
            this.columnPedRateRateUp.Name = "RateUp";
            this.dataGridViewPedRate.Columns.Add(this.columnPedRateRateDown);
            this.columnPedRateRateDown.HeaderText = "Rate Down";
            this.columnPedRateRateDown.Name = "RateDown";
            // 
            // tabPagePedSources
            // 
            this.tabPagePedSources.Controls.Add(this.tableLayoutPanelPedSources);
            this.tabPagePedSources.Controls.Add(this.flowLayoutPanelPedSources);
            this.tabPagePedSources.Name = "tabPagePedSources";
            this.tabPagePedSources.TabIndex = 5;
            this.tabPagePedSources.Text = "Sources";
            this.flowLayoutPanelPedSources.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanelPedSources.Height = 30;
            this.flowLayoutPanelPedSources.Name = "flowLayoutPanelPedSources";
            this.flowLayoutPanelPedSources.Controls.Add(this.buttonPedWriteSources);
            this.buttonPedWriteSources.AutoSize = true;
            this.buttonPedWriteSources.Name = "buttonPedWriteSources";
            this.buttonPedWriteSources.Text = "Write";
            this.buttonPedWriteSources.Click += new System.EventHandler(this.buttonPedWriteSources_Click);
            this.tableLayoutPanelPedSources.ColumnCount = 1;
            this.tableLayoutPanelPedSources.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelPedSources.RowCount = 1;
            this.tableLayoutPanelPedSources.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelPedSources.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelPedSources.Name = "tableLayoutPanelPedSources";
            this.tableLayoutPanelPedSources.Controls.Add(this.dataGridViewPedSources, 0, 0);
            this.dataGridViewPedSources.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPedSources.Name = "dataGridViewPedSources";
            this.dataGridViewPedSources.AllowUserToAddRows = false;
            this.dataGridViewPedSources.RowHeadersVisible = false;
            this.dataGridViewPedSources.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPedSources.Columns.Add(this.columnPedSourcesItem);
            this.columnPedSourcesItem.HeaderText = "Item";
            this.columnPedSourcesItem.Name = "Item";
            this.dataGridViewPedSources.Columns.Add(this.columnPedSourcesLocation);
            this.columnPedSourcesLocation.HeaderText = "Location";
            this.columnPedSourcesLocation.Name = "Location";
            this.dataGridViewPedSources.Columns.Add(this.columnPedSourcesValue);
            this.columnPedSourcesValue.HeaderText = "Value";
            this.columnPedSourcesValue.Name = "Value";
            this.dataGridViewPedSources.Columns.Add(this.columnPedSourcesError);
            this.columnPedSourcesError.HeaderText = "Error";
            this.columnPedSourcesError.Name = "Error";
            this.dataGridViewPedSources.Columns.Add(this.columnPedSourcesSelected);
            this.columnPedSourcesSelected.HeaderText = "Selected";
            this.columnPedSourcesSelected.Name = "Selected";
            this.dataGridViewPedSources.Columns.Add(this.columnPedSourcesSource);
            this.columnPedSourcesSource.HeaderText = "Source";
            this.columnPedSourcesSource.Name = "Source";
            this.dataGridViewPedSources.Columns.Add(this.columnPedSourcesZone);
            this.columnPedSourcesZone.HeaderText = "Zone";
            this.columnPedSourcesZone.Name = "Zone";
            this.dataGridViewPedSources.Columns.Add(this.columnPedSourcesInstance);
            this.columnPedSourcesInstance.HeaderText = "Instance";
            this.columnPedSourcesInstance.Name = "Instance";
            this.dataGridViewPedSources.Columns.Add(this.columnPedSourcesNewSelection);
            this.columnPedSourcesNewSelection.HeaderText = "New Selection";
            this.columnPedSourcesNewSelection.Name = "NewSelection";
            this.dataGridViewPedSources.Columns.Add(this.columnPedSourcesNewSource);
            this.columnPedSourcesNewSource.HeaderText = "New Source";
            this.columnPedSourcesNewSource.Name = "NewSource";
            this.dataGridViewPedSources.Columns.Add(this.columnPedSourcesNewZone);
            this.columnPedSourcesNewZone.HeaderText = "New Zone";
            this.columnPedSourcesNewZone.Name = "NewZone";
            this.dataGridViewPedSources.Columns.Add(this.columnPedSourcesNewInstance);
            this.columnPedSourcesNewInstance.HeaderText = "New Instance";
            this.columnPedSourcesNewInstance.Name = "NewInstance";
            this.dataGridViewPedSources.Columns.Add(this.columnPedSourcesRemoteDevice);
            this.columnPedSourcesRemoteDevice.HeaderText = "Remote Device";
            this.columnPedSourcesRemoteDevice.Name = "RemoteDevice";
            // 
            // tabPagePedMetrology
            // 
            this.tabPagePedMetrology.Controls.Add(this.tableLayoutPanelPedMetrology);
            this.tabPagePedMetrology.Controls.Add(this.flowLayoutPanelPedMetrology);
            this.tabPagePedMetrology.Name = "tabPagePedMetrology";
            this.tabPagePedMetrology.TabIndex = 6;
            this.tabPagePedMetrology.Text = "Metrology";
            this.flowLayoutPanelPedMetrology.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanelPedMetrology.Height = 30;
            this.flowLayoutPanelPedMetrology.Name = "flowLayoutPanelPedMetrology";
            this.flowLayoutPanelPedMetrology.Controls.Add(this.buttonPedWriteMetrology);
            this.buttonPedWriteMetrology.AutoSize = true;
            this.buttonPedWriteMetrology.Name = "buttonPedWriteMetrology";
            this.buttonPedWriteMetrology.Text = "Write";
            this.buttonPedWriteMetrology.Click += new System.EventHandler(this.buttonPedWriteMetrology_Click);
            this.flowLayoutPanelPedMetrology.Controls.Add(this.buttonPedWriteMetrics);
            this.buttonPedWriteMetrics.AutoSize = true;
            this.buttonPedWriteMetrics.Name = "buttonPedWriteMetrics";
            this.buttonPedWriteMetrics.Text = "Write Metrics";
            this.buttonPedWriteMetrics.Click += new System.EventHandler(this.buttonPedWriteMetrics_Click);
            this.flowLayoutPanelPedMetrology.Controls.Add(this.buttonPedClearMetrologyErrors);
            this.buttonPedClearMetrologyErrors.AutoSize = true;
            this.buttonPedClearMetrologyErrors.Name = "buttonPedClearMetrologyErrors";
            this.buttonPedClearMetrologyErrors.Text = "Clear Errors";
            this.buttonPedClearMetrologyErrors.Click += new System.EventHandler(this.buttonPedClearMetrologyErrors_Click);
            this.tableLayoutPanelPedMetrology.ColumnCount = 4;
            this.tableLayoutPanelPedMetrology.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanelPedMetrology.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanelPedMetrology.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanelPedMetrology.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanelPedMetrology.RowCount = 2;
            this.tableLayoutPanelPedMetrology.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelPedMetrology.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelPedMetrology.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelPedMetrology.Name = "tableLayoutPanelPedMetrology";
            this.tableLayoutPanelPedMetrology.Controls.Add(this.dataGridViewPedMetrology1, 0, 0);
            this.dataGridViewPedMetrology1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPedMetrology1.Name = "dataGridViewPedMetrology1";
            this.dataGridViewPedMetrology1.AllowUserToAddRows = false;
            this.dataGridViewPedMetrology1.RowHeadersVisible = false;
            this.dataGridViewPedMetrology1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPedMetrology1.Columns.Add(this.columnPedMetrology1Sensor);
            this.columnPedMetrology1Sensor.HeaderText = "Sensor";
            this.columnPedMetrology1Sensor.Name = "Sensor";
            this.dataGridViewPedMetrology1.Columns.Add(this.columnPedMetrology1Name);
            this.columnPedMetrology1Name.HeaderText = "Name";
            this.columnPedMetrology1Name.Name = "Name";
            this.dataGridViewPedMetrology1.Columns.Add(this.columnPedMetrology1Value);
            this.columnPedMetrology1Value.HeaderText = "Value";
            this.columnPedMetrology1Value.Name = "Value";
            this.dataGridViewPedMetrology1.Columns.Add(this.columnPedMetrology1Error);
            this.columnPedMetrology1Error.HeaderText = "Error";
            this.columnPedMetrology1Error.Name = "Error";
            this.dataGridViewPedMetrology1.Columns.Add(this.columnPedMetrology1Source);
            this.columnPedMetrology1Source.HeaderText = "Source";
            this.columnPedMetrology1Source.Name = "Source";
            this.dataGridViewPedMetrology1.Columns.Add(this.columnPedMetrology1Zone);
            this.columnPedMetrology1Zone.HeaderText = "Zone";
            this.columnPedMetrology1Zone.Name = "Zone";
            this.dataGridViewPedMetrology1.Columns.Add(this.columnPedMetrology1Instance);
            this.columnPedMetrology1Instance.HeaderText = "Instance";
            this.columnPedMetrology1Instance.Name = "Instance";
            this.dataGridViewPedMetrology1.Columns.Add(this.columnPedMetrology1NewSource);
            this.columnPedMetrology1NewSource.HeaderText = "New Source";
            this.columnPedMetrology1NewSource.Name = "NewSource";
            this.dataGridViewPedMetrology1.Columns.Add(this.columnPedMetrology1NewZone);
            this.columnPedMetrology1NewZone.HeaderText = "New Zone";
            this.columnPedMetrology1NewZone.Name = "NewZone";
            this.dataGridViewPedMetrology1.Columns.Add(this.columnPedMetrology1NewInstance);
            this.columnPedMetrology1NewInstance.HeaderText = "New Instance";
            this.columnPedMetrology1NewInstance.Name = "NewInstance";
            this.dataGridViewPedMetrology1.Columns.Add(this.columnPedMetrology1RemoteDevice);
            this.columnPedMetrology1RemoteDevice.HeaderText = "Remote Device";
            this.columnPedMetrology1RemoteDevice.Name = "RemoteDevice";
            this.dataGridViewPedMetrology1.Columns.Add(this.columnPedMetrology1X);
            this.columnPedMetrology1X.HeaderText = "X";
            this.columnPedMetrology1X.Name = "X";
            this.dataGridViewPedMetrology1.Columns.Add(this.columnPedMetrology1Y);
            this.columnPedMetrology1Y.HeaderText = "Y";
            this.columnPedMetrology1Y.Name = "Y";
            this.tableLayoutPanelPedMetrology.Controls.Add(this.dataGridViewPedMetrology2, 1, 0);
            this.dataGridViewPedMetrology2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPedMetrology2.Name = "dataGridViewPedMetrology2";
            this.dataGridViewPedMetrology2.AllowUserToAddRows = false;
            this.dataGridViewPedMetrology2.RowHeadersVisible = false;
            this.dataGridViewPedMetrology2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPedMetrology2.Columns.Add(this.columnPedMetrology2Sensor);
            this.columnPedMetrology2Sensor.HeaderText = "Sensor";
            this.columnPedMetrology2Sensor.Name = "Sensor";
            this.dataGridViewPedMetrology2.Columns.Add(this.columnPedMetrology2Name);
            this.columnPedMetrology2Name.HeaderText = "Name";
            this.columnPedMetrology2Name.Name = "Name";
            this.dataGridViewPedMetrology2.Columns.Add(this.columnPedMetrology2Value);
            this.columnPedMetrology2Value.HeaderText = "Value";
            this.columnPedMetrology2Value.Name = "Value";
            this.dataGridViewPedMetrology2.Columns.Add(this.columnPedMetrology2Error);
            this.columnPedMetrology2Error.HeaderText = "Error";
            this.columnPedMetrology2Error.Name = "Error";
            this.dataGridViewPedMetrology2.Columns.Add(this.columnPedMetrology2Source);
            this.columnPedMetrology2Source.HeaderText = "Source";
            this.columnPedMetrology2Source.Name = "Source";
            this.dataGridViewPedMetrology2.Columns.Add(this.columnPedMetrology2Zone);
            this.columnPedMetrology2Zone.HeaderText = "Zone";
            this.columnPedMetrology2Zone.Name = "Zone";
            this.dataGridViewPedMetrology2.Columns.Add(this.columnPedMetrology2Instance);
            this.columnPedMetrology2Instance.HeaderText = "Instance";
            this.columnPedMetrology2Instance.Name = "Instance";
            this.dataGridViewPedMetrology2.Columns.Add(this.columnPedMetrology2NewSource);
            this.columnPedMetrology2NewSource.HeaderText = "New Source";
            this.columnPedMetrology2NewSource.Name = "NewSource";
            this.dataGridViewPedMetrology2.Columns.Add(this.columnPedMetrology2NewZone);
            this.columnPedMetrology2NewZone.HeaderText = "New Zone";
            this.columnPedMetrology2NewZone.Name = "NewZone";
            this.dataGridViewPedMetrology2.Columns.Add(this.columnPedMetrology2NewInstance);
            this.columnPedMetrology2NewInstance.HeaderText = "New Instance";
            this.columnPedMetrology2NewInstance.Name = "NewInstance";
            this.dataGridViewPedMetrology2.Columns.Add(this.columnPedMetrology2RemoteDevice);
            this.columnPedMetrology2RemoteDevice.HeaderText = "Remote Device";
            this.columnPedMetrology2RemoteDevice.Name = "RemoteDevice";
            this.dataGridViewPedMetrology2.Columns.Add(this.columnPedMetrology2X);
            this.columnPedMetrology2X.HeaderText = "X";
            this.columnPedMetrology2X.Name = "X";
            this.dataGridViewPedMetrology2.Columns.Add(this.columnPedMetrology2Y);
            this.columnPedMetrology2Y.HeaderText = "Y";
            this.columnPedMetrology2Y.Name = "Y";
            this.tableLayoutPanelPedMetrology.Controls.Add(this.dataGridViewPedMetrology3, 2, 0);
            this.dataGridViewPedMetrology3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPedMetrology3.Name = "dataGridViewPedMetrology3";
            this.dataGridViewPedMetrology3.AllowUserToAddRows = false;
            this.dataGridViewPedMetrology3.RowHeadersVisible = false;
            this.dataGridViewPedMetrology3.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPedMetrology3.Columns.Add(this.columnPedMetrology3Sensor);
            this.columnPedMetrology3Sensor.HeaderText = "Sensor";
            this.columnPedMetrology3Sensor.Name = "Sensor";
            this.dataGridViewPedMetrology3.Columns.Add(this.columnPedMetrology3Name);
            this.columnPedMetrology3Name.HeaderText = "Name";
            this.columnPedMetrology3Name.Name = "Name";
            this.dataGridViewPedMetrology3.Columns.Add(this.columnPedMetrology3Value);
            this.columnPedMetrology3Value.HeaderText = "Value";
            this.columnPedMetrology3Value.Name = "Value";
            this.dataGridViewPedMetrology3.Columns.Add(this.columnPedMetrology3Error);
            this.columnPedMetrology3Error.HeaderText = "Error";
            this.columnPedMetrology3Error.Name = "Error";
            this.dataGridViewPedMetrology3.Columns.Add(this.columnPedMetrology3Source);
            this.columnPedMetrology3Source.HeaderText = "Source";
            this.columnPedMetrology3Source.Name = "Source";
            this.dataGridViewPedMetrology3.Columns.Add(this.columnPedMetrology3Zone);
            this.columnPedMetrology3Zone.HeaderText = "Zone";
            this.columnPedMetrology3Zone.Name = "Zone";
            this.dataGridViewPedMetrology3.Columns.Add(this.columnPedMetrology3Instance);
            this.columnPedMetrology3Instance.HeaderText = "Instance";
            this.columnPedMetrology3Instance.Name = "Instance";
            this.dataGridViewPedMetrology3.Columns.Add(this.columnPedMetrology3NewSource);
            this.columnPedMetrology3NewSource.HeaderText = "New Source";
            this.columnPedMetrology3NewSource.Name = "NewSource";
            this.dataGridViewPedMetrology3.Columns.Add(this.columnPedMetrology3NewZone);
            this.columnPedMetrology3NewZone.HeaderText = "New Zone";
            this.columnPedMetrology3NewZone.Name = "NewZone";
            this.dataGridViewPedMetrology3.Columns.Add(this.columnPedMetrology3NewInstance);
            this.columnPedMetrology3NewInstance.HeaderText = "New Instance";
            this.columnPedMetrology3NewInstance.Name = "NewInstance";
            this.dataGridViewPedMetrology3.Columns.Add(this.columnPedMetrology3RemoteDevice);
            this.columnPedMetrology3RemoteDevice.HeaderText = "Remote Device";
            this.columnPedMetrology3RemoteDevice.Name = "RemoteDevice";
            this.dataGridViewPedMetrology3.Columns.Add(this.columnPedMetrology3X);
            this.columnPedMetrology3X.HeaderText = "X";
            this.columnPedMetrology3X.Name = "X";
            this.dataGridViewPedMetrology3.Columns.Add(this.columnPedMetrology3Y);
            this.columnPedMetrology3Y.HeaderText = "Y";
            this.columnPedMetrology3Y.Name = "Y";
            this.tableLayoutPanelPedMetrology.Controls.Add(this.dataGridViewPedMetrology4, 3, 0);
            this.dataGridViewPedMetrology4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPedMetrology4.Name = "dataGridViewPedMetrology4";
            this.dataGridViewPedMetrology4.AllowUserToAddRows = false;
            this.dataGridViewPedMetrology4.RowHeadersVisible = false;
            this.dataGridViewPedMetrology4.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPedMetrology4.Columns.Add(this.columnPedMetrology4Sensor);
            this.columnPedMetrology4Sensor.HeaderText = "Sensor";
            this.columnPedMetrology4Sensor.Name = "Sensor";
            this.dataGridViewPedMetrology4.Columns.Add(this.columnPedMetrology4Name);
            this.columnPedMetrology4Name.HeaderText = "Name";
            this.columnPedMetrology4Name.Name = "Name";
            this.dataGridViewPedMetrology4.Columns.Add(this.columnPedMetrology4Value);
            this.columnPedMetrology4Value.HeaderText = "Value";
            this.columnPedMetrology4Value.Name = "Value";
            this.dataGridViewPedMetrology4.Columns.Add(this.columnPedMetrology4Error);
            this.columnPedMetrology4Error.HeaderText = "Error";
            this.columnPedMetrology4Error.Name = "Error";
            this.dataGridViewPedMetrology4.Columns.Add(this.columnPedMetrology4Source);
            this.columnPedMetrology4Source.HeaderText = "Source";
            this.columnPedMetrology4Source.Name = "Source";
            this.dataGridViewPedMetrology4.Columns.Add(this.columnPedMetrology4Zone);
            this.columnPedMetrology4Zone.HeaderText = "Zone";
            this.columnPedMetrology4Zone.Name = "Zone";
            this.dataGridViewPedMetrology4.Columns.Add(this.columnPedMetrology4Instance);
            this.columnPedMetrology4Instance.HeaderText = "Instance";
            this.columnPedMetrology4Instance.Name = "Instance";
            this.dataGridViewPedMetrology4.Columns.Add(this.columnPedMetrology4NewSource);
            this.columnPedMetrology4NewSource.HeaderText = "New Source";
            this.columnPedMetrology4NewSource.Name = "NewSource";
            this.dataGridViewPedMetrology4.Columns.Add(this.columnPedMetrology4NewZone);
            this.columnPedMetrology4NewZone.HeaderText = "New Zone";
            this.columnPedMetrology4NewZone.Name = "NewZone";
            this.dataGridViewPedMetrology4.Columns.Add(this.columnPedMetrology4NewInstance);
            this.columnPedMetrology4NewInstance.HeaderText = "New Instance";
            this.columnPedMetrology4NewInstance.Name = "NewInstance";
            this.dataGridViewPedMetrology4.Columns.Add(this.columnPedMetrology4RemoteDevice);
            this.columnPedMetrology4RemoteDevice.HeaderText = "Remote Device";
            this.columnPedMetrology4RemoteDevice.Name = "RemoteDevice";
            this.dataGridViewPedMetrology4.Columns.Add(this.columnPedMetrology4X);
            this.columnPedMetrology4X.HeaderText = "X";
            this.columnPedMetrology4X.Name = "X";
            this.dataGridViewPedMetrology4.Columns.Add(this.columnPedMetrology4Y);
            this.columnPedMetrology4Y.HeaderText = "Y";
            this.columnPedMetrology4Y.Name = "Y";
            this.tableLayoutPanelPedMetrology.Controls.Add(this.dataGridViewPedMetrology5, 0, 1);
            this.dataGridViewPedMetrology5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPedMetrology5.Name = "dataGridViewPedMetrology5";
            this.dataGridViewPedMetrology5.AllowUserToAddRows = false;
            this.dataGridViewPedMetrology5.RowHeadersVisible = false;
            this.dataGridViewPedMetrology5.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPedMetrology5.Columns.Add(this.columnPedMetrology5Sensor);
            this.columnPedMetrology5Sensor.HeaderText = "Sensor";
            this.columnPedMetrology5Sensor.Name = "Sensor";
            this.dataGridViewPedMetrology5.Columns.Add(this.columnPedMetrology5Name);
            this.columnPedMetrology5Name.HeaderText = "Name";
            this.columnPedMetrology5Name.Name = "Name";
            this.dataGridViewPedMetrology5.Columns.Add(this.columnPedMetrology5Value);
            this.columnPedMetrology5Value.HeaderText = "Value";
            this.columnPedMetrology5Value.Name = "Value";
            this.dataGridViewPedMetrology5.Columns.Add(this.columnPedMetrology5Error);
            this.columnPedMetrology5Error.HeaderText = "Error";
            this.columnPedMetrology5Error.Name = "Error";
            this.dataGridViewPedMetrology5.Columns.Add(this.columnPedMetrology5Source);
            this.columnPedMetrology5Source.HeaderText = "Source";
            this.columnPedMetrology5Source.Name = "Source";
            this.dataGridViewPedMetrology5.Columns.Add(this.columnPedMetrology5Zone);
            this.columnPedMetrology5Zone.HeaderText = "Zone";
            this.columnPedMetrology5Zone.Name = "Zone";
            this.dataGridViewPedMetrology5.Columns.Add(this.columnPedMetrology5Instance);
            this.columnPedMetrology5Instance.HeaderText = "Instance";
            this.columnPedMetrology5Instance.Name = "Instance";
            this.dataGridViewPedMetrology5.Columns.Add(this.columnPedMetrology5NewSource);
            this.columnPedMetrology5NewSource.HeaderText = "New Source";
            this.columnPedMetrology5NewSource.Name = "NewSource";
            this.dataGridViewPedMetrology5.Columns.Add(this.columnPedMetrology5NewZone);
            this.columnPedMetrology5NewZone.HeaderText = "New Zone";
            this.columnPedMetrology5NewZone.Name = "NewZone";
            this.dataGridViewPedMetrology5.Columns.Add(this.columnPedMetrology5NewInstance);
            this.columnPedMetrology5NewInstance.HeaderText = "New Instance";
            this.columnPedMetrology5NewInstance.Name = "NewInstance";
            this.dataGridViewPedMetrology5.Columns.Add(this.columnPedMetrology5RemoteDevice);
            this.columnPedMetrology5RemoteDevice.HeaderText = "Remote Device";
            this.columnPedMetrology5RemoteDevice.Name = "RemoteDevice";
            this.dataGridViewPedMetrology5.Columns.Add(this.columnPedMetrology5X);
            this.columnPedMetrology5X.HeaderText = "X";
            this.columnPedMetrology5X.Name = "X";
            this.dataGridViewPedMetrology5.Columns.Add(this.columnPedMetrology5Y);
            this.columnPedMetrology5Y.HeaderText = "Y";
            this.columnPedMetrology5Y.Name = "Y";
            this.tableLayoutPanelPedMetrology.Controls.Add(this.dataGridViewPedMetrology6, 1, 1);
            this.dataGridViewPedMetrology6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPedMetrology6.Name = "dataGridViewPedMetrology6";
            this.dataGridViewPedMetrology6.AllowUserToAddRows = false;
            this.dataGridViewPedMetrology6.RowHeadersVisible = false;
            this.dataGridViewPedMetrology6.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPedMetrology6.Columns.Add(this.columnPedMetrology6Sensor);
            this.columnPedMetrology6Sensor.HeaderText = "Sensor";
            this.columnPedMetrology6Sensor.Name = "Sensor";
            this.dataGridViewPedMetrology6.Columns.Add(this.columnPedMetrology6Name);
            this.columnPedMetrology6Name.HeaderText = "Name";
            this.columnPedMetrology6Name.Name = "Name";
            this.dataGridViewPedMetrology6.Columns.Add(this.columnPedMetrology6Value);
            this.columnPedMetrology6Value.HeaderText = "Value";
            this.columnPedMetrology6Value.Name = "Value";
            this.dataGridViewPedMetrology6.Columns.Add(this.columnPedMetrology6Error);
            this.columnPedMetrology6Error.HeaderText = "Error";
            this.columnPedMetrology6Error.Name = "Error";
            this.dataGridViewPedMetrology6.Columns.Add(this.columnPedMetrology6Source);
            this.columnPedMetrology6Source.HeaderText = "Source";
            this.columnPedMetrology6Source.Name = "Source";
            this.dataGridViewPedMetrology6.Columns.Add(this.columnPedMetrology6Zone);
            this.columnPedMetrology6Zone.HeaderText = "Zone";
            this.columnPedMetrology6Zone.Name = "Zone";
            this.dataGridViewPedMetrology6.Columns.Add(this.columnPedMetrology6Instance);
            this.columnPedMetrology6Instance.HeaderText = "Instance";
            this.columnPedMetrology6Instance.Name = "Instance";
            this.dataGridViewPedMetrology6.Columns.Add(this.columnPedMetrology6NewSource);
            this.columnPedMetrology6NewSource.HeaderText = "New Source";
            this.columnPedMetrology6NewSource.Name = "NewSource";
            this.dataGridViewPedMetrology6.Columns.Add(this.columnPedMetrology6NewZone);
            this.columnPedMetrology6NewZone.HeaderText = "New Zone";
            this.columnPedMetrology6NewZone.Name = "NewZone";
            this.dataGridViewPedMetrology6.Columns.Add(this.columnPedMetrology6NewInstance);
            this.columnPedMetrology6NewInstance.HeaderText = "New Instance";
            this.columnPedMetrology6NewInstance.Name = "NewInstance";
            this.dataGridViewPedMetrology6.Columns.Add(this.columnPedMetrology6RemoteDevice);
            this.columnPedMetrology6RemoteDevice.HeaderText = "Remote Device";
            this.columnPedMetrology6RemoteDevice.Name = "RemoteDevice";
            this.dataGridViewPedMetrology6.Columns.Add(this.columnPedMetrology6X);
            this.columnPedMetrology6X.HeaderText = "X";
            this.columnPedMetrology6X.Name = "X";
            this.dataGridViewPedMetrology6.Columns.Add(this.columnPedMetrology6Y);
            this.columnPedMetrology6Y.HeaderText = "Y";
            this.columnPedMetrology6Y.Name = "Y";
            this.tableLayoutPanelPedMetrology.Controls.Add(this.dataGridViewPedMetrics, 2, 1);
            this.dataGridViewPedMetrics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPedMetrics.Name = "dataGridViewPedMetrics";
            this.dataGridViewPedMetrics.AllowUserToAddRows = false;
            this.dataGridViewPedMetrics.RowHeadersVisible = false;
            this.dataGridViewPedMetrics.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPedMetrics.Columns.Add(this.columnPedMetricsItem);
            this.columnPedMetricsItem.HeaderText = "Item";
            this.columnPedMetricsItem.Name = "Item";
            this.dataGridViewPedMetrics.Columns.Add(this.columnPedMetricsGroup1);
            this.columnPedMetricsGroup1.HeaderText = "Group 1";
            this.columnPedMetricsGroup1.Name = "Group1";
            this.dataGridViewPedMetrics.Columns.Add(this.columnPedMetricsGroup2);
            this.columnPedMetricsGroup2.HeaderText = "Group 2";
            this.columnPedMetricsGroup2.Name = "Group2";
            this.dataGridViewPedMetrics.Columns.Add(this.columnPedMetricsGroup3);
            this.columnPedMetricsGroup3.HeaderText = "Group 3";
            this.columnPedMetricsGroup3.Name = "Group3";
            this.dataGridViewPedMetrics.Columns.Add(this.columnPedMetricsGroup4);
            this.columnPedMetricsGroup4.HeaderText = "Group 4";
            this.columnPedMetricsGroup4.Name = "Group4";
            this.dataGridViewPedMetrics.Columns.Add(this.columnPedMetricsGroup5);
            this.columnPedMetricsGroup5.HeaderText = "Group 5";
            this.columnPedMetricsGroup5.Name = "Group5";
            this.dataGridViewPedMetrics.Columns.Add(this.columnPedMetricsGroup6);
            this.columnPedMetricsGroup6.HeaderText = "Group 6";
            this.columnPedMetricsGroup6.Name = "Group6";
            this.tableLayoutPanelPedMetrology.Controls.Add(this.chartPedMetrology, 3, 1);
            this.chartPedMetrology.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartPedMetrology.Name = "chartPedMetrology";
            this.chartPedMetrology.ChartAreas.Add(new System.Windows.Forms.DataVisualization.Charting.ChartArea("chartAreaPedMetrology"));
            this.chartPedMetrology.Legends.Add(new System.Windows.Forms.DataVisualization.Charting.Legend("legendPedMetrology"));
            // 
            // tabPagePedProtection
            // 
            this.tabPagePedProtection.Controls.Add(this.tableLayoutPanelPedProtection);
            this.tabPagePedProtection.Controls.Add(this.flowLayoutPanelPedProtection);
            this.tabPagePedProtection.Name = "tabPagePedProtection";
            this.tabPagePedProtection.TabIndex = 7;
            this.tabPagePedProtection.Text = "Protection";
            this.flowLayoutPanelPedProtection.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanelPedProtection.Height = 30;
            this.flowLayoutPanelPedProtection.Name = "flowLayoutPanelPedProtection";
            this.flowLayoutPanelPedProtection.Controls.Add(this.buttonPedWriteProtection);
            this.buttonPedWriteProtection.AutoSize = true;
            this.buttonPedWriteProtection.Name = "buttonPedWriteProtection";
            this.buttonPedWriteProtection.Text = "Write";
            this.buttonPedWriteProtection.Click += new System.EventHandler(this.buttonPedWriteProtection_Click);
            this.flowLayoutPanelPedProtection.Controls.Add(this.buttonPedClearProtection);
            this.buttonPedClearProtection.AutoSize = true;
            this.buttonPedClearProtection.Name = "buttonPedClearProtection";
            this.buttonPedClearProtection.Text = "Clear Changes";
            this.buttonPedClearProtection.Click += new System.EventHandler(this.buttonPedClearProtection_Click);
            this.flowLayoutPanelPedProtection.Controls.Add(this.buttonPedFaultLog);
            this.buttonPedFaultLog.AutoSize = true;
            this.buttonPedFaultLog.Name = "buttonPedFaultLog";
            this.buttonPedFaultLog.Text = "View Fault Log";
            this.buttonPedFaultLog.Click += new System.EventHandler(this.buttonPedFaultLog_Click);
            // the protection grid's page sets the width of its first column itself (1030 or 1160)
            this.tableLayoutPanelPedProtection.ColumnCount = 4;
            this.tableLayoutPanelPedProtection.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1030F));
            this.tableLayoutPanelPedProtection.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanelPedProtection.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanelPedProtection.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanelPedProtection.RowCount = 2;
            this.tableLayoutPanelPedProtection.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelPedProtection.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelPedProtection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelPedProtection.Name = "tableLayoutPanelPedProtection";
            this.tableLayoutPanelPedProtection.Controls.Add(this.dataGridViewPedProtection, 0, 0);
            this.tableLayoutPanelPedProtection.SetRowSpan(this.dataGridViewPedProtection, 2);
            this.dataGridViewPedProtection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPedProtection.Name = "dataGridViewPedProtection";
            this.dataGridViewPedProtection.AllowUserToAddRows = false;
            this.dataGridViewPedProtection.RowHeadersVisible = false;
            this.dataGridViewPedProtection.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPedProtection.Columns.Add(this.columnPedProtectionName);
            this.columnPedProtectionName.HeaderText = "Name";
            this.columnPedProtectionName.Name = "Name";
            this.dataGridViewPedProtection.Columns.Add(this.columnPedProtectionStatus);
            this.columnPedProtectionStatus.HeaderText = "Status";
            this.columnPedProtectionStatus.Name = "Status";
            this.dataGridViewPedProtection.Columns.Add(this.columnPedProtectionValue);
            this.columnPedProtectionValue.HeaderText = "Value";
            this.columnPedProtectionValue.Name = "Value";
            this.dataGridViewPedProtection.Columns.Add(this.columnPedProtectionRefValue);
            this.columnPedProtectionRefValue.HeaderText = "Ref Value";
            this.columnPedProtectionRefValue.Name = "RefValue";
            this.dataGridViewPedProtection.Columns.Add(this.columnPedProtectionUnits);
            this.columnPedProtectionUnits.HeaderText = "Units";
            this.columnPedProtectionUnits.Name = "Units";
            this.dataGridViewPedProtection.Columns.Add(this.columnPedProtectionDelta);
            this.columnPedProtectionDelta.HeaderText = "Delta";
            this.columnPedProtectionDelta.Name = "Delta";
            this.dataGridViewPedProtection.Columns.Add(this.columnPedProtectionLeading);
            this.columnPedProtectionLeading.HeaderText = "Leading";
            this.columnPedProtectionLeading.Name = "Leading";
            this.dataGridViewPedProtection.Columns.Add(this.columnPedProtectionLagging);
            this.columnPedProtectionLagging.HeaderText = "Lagging";
            this.columnPedProtectionLagging.Name = "Lagging";
            this.dataGridViewPedProtection.Columns.Add(this.columnPedProtectionMax);
            this.columnPedProtectionMax.HeaderText = "Max";
            this.columnPedProtectionMax.Name = "Max";
            this.dataGridViewPedProtection.Columns.Add(this.columnPedProtectionMin);
            this.columnPedProtectionMin.HeaderText = "Min";
            this.columnPedProtectionMin.Name = "Min";
            this.dataGridViewPedProtection.Columns.Add(this.columnPedProtectionDelay);
            this.columnPedProtectionDelay.HeaderText = "Delay";
            this.columnPedProtectionDelay.Name = "Delay";
            this.dataGridViewPedProtection.Columns.Add(this.columnPedProtectionWarningHigh);
            this.columnPedProtectionWarningHigh.HeaderText = "Warning High";
            this.columnPedProtectionWarningHigh.Name = "WarningHigh";
            this.dataGridViewPedProtection.Columns.Add(this.columnPedProtectionWarningLow);
            this.columnPedProtectionWarningLow.HeaderText = "Warning Low";
            this.columnPedProtectionWarningLow.Name = "WarningLow";
            this.dataGridViewPedProtection.Columns.Add(this.columnPedProtectionRelax);
            this.columnPedProtectionRelax.HeaderText = "Relax";
            this.columnPedProtectionRelax.Name = "Relax";
            this.dataGridViewPedProtection.Columns.Add(this.columnPedProtectionOverrideState);
            this.columnPedProtectionOverrideState.HeaderText = "Override State";
            this.columnPedProtectionOverrideState.Name = "OverrideState";
            this.dataGridViewPedProtection.Columns.Add(this.columnPedProtectionOverrideCommand);
            this.columnPedProtectionOverrideCommand.HeaderText = "Override Command";
            this.columnPedProtectionOverrideCommand.Name = "OverrideCommand";
            this.tableLayoutPanelPedProtection.Controls.Add(this.chartPedZoneToZone, 1, 0);
            this.chartPedZoneToZone.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartPedZoneToZone.Name = "chartPedZoneToZone";
            this.chartPedZoneToZone.ChartAreas.Add(new System.Windows.Forms.DataVisualization.Charting.ChartArea("chartAreaPedZoneToZone"));
            this.chartPedZoneToZone.Legends.Add(new System.Windows.Forms.DataVisualization.Charting.Legend("legendPedZoneToZone"));
            this.tableLayoutPanelPedProtection.Controls.Add(this.chartPedZoneToTc, 2, 0);
            this.chartPedZoneToTc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartPedZoneToTc.Name = "chartPedZoneToTc";
            this.chartPedZoneToTc.ChartAreas.Add(new System.Windows.Forms.DataVisualization.Charting.ChartArea("chartAreaPedZoneToTc"));
            this.chartPedZoneToTc.Legends.Add(new System.Windows.Forms.DataVisualization.Charting.Legend("legendPedZoneToTc"));
            this.tableLayoutPanelPedProtection.Controls.Add(this.chartPedRate, 3, 0);
            this.chartPedRate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartPedRate.Name = "chartPedRate";
            this.chartPedRate.ChartAreas.Add(new System.Windows.Forms.DataVisualization.Charting.ChartArea("chartAreaPedRate"));
            this.chartPedRate.Legends.Add(new System.Windows.Forms.DataVisualization.Charting.Legend("legendPedRate"));
            this.tableLayoutPanelPedProtection.Controls.Add(this.chartPedLoadVoltage, 1, 1);
            this.chartPedLoadVoltage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartPedLoadVoltage.Name = "chartPedLoadVoltage";
            this.chartPedLoadVoltage.ChartAreas.Add(new System.Windows.Forms.DataVisualization.Charting.ChartArea("chartAreaPedLoadVoltage"));
            this.chartPedLoadVoltage.Legends.Add(new System.Windows.Forms.DataVisualization.Charting.Legend("legendPedLoadVoltage"));
            this.tableLayoutPanelPedProtection.Controls.Add(this.chartPedOverCurrent, 2, 1);
            this.chartPedOverCurrent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartPedOverCurrent.Name = "chartPedOverCurrent";
            this.chartPedOverCurrent.ChartAreas.Add(new System.Windows.Forms.DataVisualization.Charting.ChartArea("chartAreaPedOverCurrent"));
            this.chartPedOverCurrent.Legends.Add(new System.Windows.Forms.DataVisualization.Charting.Legend("legendPedOverCurrent"));
            this.tableLayoutPanelPedProtection.Controls.Add(this.chartPedHeatsink, 3, 1);
            this.chartPedHeatsink.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartPedHeatsink.Name = "chartPedHeatsink";
            this.chartPedHeatsink.ChartAreas.Add(new System.Windows.Forms.DataVisualization.Charting.ChartArea("chartAreaPedHeatsink"));
            this.chartPedHeatsink.Legends.Add(new System.Windows.Forms.DataVisualization.Charting.Legend("legendPedHeatsink"));
            // 
            // tabPagePedFaults
            // 
            this.tabPagePedFaults.Controls.Add(this.tableLayoutPanelPedFaults);
            this.tabPagePedFaults.Controls.Add(this.flowLayoutPanelPedFaults);
            this.tabPagePedFaults.Name = "tabPagePedFaults";
            this.tabPagePedFaults.TabIndex = 8;
            this.tabPagePedFaults.Text = "Faults";
            this.flowLayoutPanelPedFaults.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanelPedFaults.Height = 30;
            this.flowLayoutPanelPedFaults.Name = "flowLayoutPanelPedFaults";
            this.flowLayoutPanelPedFaults.Controls.Add(this.buttonPedWriteFaults);
            this.buttonPedWriteFaults.AutoSize = true;
            this.buttonPedWriteFaults.Name = "buttonPedWriteFaults";
            this.buttonPedWriteFaults.Text = "Write";
            this.buttonPedWriteFaults.Click += new System.EventHandler(this.buttonPedWriteFaults_Click);
            this.flowLayoutPanelPedFaults.Controls.Add(this.buttonPedClearFaults2);
            this.buttonPedClearFaults2.AutoSize = true;
            this.buttonPedClearFaults2.Name = "buttonPedClearFaults2";
            this.buttonPedClearFaults2.Text = "Clear Faults";
            this.buttonPedClearFaults2.Click += new System.EventHandler(this.buttonPedClearFaults2_Click);
            this.tableLayoutPanelPedFaults.ColumnCount = 3;
            this.tableLayoutPanelPedFaults.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 34F));
            this.tableLayoutPanelPedFaults.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.tableLayoutPanelPedFaults.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.tableLayoutPanelPedFaults.RowCount = 1;
            this.tableLayoutPanelPedFaults.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelPedFaults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelPedFaults.Name = "tableLayoutPanelPedFaults";
            this.tableLayoutPanelPedFaults.Controls.Add(this.dataGridViewPedMitigation, 0, 0);
            this.dataGridViewPedMitigation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPedMitigation.Name = "dataGridViewPedMitigation";
            this.dataGridViewPedMitigation.AllowUserToAddRows = false;
            this.dataGridViewPedMitigation.RowHeadersVisible = false;
            this.dataGridViewPedMitigation.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPedMitigation.Columns.Add(this.columnPedMitigationCondition);
            this.columnPedMitigationCondition.HeaderText = "Condition";
            this.columnPedMitigationCondition.Name = "Condition";
            this.dataGridViewPedMitigation.Columns.Add(this.columnPedMitigationLimit);
            this.columnPedMitigationLimit.HeaderText = "Limit";
            this.columnPedMitigationLimit.Name = "Limit";
            this.dataGridViewPedMitigation.Columns.Add(this.columnPedMitigationUnits);
            this.columnPedMitigationUnits.HeaderText = "Units";
            this.columnPedMitigationUnits.Name = "Units";
            this.dataGridViewPedMitigation.Columns.Add(this.columnPedMitigationValue);
            this.columnPedMitigationValue.HeaderText = "Value";
            this.columnPedMitigationValue.Name = "Value";
            this.dataGridViewPedMitigation.Columns.Add(this.columnPedMitigationNewLimit);
            this.columnPedMitigationNewLimit.HeaderText = "New Limit";
            this.columnPedMitigationNewLimit.Name = "NewLimit";
            this.dataGridViewPedMitigation.Columns.Add(this.columnPedMitigationDelay);
            this.columnPedMitigationDelay.HeaderText = "Delay";
            this.columnPedMitigationDelay.Name = "Delay";
            this.dataGridViewPedMitigation.Columns.Add(this.columnPedMitigationNewDelay);
            this.columnPedMitigationNewDelay.HeaderText = "New Delay";
            this.columnPedMitigationNewDelay.Name = "NewDelay";
            this.tableLayoutPanelPedFaults.Controls.Add(this.dataGridViewPedFaults, 1, 0);
            this.dataGridViewPedFaults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPedFaults.Name = "dataGridViewPedFaults";
            this.dataGridViewPedFaults.AllowUserToAddRows = false;
            this.dataGridViewPedFaults.RowHeadersVisible = false;
            this.dataGridViewPedFaults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPedFaults.Columns.Add(this.columnPedFaultsCondition);
            this.columnPedFaultsCondition.HeaderText = "Condition";
            this.columnPedFaultsCondition.Name = "Condition";
            this.dataGridViewPedFaults.Columns.Add(this.columnPedFaultsLimit);
            this.columnPedFaultsLimit.HeaderText = "Limit";
            this.columnPedFaultsLimit.Name = "Limit";
            this.dataGridViewPedFaults.Columns.Add(this.columnPedFaultsUnits);
            this.columnPedFaultsUnits.HeaderText = "Units";
            this.columnPedFaultsUnits.Name = "Units";
            this.dataGridViewPedFaults.Columns.Add(this.columnPedFaultsValue);
            this.columnPedFaultsValue.HeaderText = "Value";
            this.columnPedFaultsValue.Name = "Value";
            this.dataGridViewPedFaults.Columns.Add(this.columnPedFaultsNewLimit);
            this.columnPedFaultsNewLimit.HeaderText = "New Limit";
            this.columnPedFaultsNewLimit.Name = "NewLimit";
            this.dataGridViewPedFaults.Columns.Add(this.columnPedFaultsDelay);
            this.columnPedFaultsDelay.HeaderText = "Delay";
            this.columnPedFaultsDelay.Name = "Delay";
            this.dataGridViewPedFaults.Columns.Add(this.columnPedFaultsNewDelay);
            this.columnPedFaultsNewDelay.HeaderText = "New Delay";
            this.columnPedFaultsNewDelay.Name = "NewDelay";
            this.tableLayoutPanelPedFaults.Controls.Add(this.dataGridViewPedReadings, 2, 0);
            this.dataGridViewPedReadings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPedReadings.Name = "dataGridViewPedReadings";
            this.dataGridViewPedReadings.AllowUserToAddRows = false;
            this.dataGridViewPedReadings.RowHeadersVisible = false;
            this.dataGridViewPedReadings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPedReadings.Columns.Add(this.columnPedReadingsCondition);
            this.columnPedReadingsCondition.HeaderText = "Condition";
            this.columnPedReadingsCondition.Name = "Condition";
            this.dataGridViewPedReadings.Columns.Add(this.columnPedReadingsLimit);
            this.columnPedReadingsLimit.HeaderText = "Limit";
            this.columnPedReadingsLimit.Name = "Limit";
            this.dataGridViewPedReadings.Columns.Add(this.columnPedReadingsUnits);
            this.columnPedReadingsUnits.HeaderText = "Units";
            this.columnPedReadingsUnits.Name = "Units";
            this.dataGridViewPedReadings.Columns.Add(this.columnPedReadingsValue);
            this.columnPedReadingsValue.HeaderText = "Value";
            this.columnPedReadingsValue.Name = "Value";
            this.dataGridViewPedReadings.Columns.Add(this.columnPedReadingsNewLimit);
            this.columnPedReadingsNewLimit.HeaderText = "New Limit";
            this.columnPedReadingsNewLimit.Name = "NewLimit";
            this.dataGridViewPedReadings.Columns.Add(this.columnPedReadingsDelay);
            this.columnPedReadingsDelay.HeaderText = "Delay";
            this.columnPedReadingsDelay.Name = "Delay";
            this.dataGridViewPedReadings.Columns.Add(this.columnPedReadingsNewDelay);
            this.columnPedReadingsNewDelay.HeaderText = "New Delay";
            this.columnPedReadingsNewDelay.Name = "NewDelay";
            // 
            // tabPagePedPrints
            // 
            this.tabPagePedPrints.Controls.Add(this.tableLayoutPanelPedPrints);
            this.tabPagePedPrints.Controls.Add(this.flowLayoutPanelPedPrints);
            this.tabPagePedPrints.Name = "tabPagePedPrints";
            this.tabPagePedPrints.TabIndex = 9;
            this.tabPagePedPrints.Text = "Model PID";
            this.flowLayoutPanelPedPrints.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanelPedPrints.Height = 30;
            this.flowLayoutPanelPedPrints.Name = "flowLayoutPanelPedPrints";
            this.flowLayoutPanelPedPrints.Controls.Add(this.buttonPedSavePrints1);
            this.buttonPedSavePrints1.AutoSize = true;
            this.buttonPedSavePrints1.Name = "buttonPedSavePrints1";
            this.buttonPedSavePrints1.Text = "Save Zone 1";
            this.buttonPedSavePrints1.Click += new System.EventHandler(this.buttonPedSavePrints1_Click);
            this.flowLayoutPanelPedPrints.Controls.Add(this.buttonPedSavePrints2);
            this.buttonPedSavePrints2.AutoSize = true;
            this.buttonPedSavePrints2.Name = "buttonPedSavePrints2";
            this.buttonPedSavePrints2.Text = "Save Zone 2";
            this.buttonPedSavePrints2.Click += new System.EventHandler(this.buttonPedSavePrints2_Click);
            this.flowLayoutPanelPedPrints.Controls.Add(this.buttonPedCopyPrints12);
            this.buttonPedCopyPrints12.AutoSize = true;
            this.buttonPedCopyPrints12.Name = "buttonPedCopyPrints12";
            this.buttonPedCopyPrints12.Text = "Copy 1 > 2";
            this.buttonPedCopyPrints12.Click += new System.EventHandler(this.buttonPedCopyPrints12_Click);
            this.flowLayoutPanelPedPrints.Controls.Add(this.buttonPedCopyPrints21);
            this.buttonPedCopyPrints21.AutoSize = true;
            this.buttonPedCopyPrints21.Name = "buttonPedCopyPrints21";
            this.buttonPedCopyPrints21.Text = "Copy 2 > 1";
            this.buttonPedCopyPrints21.Click += new System.EventHandler(this.buttonPedCopyPrints21_Click);
            this.flowLayoutPanelPedPrints.Controls.Add(this.buttonPedCopyPrintsAll);
            this.buttonPedCopyPrintsAll.AutoSize = true;
            this.buttonPedCopyPrintsAll.Name = "buttonPedCopyPrintsAll";
            this.buttonPedCopyPrintsAll.Text = "Copy 1 > All";
            this.buttonPedCopyPrintsAll.Click += new System.EventHandler(this.buttonPedCopyPrintsAll_Click);
            this.tableLayoutPanelPedPrints.ColumnCount = 1;
            this.tableLayoutPanelPedPrints.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelPedPrints.RowCount = 2;
            this.tableLayoutPanelPedPrints.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelPedPrints.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelPedPrints.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelPedPrints.Name = "tableLayoutPanelPedPrints";
            this.tableLayoutPanelPedPrints.Controls.Add(this.dataGridViewPedPrints1, 0, 0);
            this.dataGridViewPedPrints1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPedPrints1.Name = "dataGridViewPedPrints1";
            this.dataGridViewPedPrints1.AllowUserToAddRows = false;
            this.dataGridViewPedPrints1.RowHeadersVisible = false;
            this.dataGridViewPedPrints1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPedPrints1.Columns.Add(this.columnPedPrints1Parameter);
            this.columnPedPrints1Parameter.HeaderText = "Parameter";
            this.columnPedPrints1Parameter.Name = "Parameter";
            this.dataGridViewPedPrints1.Columns.Add(this.columnPedPrints1Print1);
            this.columnPedPrints1Print1.HeaderText = "Print 1";
            this.columnPedPrints1Print1.Name = "Print1";
            this.dataGridViewPedPrints1.Columns.Add(this.columnPedPrints1New1);
            this.columnPedPrints1New1.HeaderText = "New 1";
            this.columnPedPrints1New1.Name = "New1";
            this.dataGridViewPedPrints1.Columns.Add(this.columnPedPrints1Print2);
            this.columnPedPrints1Print2.HeaderText = "Print 2";
            this.columnPedPrints1Print2.Name = "Print2";
            this.dataGridViewPedPrints1.Columns.Add(this.columnPedPrints1New2);
            this.columnPedPrints1New2.HeaderText = "New 2";
            this.columnPedPrints1New2.Name = "New2";
            this.dataGridViewPedPrints1.Columns.Add(this.columnPedPrints1Print3);
            this.columnPedPrints1Print3.HeaderText = "Print 3";
            this.columnPedPrints1Print3.Name = "Print3";
            this.dataGridViewPedPrints1.Columns.Add(this.columnPedPrints1New3);
            this.columnPedPrints1New3.HeaderText = "New 3";
            this.columnPedPrints1New3.Name = "New3";
            this.dataGridViewPedPrints1.Columns.Add(this.columnPedPrints1Print4);
            this.columnPedPrints1Print4.HeaderText = "Print 4";
            this.columnPedPrints1Print4.Name = "Print4";
            this.dataGridViewPedPrints1.Columns.Add(this.columnPedPrints1New4);
            this.columnPedPrints1New4.HeaderText = "New 4";
            this.columnPedPrints1New4.Name = "New4";
            this.dataGridViewPedPrints1.Columns.Add(this.columnPedPrints1Print5);
            this.columnPedPrints1Print5.HeaderText = "Print 5";
            this.columnPedPrints1Print5.Name = "Print5";
            this.dataGridViewPedPrints1.Columns.Add(this.columnPedPrints1New5);
            this.columnPedPrints1New5.HeaderText = "New 5";
            this.columnPedPrints1New5.Name = "New5";
            this.dataGridViewPedPrints1.Columns.Add(this.columnPedPrints1Print6);
            this.columnPedPrints1Print6.HeaderText = "Print 6";
            this.columnPedPrints1Print6.Name = "Print6";
            this.dataGridViewPedPrints1.Columns.Add(this.columnPedPrints1New6);
            this.columnPedPrints1New6.HeaderText = "New 6";
            this.columnPedPrints1New6.Name = "New6";
            this.dataGridViewPedPrints1.Columns.Add(this.columnPedPrints1Print7);
            this.columnPedPrints1Print7.HeaderText = "Print 7";
            this.columnPedPrints1Print7.Name = "Print7";
            this.dataGridViewPedPrints1.Columns.Add(this.columnPedPrints1New7);
            this.columnPedPrints1New7.HeaderText = "New 7";
            this.columnPedPrints1New7.Name = "New7";
            this.dataGridViewPedPrints1.Columns.Add(this.columnPedPrints1Print8);
            this.columnPedPrints1Print8.HeaderText = "Print 8";
            this.columnPedPrints1Print8.Name = "Print8";
            this.dataGridViewPedPrints1.Columns.Add(this.columnPedPrints1New8);
            this.columnPedPrints1New8.HeaderText = "New 8";
            this.columnPedPrints1New8.Name = "New8";
            this.tableLayoutPanelPedPrints.Controls.Add(this.dataGridViewPedPrints2, 0, 1);
            this.dataGridViewPedPrints2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPedPrints2.Name = "dataGridViewPedPrints2";
            this.dataGridViewPedPrints2.AllowUserToAddRows = false;
            this.dataGridViewPedPrints2.RowHeadersVisible = false;
            this.dataGridViewPedPrints2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPedPrints2.Columns.Add(this.columnPedPrints2Parameter);
            this.columnPedPrints2Parameter.HeaderText = "Parameter";
            this.columnPedPrints2Parameter.Name = "Parameter";
            this.dataGridViewPedPrints2.Columns.Add(this.columnPedPrints2Print1);
            this.columnPedPrints2Print1.HeaderText = "Print 1";
            this.columnPedPrints2Print1.Name = "Print1";
            this.dataGridViewPedPrints2.Columns.Add(this.columnPedPrints2New1);
            this.columnPedPrints2New1.HeaderText = "New 1";
            this.columnPedPrints2New1.Name = "New1";
            this.dataGridViewPedPrints2.Columns.Add(this.columnPedPrints2Print2);
            this.columnPedPrints2Print2.HeaderText = "Print 2";
            this.columnPedPrints2Print2.Name = "Print2";
            this.dataGridViewPedPrints2.Columns.Add(this.columnPedPrints2New2);
            this.columnPedPrints2New2.HeaderText = "New 2";
            this.columnPedPrints2New2.Name = "New2";
            this.dataGridViewPedPrints2.Columns.Add(this.columnPedPrints2Print3);
            this.columnPedPrints2Print3.HeaderText = "Print 3";
            this.columnPedPrints2Print3.Name = "Print3";
            this.dataGridViewPedPrints2.Columns.Add(this.columnPedPrints2New3);
            this.columnPedPrints2New3.HeaderText = "New 3";
            this.columnPedPrints2New3.Name = "New3";
            this.dataGridViewPedPrints2.Columns.Add(this.columnPedPrints2Print4);
            this.columnPedPrints2Print4.HeaderText = "Print 4";
            this.columnPedPrints2Print4.Name = "Print4";
            this.dataGridViewPedPrints2.Columns.Add(this.columnPedPrints2New4);
            this.columnPedPrints2New4.HeaderText = "New 4";
            this.columnPedPrints2New4.Name = "New4";
            this.dataGridViewPedPrints2.Columns.Add(this.columnPedPrints2Print5);
            this.columnPedPrints2Print5.HeaderText = "Print 5";
            this.columnPedPrints2Print5.Name = "Print5";
            this.dataGridViewPedPrints2.Columns.Add(this.columnPedPrints2New5);
            this.columnPedPrints2New5.HeaderText = "New 5";
            this.columnPedPrints2New5.Name = "New5";
            this.dataGridViewPedPrints2.Columns.Add(this.columnPedPrints2Print6);
            this.columnPedPrints2Print6.HeaderText = "Print 6";
            this.columnPedPrints2Print6.Name = "Print6";
            this.dataGridViewPedPrints2.Columns.Add(this.columnPedPrints2New6);
            this.columnPedPrints2New6.HeaderText = "New 6";
            this.columnPedPrints2New6.Name = "New6";
            this.dataGridViewPedPrints2.Columns.Add(this.columnPedPrints2Print7);
            this.columnPedPrints2Print7.HeaderText = "Print 7";
            this.columnPedPrints2Print7.Name = "Print7";
            this.dataGridViewPedPrints2.Columns.Add(this.columnPedPrints2New7);
            this.columnPedPrints2New7.HeaderText = "New 7";
            this.columnPedPrints2New7.Name = "New7";
            this.dataGridViewPedPrints2.Columns.Add(this.columnPedPrints2Print8);
            this.columnPedPrints2Print8.HeaderText = "Print 8";
            this.columnPedPrints2Print8.Name = "Print8";
            this.dataGridViewPedPrints2.Columns.Add(this.columnPedPrints2New8);
            this.columnPedPrints2New8.HeaderText = "New 8";
            this.columnPedPrints2New8.Name = "New8";
            // 
            // tabPagePedRtoT
            // 
            this.tabPagePedRtoT.Controls.Add(this.tableLayoutPanelPedRtoT);
            this.tabPagePedRtoT.Controls.Add(this.flowLayoutPanelPedRtoT);
            this.tabPagePedRtoT.Name = "tabPagePedRtoT";
            this.tabPagePedRtoT.TabIndex = 10;
            this.tabPagePedRtoT.Text = "R-to-T";
            this.flowLayoutPanelPedRtoT.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanelPedRtoT.Height = 30;
            this.flowLayoutPanelPedRtoT.Name = "flowLayoutPanelPedRtoT";
            this.flowLayoutPanelPedRtoT.Controls.Add(this.buttonPedReadRtoT1);
            this.buttonPedReadRtoT1.AutoSize = true;
            this.buttonPedReadRtoT1.Name = "buttonPedReadRtoT1";
            this.buttonPedReadRtoT1.Text = "Read Zone 1";
            this.buttonPedReadRtoT1.Click += new System.EventHandler(this.buttonPedReadRtoT1_Click);
            this.flowLayoutPanelPedRtoT.Controls.Add(this.buttonPedReadRtoT2);
            this.buttonPedReadRtoT2.AutoSize = true;
            this.buttonPedReadRtoT2.Name = "buttonPedReadRtoT2";
            this.buttonPedReadRtoT2.Text = "Read Zone 2";
            this.buttonPedReadRtoT2.Click += new System.EventHandler(this.buttonPedReadRtoT2_Click);
            this.flowLayoutPanelPedRtoT.Controls.Add(this.buttonPedWriteRtoT1);
            this.buttonPedWriteRtoT1.AutoSize = true;
            this.buttonPedWriteRtoT1.Name = "buttonPedWriteRtoT1";
            this.buttonPedWriteRtoT1.Text = "Write Zone 1";
            this.buttonPedWriteRtoT1.Click += new System.EventHandler(this.buttonPedWriteRtoT1_Click);
            this.flowLayoutPanelPedRtoT.Controls.Add(this.buttonPedWriteRtoT2);
            this.buttonPedWriteRtoT2.AutoSize = true;
            this.buttonPedWriteRtoT2.Name = "buttonPedWriteRtoT2";
            this.buttonPedWriteRtoT2.Text = "Write Zone 2";
            this.buttonPedWriteRtoT2.Click += new System.EventHandler(this.buttonPedWriteRtoT2_Click);
            this.flowLayoutPanelPedRtoT.Controls.Add(this.buttonPedWriteTcr1);
            this.buttonPedWriteTcr1.AutoSize = true;
            this.buttonPedWriteTcr1.Name = "buttonPedWriteTcr1";
            this.buttonPedWriteTcr1.Text = "Write TCR 1";
            this.buttonPedWriteTcr1.Click += new System.EventHandler(this.buttonPedWriteTcr1_Click);
            this.flowLayoutPanelPedRtoT.Controls.Add(this.buttonPedWriteTcr2);
            this.buttonPedWriteTcr2.AutoSize = true;
            this.buttonPedWriteTcr2.Name = "buttonPedWriteTcr2";
            this.buttonPedWriteTcr2.Text = "Write TCR 2";
            this.buttonPedWriteTcr2.Click += new System.EventHandler(this.buttonPedWriteTcr2_Click);
            this.flowLayoutPanelPedRtoT.Controls.Add(this.buttonPedNewCurve1);
            this.buttonPedNewCurve1.AutoSize = true;
            this.buttonPedNewCurve1.Name = "buttonPedNewCurve1";
            this.buttonPedNewCurve1.Text = "New Curve 1";
            this.buttonPedNewCurve1.Click += new System.EventHandler(this.buttonPedNewCurve1_Click);
            this.flowLayoutPanelPedRtoT.Controls.Add(this.buttonPedNewCurve2);
            this.buttonPedNewCurve2.AutoSize = true;
            this.buttonPedNewCurve2.Name = "buttonPedNewCurve2";
            this.buttonPedNewCurve2.Text = "New Curve 2";
            this.buttonPedNewCurve2.Click += new System.EventHandler(this.buttonPedNewCurve2_Click);
            this.tableLayoutPanelPedRtoT.ColumnCount = 4;
            this.tableLayoutPanelPedRtoT.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 34F));
            this.tableLayoutPanelPedRtoT.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 24F));
            this.tableLayoutPanelPedRtoT.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 21F));
            this.tableLayoutPanelPedRtoT.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 21F));
            this.tableLayoutPanelPedRtoT.RowCount = 3;
            this.tableLayoutPanelPedRtoT.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tableLayoutPanelPedRtoT.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tableLayoutPanelPedRtoT.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanelPedRtoT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelPedRtoT.Name = "tableLayoutPanelPedRtoT";
            this.tableLayoutPanelPedRtoT.Controls.Add(this.dataGridViewPedRtoT1, 0, 0);
            this.dataGridViewPedRtoT1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPedRtoT1.Name = "dataGridViewPedRtoT1";
            this.dataGridViewPedRtoT1.AllowUserToAddRows = false;
            this.dataGridViewPedRtoT1.RowHeadersVisible = false;
            this.dataGridViewPedRtoT1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPedRtoT1.Columns.Add(this.columnPedRtoT1Row);
            this.columnPedRtoT1Row.HeaderText = "Row";
            this.columnPedRtoT1Row.Name = "Row";
            this.dataGridViewPedRtoT1.Columns.Add(this.columnPedRtoT1CalSP);
            this.columnPedRtoT1CalSP.HeaderText = "Cal SP";
            this.columnPedRtoT1CalSP.Name = "CalSP";
            this.dataGridViewPedRtoT1.Columns.Add(this.columnPedRtoT1Filament);
            this.columnPedRtoT1Filament.HeaderText = "Filament";
            this.columnPedRtoT1Filament.Name = "Filament";
            this.dataGridViewPedRtoT1.Columns.Add(this.columnPedRtoT1TC);
            this.columnPedRtoT1TC.HeaderText = "TC";
            this.columnPedRtoT1TC.Name = "TC";
            this.dataGridViewPedRtoT1.Columns.Add(this.columnPedRtoT1Offset);
            this.columnPedRtoT1Offset.HeaderText = "Offset";
            this.columnPedRtoT1Offset.Name = "Offset";
            this.dataGridViewPedRtoT1.Columns.Add(this.columnPedRtoT1WattageGain);
            this.columnPedRtoT1WattageGain.HeaderText = "Wattage Gain";
            this.columnPedRtoT1WattageGain.Name = "WattageGain";
            this.dataGridViewPedRtoT1.Columns.Add(this.columnPedRtoT1Time);
            this.columnPedRtoT1Time.HeaderText = "Time";
            this.columnPedRtoT1Time.Name = "Time";
            this.tableLayoutPanelPedRtoT.Controls.Add(this.dataGridViewPedRtoRo1, 1, 0);
            this.dataGridViewPedRtoRo1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPedRtoRo1.Name = "dataGridViewPedRtoRo1";
            this.dataGridViewPedRtoRo1.AllowUserToAddRows = false;
            this.dataGridViewPedRtoRo1.RowHeadersVisible = false;
            this.dataGridViewPedRtoRo1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPedRtoRo1.Columns.Add(this.columnPedRtoRo1Filament);
            this.columnPedRtoRo1Filament.HeaderText = "Filament";
            this.columnPedRtoRo1Filament.Name = "Filament";
            this.dataGridViewPedRtoRo1.Columns.Add(this.columnPedRtoRo1RRo);
            this.columnPedRtoRo1RRo.HeaderText = "R/Ro";
            this.columnPedRtoRo1RRo.Name = "R/Ro";
            this.dataGridViewPedRtoRo1.Columns.Add(this.columnPedRtoRo1R);
            this.columnPedRtoRo1R.HeaderText = "R";
            this.columnPedRtoRo1R.Name = "R";
            this.dataGridViewPedRtoRo1.Columns.Add(this.columnPedRtoRo1Ro);
            this.columnPedRtoRo1Ro.HeaderText = "Ro";
            this.columnPedRtoRo1Ro.Name = "Ro";
            this.dataGridViewPedRtoRo1.Columns.Add(this.columnPedRtoRo1PPM);
            this.columnPedRtoRo1PPM.HeaderText = "PPM";
            this.columnPedRtoRo1PPM.Name = "PPM";
            this.tableLayoutPanelPedRtoT.Controls.Add(this.dataGridViewPedTcr1, 2, 0);
            this.dataGridViewPedTcr1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPedTcr1.Name = "dataGridViewPedTcr1";
            this.dataGridViewPedTcr1.AllowUserToAddRows = false;
            this.dataGridViewPedTcr1.RowHeadersVisible = false;
            this.dataGridViewPedTcr1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPedTcr1.Columns.Add(this.columnPedTcr1Item);
            this.columnPedTcr1Item.HeaderText = "Item";
            this.columnPedTcr1Item.Name = "Item";
            this.dataGridViewPedTcr1.Columns.Add(this.columnPedTcr1Value);
            this.columnPedTcr1Value.HeaderText = "Value";
            this.columnPedTcr1Value.Name = "Value";
            this.dataGridViewPedTcr1.Columns.Add(this.columnPedTcr1Units);
            this.columnPedTcr1Units.HeaderText = "Units";
            this.columnPedTcr1Units.Name = "Units";
            this.dataGridViewPedTcr1.Columns.Add(this.columnPedTcr1New);
            this.columnPedTcr1New.HeaderText = "New";
            this.columnPedTcr1New.Name = "New";
            this.tableLayoutPanelPedRtoT.Controls.Add(this.chartPedOffset1, 3, 0);
            this.chartPedOffset1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartPedOffset1.Name = "chartPedOffset1";
            this.chartPedOffset1.ChartAreas.Add(new System.Windows.Forms.DataVisualization.Charting.ChartArea("chartAreaPedOffset1"));
            this.chartPedOffset1.Legends.Add(new System.Windows.Forms.DataVisualization.Charting.Legend("legendPedOffset1"));
            this.tableLayoutPanelPedRtoT.Controls.Add(this.dataGridViewPedRtoT2, 0, 1);
            this.dataGridViewPedRtoT2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPedRtoT2.Name = "dataGridViewPedRtoT2";
            this.dataGridViewPedRtoT2.AllowUserToAddRows = false;
            this.dataGridViewPedRtoT2.RowHeadersVisible = false;
            this.dataGridViewPedRtoT2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPedRtoT2.Columns.Add(this.columnPedRtoT2Row);
            this.columnPedRtoT2Row.HeaderText = "Row";
            this.columnPedRtoT2Row.Name = "Row";
            this.dataGridViewPedRtoT2.Columns.Add(this.columnPedRtoT2CalSP);
            this.columnPedRtoT2CalSP.HeaderText = "Cal SP";
            this.columnPedRtoT2CalSP.Name = "CalSP";
            this.dataGridViewPedRtoT2.Columns.Add(this.columnPedRtoT2Filament);
            this.columnPedRtoT2Filament.HeaderText = "Filament";
            this.columnPedRtoT2Filament.Name = "Filament";
            this.dataGridViewPedRtoT2.Columns.Add(this.columnPedRtoT2TC);
            this.columnPedRtoT2TC.HeaderText = "TC";
            this.columnPedRtoT2TC.Name = "TC";
            this.dataGridViewPedRtoT2.Columns.Add(this.columnPedRtoT2Offset);
            this.columnPedRtoT2Offset.HeaderText = "Offset";
            this.columnPedRtoT2Offset.Name = "Offset";
            this.dataGridViewPedRtoT2.Columns.Add(this.columnPedRtoT2WattageGain);
            this.columnPedRtoT2WattageGain.HeaderText = "Wattage Gain";
            this.columnPedRtoT2WattageGain.Name = "WattageGain";
            this.dataGridViewPedRtoT2.Columns.Add(this.columnPedRtoT2Time);
            this.columnPedRtoT2Time.HeaderText = "Time";
            this.columnPedRtoT2Time.Name = "Time";
            this.tableLayoutPanelPedRtoT.Controls.Add(this.dataGridViewPedRtoRo2, 1, 1);
            this.dataGridViewPedRtoRo2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPedRtoRo2.Name = "dataGridViewPedRtoRo2";
            this.dataGridViewPedRtoRo2.AllowUserToAddRows = false;
            this.dataGridViewPedRtoRo2.RowHeadersVisible = false;
            this.dataGridViewPedRtoRo2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPedRtoRo2.Columns.Add(this.columnPedRtoRo2Filament);
            this.columnPedRtoRo2Filament.HeaderText = "Filament";
            this.columnPedRtoRo2Filament.Name = "Filament";
            this.dataGridViewPedRtoRo2.Columns.Add(this.columnPedRtoRo2RRo);
            this.columnPedRtoRo2RRo.HeaderText = "R/Ro";
            this.columnPedRtoRo2RRo.Name = "R/Ro";
            this.dataGridViewPedRtoRo2.Columns.Add(this.columnPedRtoRo2R);
            this.columnPedRtoRo2R.HeaderText = "R";
            this.columnPedRtoRo2R.Name = "R";
            this.dataGridViewPedRtoRo2.Columns.Add(this.columnPedRtoRo2Ro);
            this.columnPedRtoRo2Ro.HeaderText = "Ro";
            this.columnPedRtoRo2Ro.Name = "Ro";
            this.dataGridViewPedRtoRo2.Columns.Add(this.columnPedRtoRo2PPM);
            this.columnPedRtoRo2PPM.HeaderText = "PPM";
            this.columnPedRtoRo2PPM.Name = "PPM";
            this.tableLayoutPanelPedRtoT.Controls.Add(this.dataGridViewPedTcr2, 2, 1);
            this.dataGridViewPedTcr2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPedTcr2.Name = "dataGridViewPedTcr2";
            this.dataGridViewPedTcr2.AllowUserToAddRows = false;
            this.dataGridViewPedTcr2.RowHeadersVisible = false;
            this.dataGridViewPedTcr2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPedTcr2.Columns.Add(this.columnPedTcr2Item);
            this.columnPedTcr2Item.HeaderText = "Item";
            this.columnPedTcr2Item.Name = "Item";
            this.dataGridViewPedTcr2.Columns.Add(this.columnPedTcr2Value);
            this.columnPedTcr2Value.HeaderText = "Value";
            this.columnPedTcr2Value.Name = "Value";
            this.dataGridViewPedTcr2.Columns.Add(this.columnPedTcr2Units);
            this.columnPedTcr2Units.HeaderText = "Units";
            this.columnPedTcr2Units.Name = "Units";
            this.dataGridViewPedTcr2.Columns.Add(this.columnPedTcr2New);
            this.columnPedTcr2New.HeaderText = "New";
            this.columnPedTcr2New.Name = "New";
            this.tableLayoutPanelPedRtoT.Controls.Add(this.chartPedOffset2, 3, 1);
            this.chartPedOffset2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartPedOffset2.Name = "chartPedOffset2";
            this.chartPedOffset2.ChartAreas.Add(new System.Windows.Forms.DataVisualization.Charting.ChartArea("chartAreaPedOffset2"));
            this.chartPedOffset2.Legends.Add(new System.Windows.Forms.DataVisualization.Charting.Legend("legendPedOffset2"));
            this.tableLayoutPanelPedRtoT.Controls.Add(this.chartPedRvsT, 0, 2);
            this.tableLayoutPanelPedRtoT.SetColumnSpan(this.chartPedRvsT, 2);
            this.chartPedRvsT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartPedRvsT.Name = "chartPedRvsT";
            this.chartPedRvsT.ChartAreas.Add(new System.Windows.Forms.DataVisualization.Charting.ChartArea("chartAreaPedRvsT"));
            this.chartPedRvsT.Legends.Add(new System.Windows.Forms.DataVisualization.Charting.Legend("legendPedRvsT"));
            this.tableLayoutPanelPedRtoT.Controls.Add(this.chartPedPpm, 2, 2);
            this.tableLayoutPanelPedRtoT.SetColumnSpan(this.chartPedPpm, 2);
            this.chartPedPpm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartPedPpm.Name = "chartPedPpm";
            this.chartPedPpm.ChartAreas.Add(new System.Windows.Forms.DataVisualization.Charting.ChartArea("chartAreaPedPpm"));
            this.chartPedPpm.Legends.Add(new System.Windows.Forms.DataVisualization.Charting.Legend("legendPedPpm"));
            // 
            // tabPagePedAllZones
            // 
            this.tabPagePedAllZones.Controls.Add(this.tableLayoutPanelPedAllZones);
            this.tabPagePedAllZones.Name = "tabPagePedAllZones";
            this.tabPagePedAllZones.TabIndex = 11;
            this.tabPagePedAllZones.Text = "All Zones";
            this.tableLayoutPanelPedAllZones.ColumnCount = 2;
            this.tableLayoutPanelPedAllZones.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tableLayoutPanelPedAllZones.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanelPedAllZones.RowCount = 1;
            this.tableLayoutPanelPedAllZones.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelPedAllZones.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelPedAllZones.Name = "tableLayoutPanelPedAllZones";
            this.tableLayoutPanelPedAllZones.Controls.Add(this.chartPedAllZones, 0, 0);
            this.chartPedAllZones.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartPedAllZones.Name = "chartPedAllZones";
            this.chartPedAllZones.ChartAreas.Add(new System.Windows.Forms.DataVisualization.Charting.ChartArea("chartAreaPedAllZones"));
            this.chartPedAllZones.Legends.Add(new System.Windows.Forms.DataVisualization.Charting.Legend("legendPedAllZones"));
            this.tableLayoutPanelPedAllZones.Controls.Add(this.dataGridViewPedAllZones, 1, 0);
            this.dataGridViewPedAllZones.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPedAllZones.Name = "dataGridViewPedAllZones";
            this.dataGridViewPedAllZones.AllowUserToAddRows = false;
            this.dataGridViewPedAllZones.RowHeadersVisible = false;
            this.dataGridViewPedAllZones.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPedAllZones.Columns.Add(this.columnPedAllZonesItem);
            this.columnPedAllZonesItem.HeaderText = "Item";
            this.columnPedAllZonesItem.Name = "Item";
            this.dataGridViewPedAllZones.Columns.Add(this.columnPedAllZonesValue);
            this.columnPedAllZonesValue.HeaderText = "Value";
            this.columnPedAllZonesValue.Name = "Value";
            // 
            // tabPagePedLogging
            // 
            this.tabPagePedLogging.Controls.Add(this.tableLayoutPanelPedLogging);
            this.tabPagePedLogging.Controls.Add(this.flowLayoutPanelPedLogging);
            this.tabPagePedLogging.Name = "tabPagePedLogging";
            this.tabPagePedLogging.TabIndex = 12;
            this.tabPagePedLogging.Text = "Logging";
            this.flowLayoutPanelPedLogging.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanelPedLogging.Height = 30;
            this.flowLayoutPanelPedLogging.Name = "flowLayoutPanelPedLogging";
            this.flowLayoutPanelPedLogging.Controls.Add(this.buttonPedStartLogging);
            this.buttonPedStartLogging.AutoSize = true;
            this.buttonPedStartLogging.Name = "buttonPedStartLogging";
            this.buttonPedStartLogging.Text = "Start Logging";
            this.buttonPedStartLogging.Click += new System.EventHandler(this.buttonPedStartLogging_Click);
            this.flowLayoutPanelPedLogging.Controls.Add(this.buttonPedStopLogging);
            this.buttonPedStopLogging.AutoSize = true;
            this.buttonPedStopLogging.Name = "buttonPedStopLogging";
            this.buttonPedStopLogging.Text = "Stop Logging";
            this.buttonPedStopLogging.Click += new System.EventHandler(this.buttonPedStopLogging_Click);
            this.tableLayoutPanelPedLogging.ColumnCount = 1;
            this.tableLayoutPanelPedLogging.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelPedLogging.RowCount = 1;
            this.tableLayoutPanelPedLogging.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelPedLogging.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelPedLogging.Name = "tableLayoutPanelPedLogging";
            this.tableLayoutPanelPedLogging.Controls.Add(this.labelPedLogging, 0, 0);
            this.labelPedLogging.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelPedLogging.Name = "labelPedLogging";
            this.labelPedLogging.Text = "Logs go to PedDataLogs/ beside the program.";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedLive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedLive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedPower)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedCurrentLimit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedVoltageLimit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedSlew)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedPowerDelivery)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedAts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedAts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedCal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedScaling)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedSources)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedMetrology1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedMetrology2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedMetrology3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedMetrology4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedMetrology5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedMetrology6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedMetrics)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedMetrology)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedProtection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedZoneToZone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedZoneToTc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedLoadVoltage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedOverCurrent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedHeatsink)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedMitigation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedFaults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedReadings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedPrints1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedPrints2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedRtoT1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedRtoRo1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedTcr1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedOffset1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedRtoT2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedRtoRo2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedTcr2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedOffset2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedRvsT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedPpm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartPedAllZones)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPedAllZones)).EndInit();
            // 
            // tabPageLiveWatch
            // 
            this.tabControl1.Controls.Add(this.tabPageLiveWatch);
            this.tabPageLiveWatch.Controls.Add(this.chartLiveWatch);
            this.tabPageLiveWatch.Controls.Add(this.panelLiveWatchGrid);
            this.tabPageLiveWatch.Controls.Add(this.panelLiveWatchControls);
            this.tabPageLiveWatch.Location = new System.Drawing.Point(4, 22);
            this.tabPageLiveWatch.Name = "tabPageLiveWatch";
            this.tabPageLiveWatch.Size = new System.Drawing.Size(992, 634);
            this.tabPageLiveWatch.TabIndex = 2;
            this.tabPageLiveWatch.Text = "Live Watch";
            // 
            // panelLiveWatchControls
            // 
            this.panelLiveWatchControls.Controls.Add(this.buttonLiveWatchStart);
            this.panelLiveWatchControls.Controls.Add(this.buttonLiveWatchStop);
            this.panelLiveWatchControls.Controls.Add(this.labelLiveWatchInterval);
            this.panelLiveWatchControls.Controls.Add(this.numericUpDownLiveWatchInterval);
            this.panelLiveWatchControls.Controls.Add(this.buttonLiveWatchSave);
            this.panelLiveWatchControls.Controls.Add(this.buttonLiveWatchLoad);
            this.panelLiveWatchControls.Controls.Add(this.buttonLiveWatchClear);
            this.panelLiveWatchControls.Controls.Add(this.checkBoxLiveWatchLog);
            this.panelLiveWatchControls.Controls.Add(this.labelLiveWatchXOrigin);
            this.panelLiveWatchControls.Controls.Add(this.buttonLiveWatchXDown);
            this.panelLiveWatchControls.Controls.Add(this.numericUpDownLiveWatchXOrigin);
            this.panelLiveWatchControls.Controls.Add(this.buttonLiveWatchXUp);
            this.panelLiveWatchControls.Controls.Add(this.buttonLiveWatchXReset);
            this.panelLiveWatchControls.Controls.Add(this.labelLiveWatchMinY);
            this.panelLiveWatchControls.Controls.Add(this.buttonLiveWatchMinYDown);
            this.panelLiveWatchControls.Controls.Add(this.buttonLiveWatchMinYUp);
            this.panelLiveWatchControls.Controls.Add(this.labelLiveWatchMaxY);
            this.panelLiveWatchControls.Controls.Add(this.buttonLiveWatchMaxYDown);
            this.panelLiveWatchControls.Controls.Add(this.buttonLiveWatchMaxYUp);
            this.panelLiveWatchControls.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelLiveWatchControls.Location = new System.Drawing.Point(0, 0);
            this.panelLiveWatchControls.Name = "panelLiveWatchControls";
            this.panelLiveWatchControls.Size = new System.Drawing.Size(992, 64);
            this.panelLiveWatchControls.TabIndex = 0;
            // 
            // buttonLiveWatchStart
            // 
            this.buttonLiveWatchStart.Location = new System.Drawing.Point(6, 4);
            this.buttonLiveWatchStart.Name = "buttonLiveWatchStart";
            this.buttonLiveWatchStart.Size = new System.Drawing.Size(75, 25);
            this.buttonLiveWatchStart.TabIndex = 0;
            this.buttonLiveWatchStart.Text = "Start";
            this.buttonLiveWatchStart.Click += new System.EventHandler(this.buttonLiveWatchStart_Click);
            // 
            // buttonLiveWatchStop
            // 
            this.buttonLiveWatchStop.Location = new System.Drawing.Point(87, 4);
            this.buttonLiveWatchStop.Name = "buttonLiveWatchStop";
            this.buttonLiveWatchStop.Size = new System.Drawing.Size(75, 25);
            this.buttonLiveWatchStop.TabIndex = 1;
            this.buttonLiveWatchStop.Text = "Stop";
            this.buttonLiveWatchStop.Click += new System.EventHandler(this.buttonLiveWatchStop_Click);
            // 
            // labelLiveWatchInterval
            // 
            this.labelLiveWatchInterval.AutoSize = true;
            this.labelLiveWatchInterval.Location = new System.Drawing.Point(176, 10);
            this.labelLiveWatchInterval.Name = "labelLiveWatchInterval";
            this.labelLiveWatchInterval.Size = new System.Drawing.Size(66, 13);
            this.labelLiveWatchInterval.TabIndex = 2;
            this.labelLiveWatchInterval.Text = "Interval (ms)";
            // 
            // numericUpDownLiveWatchInterval
            // 
            this.numericUpDownLiveWatchInterval.Increment = new decimal(new int[] { 100, 0, 0, 0 });
            this.numericUpDownLiveWatchInterval.Location = new System.Drawing.Point(248, 7);
            this.numericUpDownLiveWatchInterval.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
            this.numericUpDownLiveWatchInterval.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
            this.numericUpDownLiveWatchInterval.Name = "numericUpDownLiveWatchInterval";
            this.numericUpDownLiveWatchInterval.Size = new System.Drawing.Size(70, 20);
            this.numericUpDownLiveWatchInterval.TabIndex = 3;
            this.numericUpDownLiveWatchInterval.Value = new decimal(new int[] { 500, 0, 0, 0 });
            this.numericUpDownLiveWatchInterval.ValueChanged += new System.EventHandler(this.numericUpDownLiveWatchInterval_ValueChanged);
            // 
            // buttonLiveWatchSave
            // 
            this.buttonLiveWatchSave.Location = new System.Drawing.Point(336, 4);
            this.buttonLiveWatchSave.Name = "buttonLiveWatchSave";
            this.buttonLiveWatchSave.Size = new System.Drawing.Size(85, 25);
            this.buttonLiveWatchSave.TabIndex = 4;
            this.buttonLiveWatchSave.Text = "Save List";
            this.buttonLiveWatchSave.Click += new System.EventHandler(this.buttonLiveWatchSave_Click);
            // 
            // buttonLiveWatchLoad
            // 
            this.buttonLiveWatchLoad.Location = new System.Drawing.Point(427, 4);
            this.buttonLiveWatchLoad.Name = "buttonLiveWatchLoad";
            this.buttonLiveWatchLoad.Size = new System.Drawing.Size(85, 25);
            this.buttonLiveWatchLoad.TabIndex = 5;
            this.buttonLiveWatchLoad.Text = "Load List";
            this.buttonLiveWatchLoad.Click += new System.EventHandler(this.buttonLiveWatchLoad_Click);
            // 
            // buttonLiveWatchClear
            // 
            this.buttonLiveWatchClear.Location = new System.Drawing.Point(518, 4);
            this.buttonLiveWatchClear.Name = "buttonLiveWatchClear";
            this.buttonLiveWatchClear.Size = new System.Drawing.Size(85, 25);
            this.buttonLiveWatchClear.TabIndex = 6;
            this.buttonLiveWatchClear.Text = "Clear List";
            this.buttonLiveWatchClear.Click += new System.EventHandler(this.buttonLiveWatchClear_Click);
            // 
            // checkBoxLiveWatchLog
            // 
            this.checkBoxLiveWatchLog.AutoSize = true;
            this.checkBoxLiveWatchLog.Location = new System.Drawing.Point(620, 9);
            this.checkBoxLiveWatchLog.Name = "checkBoxLiveWatchLog";
            this.checkBoxLiveWatchLog.Size = new System.Drawing.Size(82, 17);
            this.checkBoxLiveWatchLog.TabIndex = 7;
            this.checkBoxLiveWatchLog.Text = "Log To File";
            this.checkBoxLiveWatchLog.CheckedChanged += new System.EventHandler(this.checkBoxLiveWatchLog_CheckedChanged);
            // 
            // labelLiveWatchXOrigin
            // 
            this.labelLiveWatchXOrigin.AutoSize = true;
            this.labelLiveWatchXOrigin.Location = new System.Drawing.Point(6, 41);
            this.labelLiveWatchXOrigin.Name = "labelLiveWatchXOrigin";
            this.labelLiveWatchXOrigin.Size = new System.Drawing.Size(47, 13);
            this.labelLiveWatchXOrigin.TabIndex = 8;
            this.labelLiveWatchXOrigin.Text = "X Origin";
            // 
            // buttonLiveWatchXDown
            // 
            this.buttonLiveWatchXDown.Location = new System.Drawing.Point(60, 35);
            this.buttonLiveWatchXDown.Name = "buttonLiveWatchXDown";
            this.buttonLiveWatchXDown.Size = new System.Drawing.Size(25, 25);
            this.buttonLiveWatchXDown.TabIndex = 9;
            this.buttonLiveWatchXDown.Text = "<";
            this.buttonLiveWatchXDown.Click += new System.EventHandler(this.buttonLiveWatchXDown_Click);
            // 
            // numericUpDownLiveWatchXOrigin
            // 
            this.numericUpDownLiveWatchXOrigin.Location = new System.Drawing.Point(88, 38);
            this.numericUpDownLiveWatchXOrigin.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.numericUpDownLiveWatchXOrigin.Name = "numericUpDownLiveWatchXOrigin";
            this.numericUpDownLiveWatchXOrigin.Size = new System.Drawing.Size(70, 20);
            this.numericUpDownLiveWatchXOrigin.TabIndex = 10;
            this.numericUpDownLiveWatchXOrigin.ValueChanged += new System.EventHandler(this.numericUpDownLiveWatchXOrigin_ValueChanged);
            // 
            // buttonLiveWatchXUp
            // 
            this.buttonLiveWatchXUp.Location = new System.Drawing.Point(161, 35);
            this.buttonLiveWatchXUp.Name = "buttonLiveWatchXUp";
            this.buttonLiveWatchXUp.Size = new System.Drawing.Size(25, 25);
            this.buttonLiveWatchXUp.TabIndex = 11;
            this.buttonLiveWatchXUp.Text = ">";
            this.buttonLiveWatchXUp.Click += new System.EventHandler(this.buttonLiveWatchXUp_Click);
            // 
            // buttonLiveWatchXReset
            // 
            this.buttonLiveWatchXReset.Location = new System.Drawing.Point(192, 35);
            this.buttonLiveWatchXReset.Name = "buttonLiveWatchXReset";
            this.buttonLiveWatchXReset.Size = new System.Drawing.Size(70, 25);
            this.buttonLiveWatchXReset.TabIndex = 12;
            this.buttonLiveWatchXReset.Text = "Reset X";
            this.buttonLiveWatchXReset.Click += new System.EventHandler(this.buttonLiveWatchXReset_Click);
            // 
            // labelLiveWatchMinY
            // 
            this.labelLiveWatchMinY.AutoSize = true;
            this.labelLiveWatchMinY.Location = new System.Drawing.Point(284, 41);
            this.labelLiveWatchMinY.Name = "labelLiveWatchMinY";
            this.labelLiveWatchMinY.Size = new System.Drawing.Size(35, 13);
            this.labelLiveWatchMinY.TabIndex = 13;
            this.labelLiveWatchMinY.Text = "Min Y";
            // 
            // buttonLiveWatchMinYDown
            // 
            this.buttonLiveWatchMinYDown.Location = new System.Drawing.Point(322, 35);
            this.buttonLiveWatchMinYDown.Name = "buttonLiveWatchMinYDown";
            this.buttonLiveWatchMinYDown.Size = new System.Drawing.Size(25, 25);
            this.buttonLiveWatchMinYDown.TabIndex = 14;
            this.buttonLiveWatchMinYDown.Text = "-";
            this.buttonLiveWatchMinYDown.Click += new System.EventHandler(this.buttonLiveWatchMinYDown_Click);
            // 
            // buttonLiveWatchMinYUp
            // 
            this.buttonLiveWatchMinYUp.Location = new System.Drawing.Point(350, 35);
            this.buttonLiveWatchMinYUp.Name = "buttonLiveWatchMinYUp";
            this.buttonLiveWatchMinYUp.Size = new System.Drawing.Size(25, 25);
            this.buttonLiveWatchMinYUp.TabIndex = 15;
            this.buttonLiveWatchMinYUp.Text = "+";
            this.buttonLiveWatchMinYUp.Click += new System.EventHandler(this.buttonLiveWatchMinYUp_Click);
            // 
            // labelLiveWatchMaxY
            // 
            this.labelLiveWatchMaxY.AutoSize = true;
            this.labelLiveWatchMaxY.Location = new System.Drawing.Point(392, 41);
            this.labelLiveWatchMaxY.Name = "labelLiveWatchMaxY";
            this.labelLiveWatchMaxY.Size = new System.Drawing.Size(38, 13);
            this.labelLiveWatchMaxY.TabIndex = 16;
            this.labelLiveWatchMaxY.Text = "Max Y";
            // 
            // buttonLiveWatchMaxYDown
            // 
            this.buttonLiveWatchMaxYDown.Location = new System.Drawing.Point(433, 35);
            this.buttonLiveWatchMaxYDown.Name = "buttonLiveWatchMaxYDown";
            this.buttonLiveWatchMaxYDown.Size = new System.Drawing.Size(25, 25);
            this.buttonLiveWatchMaxYDown.TabIndex = 17;
            this.buttonLiveWatchMaxYDown.Text = "-";
            this.buttonLiveWatchMaxYDown.Click += new System.EventHandler(this.buttonLiveWatchMaxYDown_Click);
            // 
            // buttonLiveWatchMaxYUp
            // 
            this.buttonLiveWatchMaxYUp.Location = new System.Drawing.Point(461, 35);
            this.buttonLiveWatchMaxYUp.Name = "buttonLiveWatchMaxYUp";
            this.buttonLiveWatchMaxYUp.Size = new System.Drawing.Size(25, 25);
            this.buttonLiveWatchMaxYUp.TabIndex = 18;
            this.buttonLiveWatchMaxYUp.Text = "+";
            this.buttonLiveWatchMaxYUp.Click += new System.EventHandler(this.buttonLiveWatchMaxYUp_Click);
            // 
            // panelLiveWatchGrid
            // 
            this.panelLiveWatchGrid.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLiveWatchGrid.Location = new System.Drawing.Point(0, 64);
            this.panelLiveWatchGrid.Name = "panelLiveWatchGrid";
            this.panelLiveWatchGrid.Size = new System.Drawing.Size(340, 570);
            this.panelLiveWatchGrid.TabIndex = 1;
            // 
            // chartLiveWatch
            // 
            this.chartLiveWatch.ChartAreas.Add(new System.Windows.Forms.DataVisualization.Charting.ChartArea("ChartArea1"));
            this.chartLiveWatch.Legends.Add(new System.Windows.Forms.DataVisualization.Charting.Legend("Legend1"));
            this.chartLiveWatch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartLiveWatch.Location = new System.Drawing.Point(340, 64);
            this.chartLiveWatch.Name = "chartLiveWatch";
            this.chartLiveWatch.Size = new System.Drawing.Size(652, 570);
            this.chartLiveWatch.TabIndex = 2;
            // tabPageCompare
            // 
            this.tabPageCompare.Controls.Add(this.labelCompareNew);
            this.tabPageCompare.Controls.Add(this.treeViewCompareNew);
            this.tabPageCompare.Controls.Add(this.labelCompareReference);
            this.tabPageCompare.Controls.Add(this.treeViewCompareReference);
            this.tabPageCompare.Controls.Add(this.buttonCompareAll);
            this.tabPageCompare.Controls.Add(this.buttonCompareWritable);
            this.tabPageCompare.Controls.Add(this.buttonCompareSwap);
            this.tabPageCompare.Controls.Add(this.buttonCompareRefresh);
            this.tabPageCompare.Controls.Add(this.buttonCompareDocumentation);
            this.tabPageCompare.Controls.Add(this.buttonCompareSaveDelta);
            this.tabPageCompare.Controls.Add(this.buttonCompareSaveShort);
            this.tabPageCompare.Controls.Add(this.dataGridViewCompare);
            this.tabPageCompare.Location = new System.Drawing.Point(4, 22);
            this.tabPageCompare.Name = "tabPageCompare";
            this.tabPageCompare.Size = new System.Drawing.Size(992, 634);
            this.tabPageCompare.TabIndex = 2;
            this.tabPageCompare.Text = "Compare";
            // 
            // labelCompareNew
            // 
            this.labelCompareNew.AutoSize = true;
            this.labelCompareNew.Location = new System.Drawing.Point(8, 8);
            this.labelCompareNew.Name = "labelCompareNew";
            this.labelCompareNew.TabIndex = 0;
            this.labelCompareNew.Text = "New File";
            // 
            // treeViewCompareNew
            // 
            this.treeViewCompareNew.HideSelection = false;
            this.treeViewCompareNew.Location = new System.Drawing.Point(8, 26);
            this.treeViewCompareNew.Name = "treeViewCompareNew";
            this.treeViewCompareNew.ShowNodeToolTips = true;
            this.treeViewCompareNew.Size = new System.Drawing.Size(300, 230);
            this.treeViewCompareNew.TabIndex = 1;
            // 
            // labelCompareReference
            // 
            this.labelCompareReference.AutoSize = true;
            this.labelCompareReference.Location = new System.Drawing.Point(316, 8);
            this.labelCompareReference.Name = "labelCompareReference";
            this.labelCompareReference.TabIndex = 2;
            this.labelCompareReference.Text = "Reference File";
            // 
            // treeViewCompareReference
            // 
            this.treeViewCompareReference.HideSelection = false;
            this.treeViewCompareReference.Location = new System.Drawing.Point(316, 26);
            this.treeViewCompareReference.Name = "treeViewCompareReference";
            this.treeViewCompareReference.ShowNodeToolTips = true;
            this.treeViewCompareReference.Size = new System.Drawing.Size(300, 230);
            this.treeViewCompareReference.TabIndex = 3;
            // 
            // buttonCompareAll
            // 
            this.buttonCompareAll.Location = new System.Drawing.Point(630, 26);
            this.buttonCompareAll.Name = "buttonCompareAll";
            this.buttonCompareAll.Size = new System.Drawing.Size(160, 25);
            this.buttonCompareAll.TabIndex = 4;
            this.buttonCompareAll.Text = "Compare All";
            this.buttonCompareAll.Click += new System.EventHandler(this.buttonCompareAll_Click);
            // 
            // buttonCompareWritable
            // 
            this.buttonCompareWritable.Location = new System.Drawing.Point(630, 56);
            this.buttonCompareWritable.Name = "buttonCompareWritable";
            this.buttonCompareWritable.Size = new System.Drawing.Size(160, 25);
            this.buttonCompareWritable.TabIndex = 5;
            this.buttonCompareWritable.Text = "Compare Writable";
            this.buttonCompareWritable.Click += new System.EventHandler(this.buttonCompareWritable_Click);
            // 
            // buttonCompareSwap
            // 
            this.buttonCompareSwap.Location = new System.Drawing.Point(630, 86);
            this.buttonCompareSwap.Name = "buttonCompareSwap";
            this.buttonCompareSwap.Size = new System.Drawing.Size(160, 25);
            this.buttonCompareSwap.TabIndex = 6;
            this.buttonCompareSwap.Text = "Swap Values";
            this.buttonCompareSwap.Click += new System.EventHandler(this.buttonCompareSwap_Click);
            // 
            // buttonCompareRefresh
            // 
            this.buttonCompareRefresh.Location = new System.Drawing.Point(630, 116);
            this.buttonCompareRefresh.Name = "buttonCompareRefresh";
            this.buttonCompareRefresh.Size = new System.Drawing.Size(160, 25);
            this.buttonCompareRefresh.TabIndex = 7;
            this.buttonCompareRefresh.Text = "Refresh Files";
            this.buttonCompareRefresh.Click += new System.EventHandler(this.buttonCompareRefresh_Click);
            // 
            // buttonCompareDocumentation
            // 
            this.buttonCompareDocumentation.Location = new System.Drawing.Point(800, 26);
            this.buttonCompareDocumentation.Name = "buttonCompareDocumentation";
            this.buttonCompareDocumentation.Size = new System.Drawing.Size(160, 25);
            this.buttonCompareDocumentation.TabIndex = 8;
            this.buttonCompareDocumentation.Text = "Create Documentation...";
            this.buttonCompareDocumentation.Click += new System.EventHandler(this.buttonCompareDocumentation_Click);
            // 
            // buttonCompareSaveDelta
            // 
            this.buttonCompareSaveDelta.Location = new System.Drawing.Point(800, 56);
            this.buttonCompareSaveDelta.Name = "buttonCompareSaveDelta";
            this.buttonCompareSaveDelta.Size = new System.Drawing.Size(160, 25);
            this.buttonCompareSaveDelta.TabIndex = 9;
            this.buttonCompareSaveDelta.Text = "Save Delta As CSV...";
            this.buttonCompareSaveDelta.Click += new System.EventHandler(this.buttonCompareSaveDelta_Click);
            // 
            // buttonCompareSaveShort
            // 
            this.buttonCompareSaveShort.Location = new System.Drawing.Point(800, 86);
            this.buttonCompareSaveShort.Name = "buttonCompareSaveShort";
            this.buttonCompareSaveShort.Size = new System.Drawing.Size(160, 25);
            this.buttonCompareSaveShort.TabIndex = 10;
            this.buttonCompareSaveShort.Text = "Save CSV With Header...";
            this.buttonCompareSaveShort.Click += new System.EventHandler(this.buttonCompareSaveShort_Click);
            // 
            // dataGridViewCompare
            // 
            this.dataGridViewCompare.AllowUserToAddRows = false;
            this.dataGridViewCompare.AllowUserToDeleteRows = false;
            this.dataGridViewCompare.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewCompare.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnCompareLoop,
            this.columnCompareParameter,
            this.columnCompareCoe,
            this.columnCompareSubIndex,
            this.columnCompareClass,
            this.columnCompareClassName,
            this.columnCompareMember,
            this.columnCompareInstance,
            this.columnCompareNewValue,
            this.columnCompareReferenceValue});
            this.dataGridViewCompare.Location = new System.Drawing.Point(8, 264);
            this.dataGridViewCompare.Name = "dataGridViewCompare";
            this.dataGridViewCompare.ReadOnly = true;
            this.dataGridViewCompare.RowHeadersVisible = false;
            this.dataGridViewCompare.Size = new System.Drawing.Size(976, 362);
            this.dataGridViewCompare.TabIndex = 11;
            // 
            // columnCompareLoop
            // 
            this.columnCompareLoop.HeaderText = "Loop";
            this.columnCompareLoop.Name = "columnCompareLoop";
            this.columnCompareLoop.Width = 50;
            // 
            // columnCompareParameter
            // 
            this.columnCompareParameter.HeaderText = "Parameter";
            this.columnCompareParameter.Name = "columnCompareParameter";
            this.columnCompareParameter.Width = 150;
            // 
            // columnCompareCoe
            // 
            this.columnCompareCoe.HeaderText = "CoE Index";
            this.columnCompareCoe.Name = "columnCompareCoe";
            this.columnCompareCoe.Width = 70;
            // 
            // columnCompareSubIndex
            // 
            this.columnCompareSubIndex.HeaderText = "SubIndex";
            this.columnCompareSubIndex.Name = "columnCompareSubIndex";
            this.columnCompareSubIndex.Width = 65;
            // 
            // columnCompareClass
            // 
            this.columnCompareClass.HeaderText = "Class";
            this.columnCompareClass.Name = "columnCompareClass";
            this.columnCompareClass.Width = 50;
            // 
            // columnCompareClassName
            // 
            this.columnCompareClassName.HeaderText = "ClassName";
            this.columnCompareClassName.Name = "columnCompareClassName";
            this.columnCompareClassName.Width = 100;
            // 
            // columnCompareMember
            // 
            this.columnCompareMember.HeaderText = "Member";
            this.columnCompareMember.Name = "columnCompareMember";
            this.columnCompareMember.Width = 60;
            // 
            // columnCompareInstance
            // 
            this.columnCompareInstance.HeaderText = "Instance";
            this.columnCompareInstance.Name = "columnCompareInstance";
            this.columnCompareInstance.Width = 60;
            // 
            // columnCompareNewValue
            // 
            this.columnCompareNewValue.HeaderText = "New Value";
            this.columnCompareNewValue.Name = "columnCompareNewValue";
            this.columnCompareNewValue.Width = 150;
            // 
            // columnCompareReferenceValue
            // 
            this.columnCompareReferenceValue.HeaderText = "Reference Value";
            this.columnCompareReferenceValue.Name = "columnCompareReferenceValue";
            this.columnCompareReferenceValue.Width = 150;
            // 
            // tabPageAssembly
            // 
            this.tabPageAssembly.Controls.Add(this.treeViewAssemblyDevices);
            this.tabPageAssembly.Controls.Add(this.buttonAssemblyChooser);
            this.tabPageAssembly.Controls.Add(this.buttonAssemblyReadAll);
            this.tabPageAssembly.Controls.Add(this.labelAssemblyRead);
            this.tabPageAssembly.Controls.Add(this.dataGridViewAssemblyRead);
            this.tabPageAssembly.Controls.Add(this.buttonAssemblyReadAccept);
            this.tabPageAssembly.Controls.Add(this.buttonAssemblyReadSetup);
            this.tabPageAssembly.Controls.Add(this.buttonAssemblyReadValues);
            this.tabPageAssembly.Controls.Add(this.labelAssemblyWrite);
            this.tabPageAssembly.Controls.Add(this.dataGridViewAssemblyWrite);
            this.tabPageAssembly.Controls.Add(this.buttonAssemblyWriteAccept);
            this.tabPageAssembly.Controls.Add(this.buttonAssemblyWriteSetup);
            this.tabPageAssembly.Controls.Add(this.buttonAssemblyWriteValues);
            this.tabPageAssembly.Location = new System.Drawing.Point(4, 22);
            this.tabPageAssembly.Name = "tabPageAssembly";
            this.tabPageAssembly.Size = new System.Drawing.Size(992, 634);
            this.tabPageAssembly.TabIndex = 3;
            this.tabPageAssembly.Text = "Assembly Builder";
            // 
            // treeViewAssemblyDevices
            // 
            this.treeViewAssemblyDevices.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.treeViewAssemblyDevices.HideSelection = false;
            this.treeViewAssemblyDevices.Location = new System.Drawing.Point(8, 8);
            this.treeViewAssemblyDevices.Name = "treeViewAssemblyDevices";
            this.treeViewAssemblyDevices.ShowNodeToolTips = true;
            this.treeViewAssemblyDevices.Size = new System.Drawing.Size(212, 618);
            this.treeViewAssemblyDevices.TabIndex = 0;
            // 
            // buttonAssemblyChooser
            // 
            this.buttonAssemblyChooser.Location = new System.Drawing.Point(228, 8);
            this.buttonAssemblyChooser.Name = "buttonAssemblyChooser";
            this.buttonAssemblyChooser.Size = new System.Drawing.Size(160, 25);
            this.buttonAssemblyChooser.TabIndex = 1;
            this.buttonAssemblyChooser.Text = "Build Device Chooser";
            this.buttonAssemblyChooser.Click += new System.EventHandler(this.buttonAssemblyChooser_Click);
            // 
            // buttonAssemblyReadAll
            // 
            this.buttonAssemblyReadAll.Location = new System.Drawing.Point(398, 8);
            this.buttonAssemblyReadAll.Name = "buttonAssemblyReadAll";
            this.buttonAssemblyReadAll.Size = new System.Drawing.Size(160, 25);
            this.buttonAssemblyReadAll.TabIndex = 2;
            this.buttonAssemblyReadAll.Text = "Read All From Device";
            this.buttonAssemblyReadAll.Click += new System.EventHandler(this.buttonAssemblyReadAll_Click);
            // 
            // labelAssemblyRead
            // 
            this.labelAssemblyRead.AutoSize = true;
            this.labelAssemblyRead.Location = new System.Drawing.Point(228, 40);
            this.labelAssemblyRead.Name = "labelAssemblyRead";
            this.labelAssemblyRead.TabIndex = 3;
            this.labelAssemblyRead.Text = "Read Assembly";
            // 
            // dataGridViewAssemblyRead
            // 
            this.dataGridViewAssemblyRead.AllowUserToAddRows = false;
            this.dataGridViewAssemblyRead.AllowUserToDeleteRows = false;
            this.dataGridViewAssemblyRead.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewAssemblyRead.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnAssemblyReadItem,
            this.columnAssemblyReadName,
            this.columnAssemblyReadClass,
            this.columnAssemblyReadMember,
            this.columnAssemblyReadInstance,
            this.columnAssemblyReadDataType,
            this.columnAssemblyReadValue,
            this.columnAssemblyReadWriteValue,
            this.columnAssemblyReadEnum});
            this.dataGridViewAssemblyRead.Location = new System.Drawing.Point(228, 58);
            this.dataGridViewAssemblyRead.Name = "dataGridViewAssemblyRead";
            this.dataGridViewAssemblyRead.RowHeadersVisible = false;
            this.dataGridViewAssemblyRead.Size = new System.Drawing.Size(756, 230);
            this.dataGridViewAssemblyRead.TabIndex = 4;
            // 
            // columnAssemblyReadItem
            // 
            this.columnAssemblyReadItem.HeaderText = "Item";
            this.columnAssemblyReadItem.Name = "columnAssemblyReadItem";
            this.columnAssemblyReadItem.Width = 40;
            // 
            // columnAssemblyReadName
            // 
            this.columnAssemblyReadName.HeaderText = "Name";
            this.columnAssemblyReadName.Name = "columnAssemblyReadName";
            this.columnAssemblyReadName.Width = 200;
            // 
            // columnAssemblyReadClass
            // 
            this.columnAssemblyReadClass.HeaderText = "Class";
            this.columnAssemblyReadClass.Name = "columnAssemblyReadClass";
            this.columnAssemblyReadClass.Width = 50;
            // 
            // columnAssemblyReadMember
            // 
            this.columnAssemblyReadMember.HeaderText = "Member";
            this.columnAssemblyReadMember.Name = "columnAssemblyReadMember";
            this.columnAssemblyReadMember.Width = 60;
            // 
            // columnAssemblyReadInstance
            // 
            this.columnAssemblyReadInstance.HeaderText = "Instance";
            this.columnAssemblyReadInstance.Name = "columnAssemblyReadInstance";
            this.columnAssemblyReadInstance.Width = 60;
            // 
            // columnAssemblyReadDataType
            // 
            this.columnAssemblyReadDataType.HeaderText = "Data Type";
            this.columnAssemblyReadDataType.Name = "columnAssemblyReadDataType";
            this.columnAssemblyReadDataType.Width = 70;
            // 
            // columnAssemblyReadValue
            // 
            this.columnAssemblyReadValue.HeaderText = "Value";
            this.columnAssemblyReadValue.Name = "columnAssemblyReadValue";
            this.columnAssemblyReadValue.Width = 90;
            // 
            // columnAssemblyReadWriteValue
            // 
            this.columnAssemblyReadWriteValue.HeaderText = "Write Value";
            this.columnAssemblyReadWriteValue.Name = "columnAssemblyReadWriteValue";
            this.columnAssemblyReadWriteValue.Width = 90;
            // 
            // columnAssemblyReadEnum
            // 
            this.columnAssemblyReadEnum.HeaderText = "Enum";
            this.columnAssemblyReadEnum.Name = "columnAssemblyReadEnum";
            this.columnAssemblyReadEnum.Width = 70;
            // 
            // buttonAssemblyReadAccept
            // 
            this.buttonAssemblyReadAccept.Location = new System.Drawing.Point(228, 292);
            this.buttonAssemblyReadAccept.Name = "buttonAssemblyReadAccept";
            this.buttonAssemblyReadAccept.Size = new System.Drawing.Size(160, 25);
            this.buttonAssemblyReadAccept.TabIndex = 5;
            this.buttonAssemblyReadAccept.Text = "Accept Changes";
            this.buttonAssemblyReadAccept.Click += new System.EventHandler(this.buttonAssemblyReadAccept_Click);
            // 
            // buttonAssemblyReadSetup
            // 
            this.buttonAssemblyReadSetup.Location = new System.Drawing.Point(398, 292);
            this.buttonAssemblyReadSetup.Name = "buttonAssemblyReadSetup";
            this.buttonAssemblyReadSetup.Size = new System.Drawing.Size(160, 25);
            this.buttonAssemblyReadSetup.TabIndex = 6;
            this.buttonAssemblyReadSetup.Text = "Write Setup To Device";
            this.buttonAssemblyReadSetup.Click += new System.EventHandler(this.buttonAssemblyReadSetup_Click);
            // 
            // buttonAssemblyReadValues
            // 
            this.buttonAssemblyReadValues.Location = new System.Drawing.Point(568, 292);
            this.buttonAssemblyReadValues.Name = "buttonAssemblyReadValues";
            this.buttonAssemblyReadValues.Size = new System.Drawing.Size(160, 25);
            this.buttonAssemblyReadValues.TabIndex = 7;
            this.buttonAssemblyReadValues.Text = "Write Values To Device";
            this.buttonAssemblyReadValues.Click += new System.EventHandler(this.buttonAssemblyReadValues_Click);
            // 
            // labelAssemblyWrite
            // 
            this.labelAssemblyWrite.AutoSize = true;
            this.labelAssemblyWrite.Location = new System.Drawing.Point(228, 330);
            this.labelAssemblyWrite.Name = "labelAssemblyWrite";
            this.labelAssemblyWrite.TabIndex = 8;
            this.labelAssemblyWrite.Text = "Write Assembly";
            // 
            // dataGridViewAssemblyWrite
            // 
            this.dataGridViewAssemblyWrite.AllowUserToAddRows = false;
            this.dataGridViewAssemblyWrite.AllowUserToDeleteRows = false;
            this.dataGridViewAssemblyWrite.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewAssemblyWrite.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnAssemblyWriteItem,
            this.columnAssemblyWriteName,
            this.columnAssemblyWriteClass,
            this.columnAssemblyWriteMember,
            this.columnAssemblyWriteInstance,
            this.columnAssemblyWriteDataType,
            this.columnAssemblyWriteValue,
            this.columnAssemblyWriteWriteValue,
            this.columnAssemblyWriteEnum});
            this.dataGridViewAssemblyWrite.Location = new System.Drawing.Point(228, 348);
            this.dataGridViewAssemblyWrite.Name = "dataGridViewAssemblyWrite";
            this.dataGridViewAssemblyWrite.RowHeadersVisible = false;
            this.dataGridViewAssemblyWrite.Size = new System.Drawing.Size(756, 230);
            this.dataGridViewAssemblyWrite.TabIndex = 9;
            // 
            // columnAssemblyWriteItem
            // 
            this.columnAssemblyWriteItem.HeaderText = "Item";
            this.columnAssemblyWriteItem.Name = "columnAssemblyWriteItem";
            this.columnAssemblyWriteItem.Width = 40;
            // 
            // columnAssemblyWriteName
            // 
            this.columnAssemblyWriteName.HeaderText = "Name";
            this.columnAssemblyWriteName.Name = "columnAssemblyWriteName";
            this.columnAssemblyWriteName.Width = 200;
            // 
            // columnAssemblyWriteClass
            // 
            this.columnAssemblyWriteClass.HeaderText = "Class";
            this.columnAssemblyWriteClass.Name = "columnAssemblyWriteClass";
            this.columnAssemblyWriteClass.Width = 50;
            // 
            // columnAssemblyWriteMember
            // 
            this.columnAssemblyWriteMember.HeaderText = "Member";
            this.columnAssemblyWriteMember.Name = "columnAssemblyWriteMember";
            this.columnAssemblyWriteMember.Width = 60;
            // 
            // columnAssemblyWriteInstance
            // 
            this.columnAssemblyWriteInstance.HeaderText = "Instance";
            this.columnAssemblyWriteInstance.Name = "columnAssemblyWriteInstance";
            this.columnAssemblyWriteInstance.Width = 60;
            // 
            // columnAssemblyWriteDataType
            // 
            this.columnAssemblyWriteDataType.HeaderText = "Data Type";
            this.columnAssemblyWriteDataType.Name = "columnAssemblyWriteDataType";
            this.columnAssemblyWriteDataType.Width = 70;
            // 
            // columnAssemblyWriteValue
            // 
            this.columnAssemblyWriteValue.HeaderText = "Value";
            this.columnAssemblyWriteValue.Name = "columnAssemblyWriteValue";
            this.columnAssemblyWriteValue.Width = 90;
            // 
            // columnAssemblyWriteWriteValue
            // 
            this.columnAssemblyWriteWriteValue.HeaderText = "Write Value";
            this.columnAssemblyWriteWriteValue.Name = "columnAssemblyWriteWriteValue";
            this.columnAssemblyWriteWriteValue.Width = 90;
            // 
            // columnAssemblyWriteEnum
            // 
            this.columnAssemblyWriteEnum.HeaderText = "Enum";
            this.columnAssemblyWriteEnum.Name = "columnAssemblyWriteEnum";
            this.columnAssemblyWriteEnum.Width = 70;
            // 
            // buttonAssemblyWriteAccept
            // 
            this.buttonAssemblyWriteAccept.Location = new System.Drawing.Point(228, 582);
            this.buttonAssemblyWriteAccept.Name = "buttonAssemblyWriteAccept";
            this.buttonAssemblyWriteAccept.Size = new System.Drawing.Size(160, 25);
            this.buttonAssemblyWriteAccept.TabIndex = 10;
            this.buttonAssemblyWriteAccept.Text = "Accept Changes";
            this.buttonAssemblyWriteAccept.Click += new System.EventHandler(this.buttonAssemblyWriteAccept_Click);
            // 
            // buttonAssemblyWriteSetup
            // 
            this.buttonAssemblyWriteSetup.Location = new System.Drawing.Point(398, 582);
            this.buttonAssemblyWriteSetup.Name = "buttonAssemblyWriteSetup";
            this.buttonAssemblyWriteSetup.Size = new System.Drawing.Size(160, 25);
            this.buttonAssemblyWriteSetup.TabIndex = 11;
            this.buttonAssemblyWriteSetup.Text = "Write Setup To Device";
            this.buttonAssemblyWriteSetup.Click += new System.EventHandler(this.buttonAssemblyWriteSetup_Click);
            // 
            // buttonAssemblyWriteValues
            // 
            this.buttonAssemblyWriteValues.Location = new System.Drawing.Point(568, 582);
            this.buttonAssemblyWriteValues.Name = "buttonAssemblyWriteValues";
            this.buttonAssemblyWriteValues.Size = new System.Drawing.Size(160, 25);
            this.buttonAssemblyWriteValues.TabIndex = 12;
            this.buttonAssemblyWriteValues.Text = "Write Values To Device";
            this.buttonAssemblyWriteValues.Click += new System.EventHandler(this.buttonAssemblyWriteValues_Click);
            // 
            // tabPageGateway
            // 
            this.tabPageGateway.Controls.Add(this.buttonGatewaySetup);
            this.tabPageGateway.Controls.Add(this.buttonGatewayLoadCsv);
            this.tabPageGateway.Controls.Add(this.treeViewGatewayChooser);
            this.tabPageGateway.Controls.Add(this.dataGridViewGatewayCsv);
            this.tabPageGateway.Location = new System.Drawing.Point(4, 22);
            this.tabPageGateway.Name = "tabPageGateway";
            this.tabPageGateway.Size = new System.Drawing.Size(992, 634);
            this.tabPageGateway.TabIndex = 4;
            this.tabPageGateway.Text = "Gateway Map";
            // 
            // buttonGatewaySetup
            // 
            this.buttonGatewaySetup.Location = new System.Drawing.Point(8, 8);
            this.buttonGatewaySetup.Name = "buttonGatewaySetup";
            this.buttonGatewaySetup.Size = new System.Drawing.Size(120, 25);
            this.buttonGatewaySetup.TabIndex = 0;
            this.buttonGatewaySetup.Text = "Setup";
            this.buttonGatewaySetup.Click += new System.EventHandler(this.buttonGatewaySetup_Click);
            // 
            // buttonGatewayLoadCsv
            // 
            this.buttonGatewayLoadCsv.Location = new System.Drawing.Point(136, 8);
            this.buttonGatewayLoadCsv.Name = "buttonGatewayLoadCsv";
            this.buttonGatewayLoadCsv.Size = new System.Drawing.Size(120, 25);
            this.buttonGatewayLoadCsv.TabIndex = 1;
            this.buttonGatewayLoadCsv.Text = "Load CSV File...";
            this.buttonGatewayLoadCsv.Click += new System.EventHandler(this.buttonGatewayLoadCsv_Click);
            // 
            // treeViewGatewayChooser
            // 
            this.treeViewGatewayChooser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.treeViewGatewayChooser.HideSelection = false;
            this.treeViewGatewayChooser.Location = new System.Drawing.Point(8, 40);
            this.treeViewGatewayChooser.Name = "treeViewGatewayChooser";
            this.treeViewGatewayChooser.ShowNodeToolTips = true;
            this.treeViewGatewayChooser.Size = new System.Drawing.Size(300, 586);
            this.treeViewGatewayChooser.TabIndex = 2;
            // 
            // dataGridViewGatewayCsv
            // 
            this.dataGridViewGatewayCsv.AllowUserToDeleteRows = false;
            this.dataGridViewGatewayCsv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewGatewayCsv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnGatewayRegister,
            this.columnGatewayBus,
            this.columnGatewaySegment,
            this.columnGatewayZone,
            this.columnGatewayClass,
            this.columnGatewayInstance,
            this.columnGatewayMember});
            this.dataGridViewGatewayCsv.Location = new System.Drawing.Point(316, 40);
            this.dataGridViewGatewayCsv.Name = "dataGridViewGatewayCsv";
            this.dataGridViewGatewayCsv.RowHeadersVisible = false;
            this.dataGridViewGatewayCsv.Size = new System.Drawing.Size(668, 586);
            this.dataGridViewGatewayCsv.TabIndex = 3;
            // 
            // columnGatewayRegister
            // 
            this.columnGatewayRegister.HeaderText = "Register";
            this.columnGatewayRegister.Name = "columnGatewayRegister";
            this.columnGatewayRegister.Width = 80;
            // 
            // columnGatewayBus
            // 
            this.columnGatewayBus.HeaderText = "Bus";
            this.columnGatewayBus.Name = "columnGatewayBus";
            this.columnGatewayBus.Width = 60;
            // 
            // columnGatewaySegment
            // 
            this.columnGatewaySegment.HeaderText = "Segment";
            this.columnGatewaySegment.Name = "columnGatewaySegment";
            this.columnGatewaySegment.Width = 60;
            // 
            // columnGatewayZone
            // 
            this.columnGatewayZone.HeaderText = "Zone";
            this.columnGatewayZone.Name = "columnGatewayZone";
            this.columnGatewayZone.Width = 60;
            // 
            // columnGatewayClass
            // 
            this.columnGatewayClass.HeaderText = "Class";
            this.columnGatewayClass.Name = "columnGatewayClass";
            this.columnGatewayClass.Width = 60;
            // 
            // columnGatewayInstance
            // 
            this.columnGatewayInstance.HeaderText = "Instance";
            this.columnGatewayInstance.Name = "columnGatewayInstance";
            this.columnGatewayInstance.Width = 60;
            // 
            // columnGatewayMember
            // 
            this.columnGatewayMember.HeaderText = "Member";
            this.columnGatewayMember.Name = "columnGatewayMember";
            this.columnGatewayMember.Width = 60;
            // 
            // tabPageTemplates
            // 
            this.tabPageTemplates.Controls.Add(this.buttonTemplatesRefresh);
            this.tabPageTemplates.Controls.Add(this.treeViewTemplates);
            this.tabPageTemplates.Location = new System.Drawing.Point(4, 22);
            this.tabPageTemplates.Name = "tabPageTemplates";
            this.tabPageTemplates.Size = new System.Drawing.Size(992, 634);
            this.tabPageTemplates.TabIndex = 5;
            this.tabPageTemplates.Text = "Templates";
            // 
            // buttonTemplatesRefresh
            // 
            this.buttonTemplatesRefresh.Location = new System.Drawing.Point(8, 8);
            this.buttonTemplatesRefresh.Name = "buttonTemplatesRefresh";
            this.buttonTemplatesRefresh.Size = new System.Drawing.Size(120, 25);
            this.buttonTemplatesRefresh.TabIndex = 0;
            this.buttonTemplatesRefresh.Text = "Refresh";
            this.buttonTemplatesRefresh.Click += new System.EventHandler(this.buttonTemplatesRefresh_Click);
            // 
            // treeViewTemplates
            // 
            this.treeViewTemplates.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeViewTemplates.HideSelection = false;
            this.treeViewTemplates.Location = new System.Drawing.Point(8, 40);
            this.treeViewTemplates.Name = "treeViewTemplates";
            this.treeViewTemplates.ShowNodeToolTips = true;
            this.treeViewTemplates.Size = new System.Drawing.Size(976, 586);
            this.treeViewTemplates.TabIndex = 1;
            // tabPageFlash
            // 
            this.tabPageFlash = new System.Windows.Forms.TabPage();
            this.treeViewFlash = new System.Windows.Forms.TreeView();
            this.buttonFlashSetup = new System.Windows.Forms.Button();
            this.buttonFlashSelectFile = new System.Windows.Forms.Button();
            this.buttonFlashload = new System.Windows.Forms.Button();
            this.labelFlashDevice = new System.Windows.Forms.Label();
            this.labelFlashFile = new System.Windows.Forms.Label();
            this.textBoxFlashFile = new System.Windows.Forms.TextBox();
            this.listBoxFlashStatus = new System.Windows.Forms.ListBox();
            this.progressBarFlash = new System.Windows.Forms.ProgressBar();
            this.tabControl1.Controls.Add(this.tabPageFlash);
            this.tabControl1.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl1_Selected);
            this.tabPageFlash.Controls.Add(this.treeViewFlash);
            this.tabPageFlash.Controls.Add(this.buttonFlashSetup);
            this.tabPageFlash.Controls.Add(this.buttonFlashSelectFile);
            this.tabPageFlash.Controls.Add(this.buttonFlashload);
            this.tabPageFlash.Controls.Add(this.labelFlashDevice);
            this.tabPageFlash.Controls.Add(this.labelFlashFile);
            this.tabPageFlash.Controls.Add(this.textBoxFlashFile);
            this.tabPageFlash.Controls.Add(this.listBoxFlashStatus);
            this.tabPageFlash.Controls.Add(this.progressBarFlash);
            this.tabPageFlash.Location = new System.Drawing.Point(4, 22);
            this.tabPageFlash.Name = "tabPageFlash";
            this.tabPageFlash.Size = new System.Drawing.Size(992, 634);
            this.tabPageFlash.TabIndex = 2;
            this.tabPageFlash.Text = "Flash";
            this.treeViewFlash.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.treeViewFlash.Location = new System.Drawing.Point(8, 8);
            this.treeViewFlash.Name = "treeViewFlash";
            this.treeViewFlash.Size = new System.Drawing.Size(300, 618);
            this.treeViewFlash.TabIndex = 0;
            this.buttonFlashSetup.Location = new System.Drawing.Point(316, 8);
            this.buttonFlashSetup.Name = "buttonFlashSetup";
            this.buttonFlashSetup.Size = new System.Drawing.Size(100, 28);
            this.buttonFlashSetup.TabIndex = 1;
            this.buttonFlashSetup.Text = "Setup";
            this.buttonFlashSetup.Click += new System.EventHandler(this.buttonFlashSetup_Click);
            this.buttonFlashSelectFile.Location = new System.Drawing.Point(424, 8);
            this.buttonFlashSelectFile.Name = "buttonFlashSelectFile";
            this.buttonFlashSelectFile.Size = new System.Drawing.Size(100, 28);
            this.buttonFlashSelectFile.TabIndex = 2;
            this.buttonFlashSelectFile.Text = "Select File...";
            this.buttonFlashSelectFile.Click += new System.EventHandler(this.buttonFlashSelectFile_Click);
            this.buttonFlashload.Location = new System.Drawing.Point(532, 8);
            this.buttonFlashload.Name = "buttonFlashload";
            this.buttonFlashload.Size = new System.Drawing.Size(100, 28);
            this.buttonFlashload.TabIndex = 3;
            this.buttonFlashload.Text = "Flash";
            this.buttonFlashload.Click += new System.EventHandler(this.buttonFlashload_Click);
            this.labelFlashDevice.Location = new System.Drawing.Point(316, 44);
            this.labelFlashDevice.Name = "labelFlashDevice";
            this.labelFlashDevice.Size = new System.Drawing.Size(320, 64);
            this.labelFlashDevice.TabIndex = 4;
            this.labelFlashFile.Location = new System.Drawing.Point(644, 44);
            this.labelFlashFile.Name = "labelFlashFile";
            this.labelFlashFile.Size = new System.Drawing.Size(340, 64);
            this.labelFlashFile.TabIndex = 5;
            this.textBoxFlashFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFlashFile.Location = new System.Drawing.Point(316, 112);
            this.textBoxFlashFile.Name = "textBoxFlashFile";
            this.textBoxFlashFile.Size = new System.Drawing.Size(668, 20);
            this.textBoxFlashFile.TabIndex = 6;
            this.listBoxFlashStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxFlashStatus.Location = new System.Drawing.Point(316, 140);
            this.listBoxFlashStatus.Name = "listBoxFlashStatus";
            this.listBoxFlashStatus.Size = new System.Drawing.Size(668, 446);
            this.listBoxFlashStatus.TabIndex = 7;
            this.progressBarFlash.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBarFlash.Location = new System.Drawing.Point(316, 598);
            this.progressBarFlash.Name = "progressBarFlash";
            this.progressBarFlash.Size = new System.Drawing.Size(668, 28);
            this.progressBarFlash.TabIndex = 8;
            // 
            // tabPageTftp: the devices whose files TFTP reads, and the directory of the selected one
            // 
            this.tabPageTftp = new System.Windows.Forms.TabPage();
            this.treeViewTftpDevices = new System.Windows.Forms.TreeView();
            this.panelTftp = new System.Windows.Forms.Panel();
            this.tabControl1.Controls.Add(this.tabPageTftp);
            this.tabPageTftp.Controls.Add(this.panelTftp);
            this.tabPageTftp.Controls.Add(this.treeViewTftpDevices);
            this.tabPageTftp.Location = new System.Drawing.Point(4, 22);
            this.tabPageTftp.Name = "tabPageTftp";
            this.tabPageTftp.Size = new System.Drawing.Size(992, 634);
            this.tabPageTftp.Text = "TFTP";
            this.treeViewTftpDevices.Dock = System.Windows.Forms.DockStyle.Left;
            this.treeViewTftpDevices.HideSelection = false;
            this.treeViewTftpDevices.Name = "treeViewTftpDevices";
            this.treeViewTftpDevices.Size = new System.Drawing.Size(240, 634);
            this.treeViewTftpDevices.TabIndex = 0;
            this.treeViewTftpDevices.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewTftpDevices_AfterSelect);
            this.panelTftp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTftp.Name = "panelTftp";
            this.panelTftp.Size = new System.Drawing.Size(752, 634);
            this.panelTftp.TabIndex = 1;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 660);
            // Quad tab (QuadClass): the command and logging bar above, the live grids of zones 1/2
            // and 3/4 and the live chart beside them, the cal, TCR and auto-cal grids below
            this.tabPageQuad = new System.Windows.Forms.TabPage();
            this.flowLayoutPanelQuad = new System.Windows.Forms.FlowLayoutPanel();
            this.dataGridViewQuad12 = new System.Windows.Forms.DataGridView();
            this.dataGridViewQuad34 = new System.Windows.Forms.DataGridView();
            this.chartQuad = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabControlQuad = new System.Windows.Forms.TabControl();
            this.dataGridViewQuadCal = new System.Windows.Forms.DataGridView();
            this.dataGridViewQuadTcr = new System.Windows.Forms.DataGridView();
            this.dataGridViewQuadAutoCal = new System.Windows.Forms.DataGridView();
            this.textBoxQuadNotes = new System.Windows.Forms.TextBox();
            this.numericUpDownQuadInterval = new System.Windows.Forms.NumericUpDown();
            this.tabControl1.Controls.Add(this.tabPageQuad);
            this.tabPageQuad.Controls.Add(this.tabControlQuad);
            this.tabPageQuad.Controls.Add(this.flowLayoutPanelQuad);
            this.tabPageQuad.Name = "tabPageQuad";
            this.tabPageQuad.Text = "Quad";
            this.flowLayoutPanelQuad.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanelQuad.Height = 92;
            this.flowLayoutPanelQuad.Name = "flowLayoutPanelQuad";
            this.tabControlQuad.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlQuad.Name = "tabControlQuad";
            this.tabControlQuad.TabPages.Add("Zones 1/2");
            this.tabControlQuad.TabPages.Add("Zones 3/4");
            this.tabControlQuad.TabPages.Add("Chart");
            this.tabControlQuad.TabPages.Add("Cal");
            this.tabControlQuad.TabPages.Add("TCR");
            this.tabControlQuad.TabPages.Add("Auto Cal");
            this.tabControlQuad.TabPages[0].Controls.Add(this.dataGridViewQuad12);
            this.tabControlQuad.TabPages[1].Controls.Add(this.dataGridViewQuad34);
            this.tabControlQuad.TabPages[2].Controls.Add(this.chartQuad);
            this.tabControlQuad.TabPages[3].Controls.Add(this.dataGridViewQuadCal);
            this.tabControlQuad.TabPages[4].Controls.Add(this.dataGridViewQuadTcr);
            this.tabControlQuad.TabPages[5].Controls.Add(this.dataGridViewQuadAutoCal);
            this.dataGridViewQuad12.Name = "dataGridViewQuad12";
            this.dataGridViewQuad34.Name = "dataGridViewQuad34";
            this.dataGridViewQuadCal.Name = "dataGridViewQuadCal";
            this.dataGridViewQuadTcr.Name = "dataGridViewQuadTcr";
            this.dataGridViewQuadAutoCal.Name = "dataGridViewQuadAutoCal";
            foreach (System.Windows.Forms.DataGridView Grid in new[] { this.dataGridViewQuad12, this.dataGridViewQuad34, this.dataGridViewQuadCal, this.dataGridViewQuadTcr, this.dataGridViewQuadAutoCal })
            {
                Grid.Dock = System.Windows.Forms.DockStyle.Fill;
                Grid.AllowUserToAddRows = false;
                Grid.RowHeadersVisible = false;
                Grid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            }
            foreach (string Header in new[] { "Name", "Ch 1", "Ch 2", "Units", "New 1", "New 2" })
                this.dataGridViewQuadCal.Columns.Add(Header.Replace(" ", ""), Header);
            foreach (string Header in new[] { "Metric", "Value" })
            {
                this.dataGridViewQuadTcr.Columns.Add(Header, Header);
                this.dataGridViewQuadAutoCal.Columns.Add(Header, Header);
            }
            this.chartQuad.ChartAreas.Add(new System.Windows.Forms.DataVisualization.Charting.ChartArea());
            this.chartQuad.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartQuad.Name = "chartQuad";
            this.textBoxQuadNotes.Name = "textBoxQuadNotes";
            this.textBoxQuadNotes.Width = 200;
            this.numericUpDownQuadInterval.Name = "numericUpDownQuadInterval";
            this.numericUpDownQuadInterval.Minimum = 100;
            this.numericUpDownQuadInterval.Maximum = 60000;
            this.numericUpDownQuadInterval.Increment = 100;
            this.numericUpDownQuadInterval.Value = 1000;
            // Quad tab, the pages of the lowest-zone controller: ATS grid and trend chart, protection
            // grid and its six charts, power-delivery grid and its four charts, the set-point
            // scaling and rate grids, and the all-zones grid and chart; each page in a table
            this.tableLayoutPanelQuadAts = new System.Windows.Forms.TableLayoutPanel();
            this.dataGridViewQuadAts = new System.Windows.Forms.DataGridView();
            this.chartQuadAts = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tableLayoutPanelQuadProtection = new System.Windows.Forms.TableLayoutPanel();
            this.dataGridViewQuadProtection = new System.Windows.Forms.DataGridView();
            this.chartQuadZoneToZone = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartQuadZoneToTc = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartQuadRate = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartQuadLoadVoltage = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartQuadOverCurrent = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartQuadHeatsink = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tableLayoutPanelQuadPower = new System.Windows.Forms.TableLayoutPanel();
            this.dataGridViewQuadPower = new System.Windows.Forms.DataGridView();
            this.chartQuadCurrentLimit = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartQuadVoltageLimit = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartQuadSlew = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartQuadPowerDelivery = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tableLayoutPanelQuadScaling = new System.Windows.Forms.TableLayoutPanel();
            this.dataGridViewQuadScaling = new System.Windows.Forms.DataGridView();
            this.dataGridViewQuadRate = new System.Windows.Forms.DataGridView();
            this.tableLayoutPanelQuadAllZones = new System.Windows.Forms.TableLayoutPanel();
            this.dataGridViewQuadAllZones = new System.Windows.Forms.DataGridView();
            this.chartQuadAllZones = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabControlQuad.TabPages.Add("ATS");
            this.tabControlQuad.TabPages.Add("Protection");
            this.tabControlQuad.TabPages.Add("Power");
            this.tabControlQuad.TabPages.Add("Scaling");
            this.tabControlQuad.TabPages.Add("All Zones");
            this.tabControlQuad.TabPages[6].Controls.Add(this.tableLayoutPanelQuadAts);
            this.tabControlQuad.TabPages[7].Controls.Add(this.tableLayoutPanelQuadProtection);
            this.tabControlQuad.TabPages[8].Controls.Add(this.tableLayoutPanelQuadPower);
            this.tabControlQuad.TabPages[9].Controls.Add(this.tableLayoutPanelQuadScaling);
            this.tabControlQuad.TabPages[10].Controls.Add(this.tableLayoutPanelQuadAllZones);
            this.tableLayoutPanelQuadAts.Name = "tableLayoutPanelQuadAts";
            this.tableLayoutPanelQuadAts.ColumnCount = 2;
            this.tableLayoutPanelQuadAts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelQuadAts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelQuadAts.Controls.Add(this.dataGridViewQuadAts, 0, 0);
            this.tableLayoutPanelQuadAts.Controls.Add(this.chartQuadAts, 1, 0);
            // the protection grid's page sets the width of its first column itself (1030 or 1160)
            this.tableLayoutPanelQuadProtection.Name = "tableLayoutPanelQuadProtection";
            this.tableLayoutPanelQuadProtection.ColumnCount = 4;
            this.tableLayoutPanelQuadProtection.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1030F));
            this.tableLayoutPanelQuadProtection.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.tableLayoutPanelQuadProtection.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.tableLayoutPanelQuadProtection.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.tableLayoutPanelQuadProtection.RowCount = 2;
            this.tableLayoutPanelQuadProtection.Controls.Add(this.dataGridViewQuadProtection, 0, 0);
            this.tableLayoutPanelQuadProtection.SetRowSpan(this.dataGridViewQuadProtection, 2);
            this.tableLayoutPanelQuadProtection.Controls.Add(this.chartQuadZoneToZone, 1, 0);
            this.tableLayoutPanelQuadProtection.Controls.Add(this.chartQuadZoneToTc, 2, 0);
            this.tableLayoutPanelQuadProtection.Controls.Add(this.chartQuadRate, 3, 0);
            this.tableLayoutPanelQuadProtection.Controls.Add(this.chartQuadLoadVoltage, 1, 1);
            this.tableLayoutPanelQuadProtection.Controls.Add(this.chartQuadOverCurrent, 2, 1);
            this.tableLayoutPanelQuadProtection.Controls.Add(this.chartQuadHeatsink, 3, 1);
            this.tableLayoutPanelQuadPower.Name = "tableLayoutPanelQuadPower";
            this.tableLayoutPanelQuadPower.ColumnCount = 3;
            this.tableLayoutPanelQuadPower.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanelQuadPower.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanelQuadPower.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanelQuadPower.RowCount = 2;
            this.tableLayoutPanelQuadPower.Controls.Add(this.dataGridViewQuadPower, 0, 0);
            this.tableLayoutPanelQuadPower.SetRowSpan(this.dataGridViewQuadPower, 2);
            this.tableLayoutPanelQuadPower.Controls.Add(this.chartQuadCurrentLimit, 1, 0);
            this.tableLayoutPanelQuadPower.Controls.Add(this.chartQuadVoltageLimit, 2, 0);
            this.tableLayoutPanelQuadPower.Controls.Add(this.chartQuadSlew, 1, 1);
            this.tableLayoutPanelQuadPower.Controls.Add(this.chartQuadPowerDelivery, 2, 1);
            this.tableLayoutPanelQuadScaling.Name = "tableLayoutPanelQuadScaling";
            this.tableLayoutPanelQuadScaling.ColumnCount = 2;
            this.tableLayoutPanelQuadScaling.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelQuadScaling.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelQuadScaling.Controls.Add(this.dataGridViewQuadScaling, 0, 0);
            this.tableLayoutPanelQuadScaling.Controls.Add(this.dataGridViewQuadRate, 1, 0);
            this.tableLayoutPanelQuadAllZones.Name = "tableLayoutPanelQuadAllZones";
            this.tableLayoutPanelQuadAllZones.ColumnCount = 2;
            this.tableLayoutPanelQuadAllZones.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.tableLayoutPanelQuadAllZones.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanelQuadAllZones.Controls.Add(this.chartQuadAllZones, 0, 0);
            this.tableLayoutPanelQuadAllZones.Controls.Add(this.dataGridViewQuadAllZones, 1, 0);
            foreach (System.Windows.Forms.TableLayoutPanel Table in new[] { this.tableLayoutPanelQuadAts, this.tableLayoutPanelQuadProtection, this.tableLayoutPanelQuadPower, this.tableLayoutPanelQuadScaling, this.tableLayoutPanelQuadAllZones })
            {
                Table.Dock = System.Windows.Forms.DockStyle.Fill;
                if (Table.RowCount == 2)
                {
                    Table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
                    Table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
                }
                else
                {
                    Table.RowCount = 1;
                    Table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
                }
            }
            this.dataGridViewQuadAts.Name = "dataGridViewQuadAts";
            this.dataGridViewQuadProtection.Name = "dataGridViewQuadProtection";
            this.dataGridViewQuadPower.Name = "dataGridViewQuadPower";
            this.dataGridViewQuadScaling.Name = "dataGridViewQuadScaling";
            this.dataGridViewQuadRate.Name = "dataGridViewQuadRate";
            this.dataGridViewQuadAllZones.Name = "dataGridViewQuadAllZones";
            foreach (System.Windows.Forms.DataGridView Grid in new[] { this.dataGridViewQuadAts, this.dataGridViewQuadProtection, this.dataGridViewQuadPower, this.dataGridViewQuadScaling, this.dataGridViewQuadRate, this.dataGridViewQuadAllZones })
            {
                Grid.Dock = System.Windows.Forms.DockStyle.Fill;
                Grid.AllowUserToAddRows = false;
                Grid.RowHeadersVisible = false;
                Grid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            }
            foreach (string Header in new[] { "Item", "Zone 1", "Zone 2", "Units", "Show", "Zone 3", "Zone 4", "Zone 5", "Zone 6" })
                this.dataGridViewQuadAts.Columns.Add(Header == "Show" ? (System.Windows.Forms.DataGridViewColumn)new System.Windows.Forms.DataGridViewCheckBoxColumn { HeaderText = Header } : new System.Windows.Forms.DataGridViewTextBoxColumn { HeaderText = Header });
            foreach (string Header in new[] { "Name", "Status", "Value", "Ref Value", "Units", "Delta", "Leading", "Lagging", "Max", "Min", "Delay", "Warning High", "Warning Low", "Relax", "Override State", "Override Command" })
                this.dataGridViewQuadProtection.Columns.Add(Header.Replace(" ", ""), Header);
            foreach (string Header in new[] { "Item", "Zone 1", "Zone 2", "Zone 3", "Zone 4", "Zone 5", "Zone 6", "Units", "New 1", "New 2" })
                this.dataGridViewQuadPower.Columns[this.dataGridViewQuadPower.Columns.Add(Header.Replace(" ", ""), Header)].Visible = !Header.StartsWith("Zone") || Header == "Zone 1" || Header == "Zone 2";
            foreach (string Header in new[] { "Item", "Temperature", "Scale" })
                this.dataGridViewQuadScaling.Columns.Add(Header.Replace(" ", ""), Header);
            foreach (string Header in new[] { "Item", "Ramp PV", "Rate Up", "Rate Down" })
                this.dataGridViewQuadRate.Columns.Add(Header.Replace(" ", ""), Header);
            foreach (string Header in new[] { "Item", "Value" })
                this.dataGridViewQuadAllZones.Columns.Add(Header, Header);
            foreach (System.Windows.Forms.DataVisualization.Charting.Chart Chart in new[] { this.chartQuadAts, this.chartQuadZoneToZone, this.chartQuadZoneToTc, this.chartQuadRate, this.chartQuadLoadVoltage, this.chartQuadOverCurrent, this.chartQuadHeatsink,
                this.chartQuadCurrentLimit, this.chartQuadVoltageLimit, this.chartQuadSlew, this.chartQuadPowerDelivery, this.chartQuadAllZones })
            {
                Chart.Dock = System.Windows.Forms.DockStyle.Fill;
                Chart.ChartAreas.Add(new System.Windows.Forms.DataVisualization.Charting.ChartArea());
                Chart.Legends.Add(new System.Windows.Forms.DataVisualization.Charting.Legend());
            }
            // the series ProtectionClass looks up by name on the protection charts (it adds the Zone 2 ones itself)
            foreach (System.Windows.Forms.DataVisualization.Charting.Chart Chart in new[] { this.chartPedZoneToZone, this.chartPedZoneToTc, this.chartQuadZoneToZone, this.chartQuadZoneToTc })
                foreach (string Name in new[] { "InnerMax", "InnerMin", "InnerValue", "OuterMax", "OuterMin", "OuterValue" })
                    Chart.Series.Add(Name);
            foreach (System.Windows.Forms.DataVisualization.Charting.Chart Chart in new[] { this.chartPedRate, this.chartPedOverCurrent, this.chartPedHeatsink, this.chartQuadRate, this.chartQuadOverCurrent, this.chartQuadHeatsink })
                foreach (string Name in new[] { "InnerMax", "InnerValue", "OuterMax", "OuterValue" })
                    Chart.Series.Add(Name);
            foreach (System.Windows.Forms.DataVisualization.Charting.Chart Chart in new[] { this.chartPedLoadVoltage, this.chartQuadLoadVoltage })
                foreach (string Name in new[] { "InnerMax", "InnerMin", "InnerDelta", "OuterMax", "OuterMin", "OuterDelta" })
                    Chart.Series.Add(Name);
            this.Controls.Add(this.tabControl1);
            this.Name = "Form1";
            this.Text = "Dashboard";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            // 
            // tabPageRmzMapping: one page per RMZ mapping class, each holding the panel its class
            // fills (Form1.SetupRmzMapping)
            // 
            this.tabPageRmzMapping = new System.Windows.Forms.TabPage();
            this.tabControlRmzMapping = new System.Windows.Forms.TabControl();
            this.tabPageLoopSummary = new System.Windows.Forms.TabPage();
            this.panelLoopSummary = new System.Windows.Forms.Panel();
            this.tabPageLoop = new System.Windows.Forms.TabPage();
            this.panelLoop = new System.Windows.Forms.Panel();
            this.tabPageLimit = new System.Windows.Forms.TabPage();
            this.panelLimit = new System.Windows.Forms.Panel();
            this.tabPageCt = new System.Windows.Forms.TabPage();
            this.panelCt = new System.Windows.Forms.Panel();
            this.tabPageHeatDO = new System.Windows.Forms.TabPage();
            this.panelHeatDO = new System.Windows.Forms.Panel();
            this.tabPageHeatAO = new System.Windows.Forms.TabPage();
            this.panelHeatAO = new System.Windows.Forms.Panel();
            this.tabPageAuxSensor = new System.Windows.Forms.TabPage();
            this.panelAuxSensor = new System.Windows.Forms.Panel();
            this.tabPageDin = new System.Windows.Forms.TabPage();
            this.panelDin = new System.Windows.Forms.Panel();
            this.tabPageDout = new System.Windows.Forms.TabPage();
            this.panelDout = new System.Windows.Forms.Panel();
            this.tabPageAlarm1 = new System.Windows.Forms.TabPage();
            this.panelAlarm1 = new System.Windows.Forms.Panel();
            this.tabPageAlarm2 = new System.Windows.Forms.TabPage();
            this.panelAlarm2 = new System.Windows.Forms.Panel();
            this.tabPageAuxAnalog = new System.Windows.Forms.TabPage();
            this.panelAuxAnalog = new System.Windows.Forms.Panel();
            this.tabControl1.Controls.Add(this.tabPageRmzMapping);
            this.tabPageRmzMapping.Controls.Add(this.tabControlRmzMapping);
            this.tabPageRmzMapping.Location = new System.Drawing.Point(4, 22);
            this.tabPageRmzMapping.Name = "tabPageRmzMapping";
            this.tabPageRmzMapping.Size = new System.Drawing.Size(992, 634);
            this.tabPageRmzMapping.Text = "RMZ Mapping";
            this.tabControlRmzMapping.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlRmzMapping.Location = new System.Drawing.Point(0, 0);
            this.tabControlRmzMapping.Name = "tabControlRmzMapping";
            this.tabControlRmzMapping.SelectedIndex = 0;
            this.tabControlRmzMapping.Size = new System.Drawing.Size(992, 634);
            this.tabControlRmzMapping.Controls.Add(this.tabPageLoopSummary);
            this.tabPageLoopSummary.Controls.Add(this.panelLoopSummary);
            this.tabPageLoopSummary.Location = new System.Drawing.Point(4, 22);
            this.tabPageLoopSummary.Name = "tabPageLoopSummary";
            this.tabPageLoopSummary.Size = new System.Drawing.Size(984, 608);
            this.tabPageLoopSummary.TabIndex = 0;
            this.tabPageLoopSummary.Text = "Loop Summary";
            this.panelLoopSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLoopSummary.Name = "panelLoopSummary";
            this.tabControlRmzMapping.Controls.Add(this.tabPageLoop);
            this.tabPageLoop.Controls.Add(this.panelLoop);
            this.tabPageLoop.Location = new System.Drawing.Point(4, 22);
            this.tabPageLoop.Name = "tabPageLoop";
            this.tabPageLoop.Size = new System.Drawing.Size(984, 608);
            this.tabPageLoop.TabIndex = 1;
            this.tabPageLoop.Text = "Loop";
            this.panelLoop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLoop.Name = "panelLoop";
            this.tabControlRmzMapping.Controls.Add(this.tabPageLimit);
            this.tabPageLimit.Controls.Add(this.panelLimit);
            this.tabPageLimit.Location = new System.Drawing.Point(4, 22);
            this.tabPageLimit.Name = "tabPageLimit";
            this.tabPageLimit.Size = new System.Drawing.Size(984, 608);
            this.tabPageLimit.TabIndex = 2;
            this.tabPageLimit.Text = "Limit";
            this.panelLimit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLimit.Name = "panelLimit";
            this.tabControlRmzMapping.Controls.Add(this.tabPageCt);
            this.tabPageCt.Controls.Add(this.panelCt);
            this.tabPageCt.Location = new System.Drawing.Point(4, 22);
            this.tabPageCt.Name = "tabPageCt";
            this.tabPageCt.Size = new System.Drawing.Size(984, 608);
            this.tabPageCt.TabIndex = 3;
            this.tabPageCt.Text = "CT";
            this.panelCt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCt.Name = "panelCt";
            this.tabControlRmzMapping.Controls.Add(this.tabPageHeatDO);
            this.tabPageHeatDO.Controls.Add(this.panelHeatDO);
            this.tabPageHeatDO.Location = new System.Drawing.Point(4, 22);
            this.tabPageHeatDO.Name = "tabPageHeatDO";
            this.tabPageHeatDO.Size = new System.Drawing.Size(984, 608);
            this.tabPageHeatDO.TabIndex = 4;
            this.tabPageHeatDO.Text = "Heat Digital Out";
            this.panelHeatDO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelHeatDO.Name = "panelHeatDO";
            this.tabControlRmzMapping.Controls.Add(this.tabPageHeatAO);
            this.tabPageHeatAO.Controls.Add(this.panelHeatAO);
            this.tabPageHeatAO.Location = new System.Drawing.Point(4, 22);
            this.tabPageHeatAO.Name = "tabPageHeatAO";
            this.tabPageHeatAO.Size = new System.Drawing.Size(984, 608);
            this.tabPageHeatAO.TabIndex = 5;
            this.tabPageHeatAO.Text = "Heat Analog Out";
            this.panelHeatAO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelHeatAO.Name = "panelHeatAO";
            this.tabControlRmzMapping.Controls.Add(this.tabPageAuxSensor);
            this.tabPageAuxSensor.Controls.Add(this.panelAuxSensor);
            this.tabPageAuxSensor.Location = new System.Drawing.Point(4, 22);
            this.tabPageAuxSensor.Name = "tabPageAuxSensor";
            this.tabPageAuxSensor.Size = new System.Drawing.Size(984, 608);
            this.tabPageAuxSensor.TabIndex = 6;
            this.tabPageAuxSensor.Text = "Aux Sensor";
            this.panelAuxSensor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelAuxSensor.Name = "panelAuxSensor";
            this.tabControlRmzMapping.Controls.Add(this.tabPageDin);
            this.tabPageDin.Controls.Add(this.panelDin);
            this.tabPageDin.Location = new System.Drawing.Point(4, 22);
            this.tabPageDin.Name = "tabPageDin";
            this.tabPageDin.Size = new System.Drawing.Size(984, 608);
            this.tabPageDin.TabIndex = 7;
            this.tabPageDin.Text = "Digital In";
            this.panelDin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDin.Name = "panelDin";
            this.tabControlRmzMapping.Controls.Add(this.tabPageDout);
            this.tabPageDout.Controls.Add(this.panelDout);
            this.tabPageDout.Location = new System.Drawing.Point(4, 22);
            this.tabPageDout.Name = "tabPageDout";
            this.tabPageDout.Size = new System.Drawing.Size(984, 608);
            this.tabPageDout.TabIndex = 8;
            this.tabPageDout.Text = "Digital Out";
            this.panelDout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDout.Name = "panelDout";
            this.tabControlRmzMapping.Controls.Add(this.tabPageAlarm1);
            this.tabPageAlarm1.Controls.Add(this.panelAlarm1);
            this.tabPageAlarm1.Location = new System.Drawing.Point(4, 22);
            this.tabPageAlarm1.Name = "tabPageAlarm1";
            this.tabPageAlarm1.Size = new System.Drawing.Size(984, 608);
            this.tabPageAlarm1.TabIndex = 9;
            this.tabPageAlarm1.Text = "Alarm 1";
            this.panelAlarm1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelAlarm1.Name = "panelAlarm1";
            this.tabControlRmzMapping.Controls.Add(this.tabPageAlarm2);
            this.tabPageAlarm2.Controls.Add(this.panelAlarm2);
            this.tabPageAlarm2.Location = new System.Drawing.Point(4, 22);
            this.tabPageAlarm2.Name = "tabPageAlarm2";
            this.tabPageAlarm2.Size = new System.Drawing.Size(984, 608);
            this.tabPageAlarm2.TabIndex = 10;
            this.tabPageAlarm2.Text = "Alarm 2";
            this.panelAlarm2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelAlarm2.Name = "panelAlarm2";
            this.tabControlRmzMapping.Controls.Add(this.tabPageAuxAnalog);
            this.tabPageAuxAnalog.Controls.Add(this.panelAuxAnalog);
            this.tabPageAuxAnalog.Location = new System.Drawing.Point(4, 22);
            this.tabPageAuxAnalog.Name = "tabPageAuxAnalog";
            this.tabPageAuxAnalog.Size = new System.Drawing.Size(984, 608);
            this.tabPageAuxAnalog.TabIndex = 11;
            this.tabPageAuxAnalog.Text = "Aux Analog";
            this.panelAuxAnalog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelAuxAnalog.Name = "panelAuxAnalog";
            this.tabControl1.ResumeLayout(false);
            this.tabPageSetup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSetup)).EndInit();
            this.tabPageDevices.ResumeLayout(false);
            this.tabPageDevices.PerformLayout();
            this.panelParameters.ResumeLayout(false);
            this.panelParameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDisplayLevel)).EndInit();
            this.tabControlParameters.ResumeLayout(false);
            this.tabPageFiles.ResumeLayout(false);
            this.contextMenuDevices.ResumeLayout(false);
            this.tabPageLiveWatch.ResumeLayout(false);
            this.panelLiveWatchControls.ResumeLayout(false);
            this.panelLiveWatchControls.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLiveWatchInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLiveWatchXOrigin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartLiveWatch)).EndInit();
            this.tabPageCompare.ResumeLayout(false);
            this.tabPageCompare.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCompare)).EndInit();
            this.tabPageAssembly.ResumeLayout(false);
            this.tabPageAssembly.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAssemblyRead)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAssemblyWrite)).EndInit();
            this.tabPageGateway.ResumeLayout(false);
            this.tabPageGateway.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewGatewayCsv)).EndInit();
            this.tabPageTemplates.ResumeLayout(false);
            this.tabPageTemplates.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageSetup;
        private System.Windows.Forms.DataGridView dataGridViewSetup;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnSetupItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnSetupValue;
        private System.Windows.Forms.Button buttonSaveSettings;
        private System.Windows.Forms.TabPage tabPageDevices;
        private System.Windows.Forms.TreeView treeViewDevices;
        private System.Windows.Forms.Panel panelParameters;
        private System.Windows.Forms.Label labelDisplayLevel;
        private System.Windows.Forms.NumericUpDown numericUpDownDisplayLevel;
        private System.Windows.Forms.Label labelGroupBy;
        private System.Windows.Forms.ComboBox comboBoxGroupBy;
        private System.Windows.Forms.Button buttonSaveTab;
        private System.Windows.Forms.Label labelCommandValue;
        private System.Windows.Forms.TextBox textBoxCommandValue;
        private System.Windows.Forms.TextBox textBoxDeviceLog;
        private System.Windows.Forms.TabControl tabControlParameters;
        private System.Windows.Forms.TabPage tabPageFiles;
        private System.Windows.Forms.TreeView treeViewFiles;
        private System.Windows.Forms.ContextMenuStrip contextMenuDevices;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemUploadToTab;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemWriteTabToDevice;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSaveToFile;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSaveNonVolatile;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemReboot;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemFullDefaults;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSetModelNumber;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemReadModelNumber;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemReadRmzMode;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSetRmzMode;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSafeMode;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemGetAvailableDrives;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMountDrive;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemReadDriveStatus;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemValidateDataTypes;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemValidateAccess;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.TabPage tabPageQuad;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelQuad;
        private System.Windows.Forms.DataGridView dataGridViewQuad12;
        private System.Windows.Forms.DataGridView dataGridViewQuad34;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartQuad;
        private System.Windows.Forms.TabControl tabControlQuad;
        private System.Windows.Forms.DataGridView dataGridViewQuadCal;
        private System.Windows.Forms.DataGridView dataGridViewQuadTcr;
        private System.Windows.Forms.DataGridView dataGridViewQuadAutoCal;
        private System.Windows.Forms.TextBox textBoxQuadNotes;
        private System.Windows.Forms.NumericUpDown numericUpDownQuadInterval;
        private System.Windows.Forms.TabPage tabPageLiveWatch;
        private System.Windows.Forms.Panel panelLiveWatchControls;
        private System.Windows.Forms.Button buttonLiveWatchStart;
        private System.Windows.Forms.Button buttonLiveWatchStop;
        private System.Windows.Forms.Label labelLiveWatchInterval;
        private System.Windows.Forms.NumericUpDown numericUpDownLiveWatchInterval;
        private System.Windows.Forms.Button buttonLiveWatchSave;
        private System.Windows.Forms.Button buttonLiveWatchLoad;
        private System.Windows.Forms.Button buttonLiveWatchClear;
        private System.Windows.Forms.CheckBox checkBoxLiveWatchLog;
        private System.Windows.Forms.Label labelLiveWatchXOrigin;
        private System.Windows.Forms.Button buttonLiveWatchXDown;
        private System.Windows.Forms.NumericUpDown numericUpDownLiveWatchXOrigin;
        private System.Windows.Forms.Button buttonLiveWatchXUp;
        private System.Windows.Forms.Button buttonLiveWatchXReset;
        private System.Windows.Forms.Label labelLiveWatchMinY;
        private System.Windows.Forms.Button buttonLiveWatchMinYDown;
        private System.Windows.Forms.Button buttonLiveWatchMinYUp;
        private System.Windows.Forms.Label labelLiveWatchMaxY;
        private System.Windows.Forms.Button buttonLiveWatchMaxYDown;
        private System.Windows.Forms.Button buttonLiveWatchMaxYUp;
        private System.Windows.Forms.Panel panelLiveWatchGrid;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartLiveWatch;
        private System.Windows.Forms.TabPage tabPageRmzMapping;
        private System.Windows.Forms.TabControl tabControlRmzMapping;
        private System.Windows.Forms.TabPage tabPageLoopSummary;
        private System.Windows.Forms.Panel panelLoopSummary;
        private System.Windows.Forms.TabPage tabPageLoop;
        private System.Windows.Forms.Panel panelLoop;
        private System.Windows.Forms.TabPage tabPageLimit;
        private System.Windows.Forms.Panel panelLimit;
        private System.Windows.Forms.TabPage tabPageCt;
        private System.Windows.Forms.Panel panelCt;
        private System.Windows.Forms.TabPage tabPageHeatDO;
        private System.Windows.Forms.Panel panelHeatDO;
        private System.Windows.Forms.TabPage tabPageHeatAO;
        private System.Windows.Forms.Panel panelHeatAO;
        private System.Windows.Forms.TabPage tabPageAuxSensor;
        private System.Windows.Forms.Panel panelAuxSensor;
        private System.Windows.Forms.TabPage tabPageDin;
        private System.Windows.Forms.Panel panelDin;
        private System.Windows.Forms.TabPage tabPageDout;
        private System.Windows.Forms.Panel panelDout;
        private System.Windows.Forms.TabPage tabPageAlarm1;
        private System.Windows.Forms.Panel panelAlarm1;
        private System.Windows.Forms.TabPage tabPageAlarm2;
        private System.Windows.Forms.Panel panelAlarm2;
        private System.Windows.Forms.TabPage tabPageAuxAnalog;
        private System.Windows.Forms.Panel panelAuxAnalog;
        private System.Windows.Forms.TabPage tabPageCompare;
        private System.Windows.Forms.Label labelCompareNew;
        private System.Windows.Forms.TreeView treeViewCompareNew;
        private System.Windows.Forms.Label labelCompareReference;
        private System.Windows.Forms.TreeView treeViewCompareReference;
        private System.Windows.Forms.Button buttonCompareAll;
        private System.Windows.Forms.Button buttonCompareWritable;
        private System.Windows.Forms.Button buttonCompareSwap;
        private System.Windows.Forms.Button buttonCompareRefresh;
        private System.Windows.Forms.Button buttonCompareDocumentation;
        private System.Windows.Forms.Button buttonCompareSaveDelta;
        private System.Windows.Forms.Button buttonCompareSaveShort;
        private System.Windows.Forms.DataGridView dataGridViewCompare;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCompareLoop;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCompareParameter;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCompareCoe;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCompareSubIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCompareClass;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCompareClassName;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCompareMember;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCompareInstance;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCompareNewValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCompareReferenceValue;
        private System.Windows.Forms.TabPage tabPageAssembly;
        private System.Windows.Forms.TreeView treeViewAssemblyDevices;
        private System.Windows.Forms.Button buttonAssemblyChooser;
        private System.Windows.Forms.Button buttonAssemblyReadAll;
        private System.Windows.Forms.Label labelAssemblyRead;
        private System.Windows.Forms.DataGridView dataGridViewAssemblyRead;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyReadItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyReadName;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyReadClass;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyReadMember;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyReadInstance;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyReadDataType;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyReadValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyReadWriteValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyReadEnum;
        private System.Windows.Forms.Button buttonAssemblyReadAccept;
        private System.Windows.Forms.Button buttonAssemblyReadSetup;
        private System.Windows.Forms.Button buttonAssemblyReadValues;
        private System.Windows.Forms.Label labelAssemblyWrite;
        private System.Windows.Forms.DataGridView dataGridViewAssemblyWrite;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyWriteItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyWriteName;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyWriteClass;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyWriteMember;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyWriteInstance;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyWriteDataType;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyWriteValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyWriteWriteValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAssemblyWriteEnum;
        private System.Windows.Forms.Button buttonAssemblyWriteAccept;
        private System.Windows.Forms.Button buttonAssemblyWriteSetup;
        private System.Windows.Forms.Button buttonAssemblyWriteValues;
        private System.Windows.Forms.TabPage tabPageGateway;
        private System.Windows.Forms.Button buttonGatewaySetup;
        private System.Windows.Forms.Button buttonGatewayLoadCsv;
        private System.Windows.Forms.TreeView treeViewGatewayChooser;
        private System.Windows.Forms.DataGridView dataGridViewGatewayCsv;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnGatewayRegister;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnGatewayBus;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnGatewaySegment;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnGatewayZone;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnGatewayClass;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnGatewayInstance;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnGatewayMember;
        private System.Windows.Forms.TabPage tabPageTemplates;
        private System.Windows.Forms.Button buttonTemplatesRefresh;
        private System.Windows.Forms.TreeView treeViewTemplates;
        private System.Windows.Forms.TabPage tabPageProbeCal;
        private System.Windows.Forms.TabPage tabPageProbeProduction;
        private System.Windows.Forms.TabPage tabPageLoopTuning;
        private System.Windows.Forms.Label labelOpticChannel;
        private System.Windows.Forms.ComboBox comboBoxOpticChannel;
        private System.Windows.Forms.Button buttonProbeCalStart;
        private System.Windows.Forms.Button buttonProbeCalStop;
        private System.Windows.Forms.Button buttonRestartAverage;
        private System.Windows.Forms.Button buttonWriteCalTables;
        private System.Windows.Forms.Button buttonSaveCalTables;
        private System.Windows.Forms.Label labelDecayAverage;
        private System.Windows.Forms.TextBox textBoxDecayAverage;
        private System.Windows.Forms.Label labelDecayTime;
        private System.Windows.Forms.TextBox textBoxDecayTime;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartDecayTime;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartProbeReading;
        private System.Windows.Forms.DataGridView dataGridViewProbeOffsets;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnOffsetName;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnOffsetValue;
        private System.Windows.Forms.Label labelCalTable1;
        private System.Windows.Forms.DataGridView dataGridViewCalTable1;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCalPoint1;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCalTemperature1;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCalDecayTime1;
        private System.Windows.Forms.Label labelCalTable2;
        private System.Windows.Forms.DataGridView dataGridViewCalTable2;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCalPoint2;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCalTemperature2;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCalDecayTime2;
        private System.Windows.Forms.Label labelCalTable3;
        private System.Windows.Forms.DataGridView dataGridViewCalTable3;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCalPoint3;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCalTemperature3;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCalDecayTime3;
        private System.Windows.Forms.Label labelCalTable4;
        private System.Windows.Forms.DataGridView dataGridViewCalTable4;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCalPoint4;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCalTemperature4;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCalDecayTime4;
        private System.Windows.Forms.Label labelProductionChannel;
        private System.Windows.Forms.ComboBox comboBoxProductionChannel;
        private System.Windows.Forms.Button buttonProductionStart;
        private System.Windows.Forms.Button buttonProductionStop;
        private System.Windows.Forms.Button buttonCaptureTemp;
        private System.Windows.Forms.Button buttonCaptureCurrent;
        private System.Windows.Forms.Label labelRevision;
        private System.Windows.Forms.TextBox textBoxRevision;
        private System.Windows.Forms.Label labelDateCode;
        private System.Windows.Forms.TextBox textBoxDateCode;
        private System.Windows.Forms.Label labelProbeSerial;
        private System.Windows.Forms.TextBox textBoxProbeSerial;
        private System.Windows.Forms.Button buttonCaptureAndLog;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartProduction;
        private System.Windows.Forms.DataGridView dataGridViewProductionLog;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnLogRevision;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnLogDateCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnLogTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnLogSerial;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnLogTemperature;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnLogCurrent;
        private System.Windows.Forms.DataGridView dataGridViewPid;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPidName;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPidValue;
        private System.Windows.Forms.DataGridView dataGridViewInputValues;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnInputName;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnInputValue;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartInput;
        private System.Windows.Forms.TabPage tabPageFlash;
        private System.Windows.Forms.TreeView treeViewFlash;
        private System.Windows.Forms.Button buttonFlashSetup;
        private System.Windows.Forms.Button buttonFlashSelectFile;
        private System.Windows.Forms.Button buttonFlashload;
        private System.Windows.Forms.Label labelFlashDevice;
        private System.Windows.Forms.Label labelFlashFile;
        private System.Windows.Forms.TextBox textBoxFlashFile;
        private System.Windows.Forms.ListBox listBoxFlashStatus;
        private System.Windows.Forms.ProgressBar progressBarFlash;
        // Pedestal tab
        private System.Windows.Forms.TabPage tabPagePedestal;
        private System.Windows.Forms.TabControl tabControlPedestal;
        private System.Windows.Forms.TabPage tabPagePedLive;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPedLive;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelPedLive;
        private System.Windows.Forms.Button buttonPedWriteLive;
        private System.Windows.Forms.Button buttonPedClearFaults;
        private System.Windows.Forms.Button buttonPedControlRefTc;
        private System.Windows.Forms.Button buttonPedControlTwoWire;
        private System.Windows.Forms.Button buttonPedLiveMaxPlus;
        private System.Windows.Forms.Button buttonPedLiveMaxMinus;
        private System.Windows.Forms.Button buttonPedLiveMinPlus;
        private System.Windows.Forms.Button buttonPedLiveMinMinus;
        private System.Windows.Forms.Button buttonPedLiveTimePlus;
        private System.Windows.Forms.Button buttonPedLiveTimeMinus;
        private System.Windows.Forms.Button buttonPedLiveZeroTime;
        private System.Windows.Forms.DataGridView dataGridViewPedLive;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedLiveName;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedLiveZone1;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedLiveZone2;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedLiveUnits;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedLiveZone3;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedLiveZone4;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedLiveZone5;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedLiveZone6;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedLiveNew1;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedLiveNew2;
        private System.Windows.Forms.DataGridViewCheckBoxColumn columnPedLiveShow;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedLiveNew3;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedLiveNew4;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedLiveNew5;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedLiveNew6;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartPedLive;
        private System.Windows.Forms.ListBox listBoxPedEventLog;
        private System.Windows.Forms.TabPage tabPagePedPowerDelivery;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPedPowerDelivery;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelPedPowerDelivery;
        private System.Windows.Forms.Button buttonPedWritePower;
        private System.Windows.Forms.DataGridView dataGridViewPedPower;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPowerItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPowerZone1;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPowerZone2;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPowerZone3;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPowerZone4;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPowerZone5;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPowerZone6;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPowerUnits;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPowerNew1;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPowerNew2;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartPedCurrentLimit;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartPedVoltageLimit;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartPedSlew;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartPedPowerDelivery;
        private System.Windows.Forms.TabPage tabPagePedAts;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPedAts;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelPedAts;
        private System.Windows.Forms.Button buttonPedAtsMaxPlus;
        private System.Windows.Forms.Button buttonPedAtsMaxMinus;
        private System.Windows.Forms.Button buttonPedAtsMinPlus;
        private System.Windows.Forms.Button buttonPedAtsMinMinus;
        private System.Windows.Forms.Button buttonPedAtsTimePlus;
        private System.Windows.Forms.Button buttonPedAtsTimeMinus;
        private System.Windows.Forms.Button buttonPedAtsZeroTime;
        private System.Windows.Forms.DataGridView dataGridViewPedAts;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedAtsItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedAtsZone1;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedAtsZone2;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedAtsUnits;
        private System.Windows.Forms.DataGridViewCheckBoxColumn columnPedAtsShow;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedAtsZone3;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedAtsZone4;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedAtsZone5;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedAtsZone6;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartPedAts;
        private System.Windows.Forms.TabPage tabPagePedCalibration;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPedCalibration;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelPedCalibration;
        private System.Windows.Forms.Button buttonPedWriteCal;
        private System.Windows.Forms.Button buttonPedCommitCal1;
        private System.Windows.Forms.Button buttonPedCommitCal2;
        private System.Windows.Forms.Button buttonPedToggleCal;
        private System.Windows.Forms.Button buttonPedLegacyCal;
        private System.Windows.Forms.Button buttonPedCaptureLow;
        private System.Windows.Forms.Button buttonPedCaptureHigh;
        private System.Windows.Forms.DataGridView dataGridViewPedCal;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedCalItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedCalZone1;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedCalZone2;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedCalUnits;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedCalNew1;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedCalNew2;
        private System.Windows.Forms.TabPage tabPagePedScaling;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPedScaling;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelPedScaling;
        private System.Windows.Forms.Button buttonPedWriteScaling;
        private System.Windows.Forms.Button buttonPedWriteRates;
        private System.Windows.Forms.DataGridView dataGridViewPedScaling;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedScalingItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedScalingTemperature;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedScalingScale;
        private System.Windows.Forms.DataGridView dataGridViewPedRate;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedRateItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedRateRampPv;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedRateRateUp;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedRateRateDown;
        private System.Windows.Forms.TabPage tabPagePedSources;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPedSources;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelPedSources;
        private System.Windows.Forms.Button buttonPedWriteSources;
        private System.Windows.Forms.DataGridView dataGridViewPedSources;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedSourcesItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedSourcesLocation;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedSourcesValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedSourcesError;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedSourcesSelected;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedSourcesSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedSourcesZone;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedSourcesInstance;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedSourcesNewSelection;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedSourcesNewSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedSourcesNewZone;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedSourcesNewInstance;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedSourcesRemoteDevice;
        private System.Windows.Forms.TabPage tabPagePedMetrology;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPedMetrology;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelPedMetrology;
        private System.Windows.Forms.Button buttonPedWriteMetrology;
        private System.Windows.Forms.Button buttonPedWriteMetrics;
        private System.Windows.Forms.Button buttonPedClearMetrologyErrors;
        private System.Windows.Forms.DataGridView dataGridViewPedMetrology1;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology1Sensor;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology1Name;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology1Value;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology1Error;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology1Source;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology1Zone;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology1Instance;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology1NewSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology1NewZone;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology1NewInstance;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology1RemoteDevice;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology1X;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology1Y;
        private System.Windows.Forms.DataGridView dataGridViewPedMetrology2;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology2Sensor;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology2Name;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology2Value;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology2Error;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology2Source;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology2Zone;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology2Instance;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology2NewSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology2NewZone;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology2NewInstance;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology2RemoteDevice;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology2X;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology2Y;
        private System.Windows.Forms.DataGridView dataGridViewPedMetrology3;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology3Sensor;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology3Name;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology3Value;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology3Error;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology3Source;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology3Zone;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology3Instance;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology3NewSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology3NewZone;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology3NewInstance;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology3RemoteDevice;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology3X;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology3Y;
        private System.Windows.Forms.DataGridView dataGridViewPedMetrology4;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology4Sensor;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology4Name;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology4Value;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology4Error;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology4Source;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology4Zone;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology4Instance;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology4NewSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology4NewZone;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology4NewInstance;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology4RemoteDevice;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology4X;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology4Y;
        private System.Windows.Forms.DataGridView dataGridViewPedMetrology5;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology5Sensor;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology5Name;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology5Value;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology5Error;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology5Source;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology5Zone;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology5Instance;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology5NewSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology5NewZone;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology5NewInstance;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology5RemoteDevice;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology5X;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology5Y;
        private System.Windows.Forms.DataGridView dataGridViewPedMetrology6;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology6Sensor;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology6Name;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology6Value;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology6Error;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology6Source;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology6Zone;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology6Instance;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology6NewSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology6NewZone;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology6NewInstance;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology6RemoteDevice;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology6X;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetrology6Y;
        private System.Windows.Forms.DataGridView dataGridViewPedMetrics;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetricsItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetricsGroup1;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetricsGroup2;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetricsGroup3;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetricsGroup4;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetricsGroup5;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMetricsGroup6;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartPedMetrology;
        private System.Windows.Forms.TabPage tabPagePedProtection;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPedProtection;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelPedProtection;
        private System.Windows.Forms.Button buttonPedWriteProtection;
        private System.Windows.Forms.Button buttonPedClearProtection;
        private System.Windows.Forms.Button buttonPedFaultLog;
        private System.Windows.Forms.DataGridView dataGridViewPedProtection;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedProtectionName;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedProtectionStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedProtectionValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedProtectionRefValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedProtectionUnits;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedProtectionDelta;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedProtectionLeading;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedProtectionLagging;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedProtectionMax;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedProtectionMin;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedProtectionDelay;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedProtectionWarningHigh;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedProtectionWarningLow;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedProtectionRelax;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedProtectionOverrideState;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedProtectionOverrideCommand;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartPedZoneToZone;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartPedZoneToTc;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartPedRate;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartPedLoadVoltage;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartPedOverCurrent;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartPedHeatsink;
        private System.Windows.Forms.TabPage tabPagePedFaults;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPedFaults;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelPedFaults;
        private System.Windows.Forms.Button buttonPedWriteFaults;
        private System.Windows.Forms.Button buttonPedClearFaults2;
        private System.Windows.Forms.DataGridView dataGridViewPedMitigation;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMitigationCondition;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMitigationLimit;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMitigationUnits;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMitigationValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMitigationNewLimit;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMitigationDelay;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedMitigationNewDelay;
        private System.Windows.Forms.DataGridView dataGridViewPedFaults;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedFaultsCondition;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedFaultsLimit;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedFaultsUnits;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedFaultsValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedFaultsNewLimit;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedFaultsDelay;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedFaultsNewDelay;
        private System.Windows.Forms.DataGridView dataGridViewPedReadings;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedReadingsCondition;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedReadingsLimit;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedReadingsUnits;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedReadingsValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedReadingsNewLimit;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedReadingsDelay;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedReadingsNewDelay;
        private System.Windows.Forms.TabPage tabPagePedPrints;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPedPrints;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelPedPrints;
        private System.Windows.Forms.Button buttonPedSavePrints1;
        private System.Windows.Forms.Button buttonPedSavePrints2;
        private System.Windows.Forms.Button buttonPedCopyPrints12;
        private System.Windows.Forms.Button buttonPedCopyPrints21;
        private System.Windows.Forms.Button buttonPedCopyPrintsAll;
        private System.Windows.Forms.DataGridView dataGridViewPedPrints1;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPrints1Parameter;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPrints1Print1;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPrints1New1;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPrints1Print2;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPrints1New2;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPrints1Print3;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPrints1New3;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPrints1Print4;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPrints1New4;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPrints1Print5;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPrints1New5;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPrints1Print6;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPrints1New6;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPrints1Print7;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPrints1New7;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPrints1Print8;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPrints1New8;
        private System.Windows.Forms.DataGridView dataGridViewPedPrints2;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPrints2Parameter;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPrints2Print1;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPrints2New1;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPrints2Print2;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPrints2New2;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPrints2Print3;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPrints2New3;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPrints2Print4;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPrints2New4;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPrints2Print5;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPrints2New5;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPrints2Print6;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPrints2New6;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPrints2Print7;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPrints2New7;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPrints2Print8;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedPrints2New8;
        private System.Windows.Forms.TabPage tabPagePedRtoT;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPedRtoT;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelPedRtoT;
        private System.Windows.Forms.Button buttonPedReadRtoT1;
        private System.Windows.Forms.Button buttonPedReadRtoT2;
        private System.Windows.Forms.Button buttonPedWriteRtoT1;
        private System.Windows.Forms.Button buttonPedWriteRtoT2;
        private System.Windows.Forms.Button buttonPedWriteTcr1;
        private System.Windows.Forms.Button buttonPedWriteTcr2;
        private System.Windows.Forms.Button buttonPedNewCurve1;
        private System.Windows.Forms.Button buttonPedNewCurve2;
        private System.Windows.Forms.DataGridView dataGridViewPedRtoT1;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedRtoT1Row;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedRtoT1CalSP;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedRtoT1Filament;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedRtoT1TC;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedRtoT1Offset;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedRtoT1WattageGain;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedRtoT1Time;
        private System.Windows.Forms.DataGridView dataGridViewPedRtoRo1;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedRtoRo1Filament;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedRtoRo1RRo;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedRtoRo1R;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedRtoRo1Ro;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedRtoRo1PPM;
        private System.Windows.Forms.DataGridView dataGridViewPedTcr1;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedTcr1Item;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedTcr1Value;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedTcr1Units;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedTcr1New;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartPedOffset1;
        private System.Windows.Forms.DataGridView dataGridViewPedRtoT2;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedRtoT2Row;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedRtoT2CalSP;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedRtoT2Filament;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedRtoT2TC;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedRtoT2Offset;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedRtoT2WattageGain;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedRtoT2Time;
        private System.Windows.Forms.DataGridView dataGridViewPedRtoRo2;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedRtoRo2Filament;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedRtoRo2RRo;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedRtoRo2R;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedRtoRo2Ro;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedRtoRo2PPM;
        private System.Windows.Forms.DataGridView dataGridViewPedTcr2;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedTcr2Item;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedTcr2Value;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedTcr2Units;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedTcr2New;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartPedOffset2;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartPedRvsT;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartPedPpm;
        private System.Windows.Forms.TabPage tabPagePedAllZones;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPedAllZones;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartPedAllZones;
        private System.Windows.Forms.DataGridView dataGridViewPedAllZones;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedAllZonesItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPedAllZonesValue;
        private System.Windows.Forms.TabPage tabPagePedLogging;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelPedLogging;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelPedLogging;
        private System.Windows.Forms.Button buttonPedStartLogging;
        private System.Windows.Forms.Button buttonPedStopLogging;
        private System.Windows.Forms.Label labelPedLogging;
        private System.Windows.Forms.TabPage tabPageTftp;
        private System.Windows.Forms.TreeView treeViewTftpDevices;
        private System.Windows.Forms.Panel panelTftp;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelQuadAts;
        private System.Windows.Forms.DataGridView dataGridViewQuadAts;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartQuadAts;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelQuadProtection;
        private System.Windows.Forms.DataGridView dataGridViewQuadProtection;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartQuadZoneToZone;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartQuadZoneToTc;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartQuadRate;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartQuadLoadVoltage;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartQuadOverCurrent;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartQuadHeatsink;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelQuadPower;
        private System.Windows.Forms.DataGridView dataGridViewQuadPower;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartQuadCurrentLimit;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartQuadVoltageLimit;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartQuadSlew;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartQuadPowerDelivery;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelQuadScaling;
        private System.Windows.Forms.DataGridView dataGridViewQuadScaling;
        private System.Windows.Forms.DataGridView dataGridViewQuadRate;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelQuadAllZones;
        private System.Windows.Forms.DataGridView dataGridViewQuadAllZones;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartQuadAllZones;
    }
}
