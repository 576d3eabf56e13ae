/*
 * Keeps a live watch list of device parameters, shows it in a tree grid and plots it on a chart.
 * The chart item list is the shared state: LoadFromDisk (from LiveWatch.csv) or AddMember fill it,
 * BuildGrid shows it, and SaveToDisk writes it back. A Windows Forms timer drives the rest. Each
 * tick links items to connected devices and their members; while started, it also sends read
 * requests per polling group, refreshes grid values and appends a point to each linked item's
 * series. Setup must run before any grid work, and Start builds the polling list and series that
 * the tick then uses.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CommonTools;

using Talvevan.EZZone.Watbus;
using Talvevan.EZZone.Watbus.ComDriver;
using Talvevan.EZZone.Watbus.DeviceDriver;
using Talvevan.Tools;

namespace Talvevan
{
	public class LiveCharting
	{
		/// <summary>
		/// Used only by LoadFromDisk, to look up each item's data type and class name from its
		/// class and member ids.
		/// </summary>
		private WatbusDictionaryClass WatbusDictionary = new WatbusDictionaryClass();

		/// <summary>
		/// Device list supplied by the owner. MaintainConnections locks it while searching. It must
		/// be assigned before any tick finds a chart item with no device, because a lock on a null
		/// reference throws.
		/// </summary>
		public List<DeviceClass> Devices;
		/// <summary>
		/// Central list of watched parameters. Grid, chart, polling, file I/O and the logging
		/// service all work from it.
		/// </summary>
		private List<ChartItemClass> ChartItems = new List<ChartItemClass>();

		public System.Windows.Forms.DataVisualization.Charting.Chart MyChart;
		PollingClass PollingControl = new PollingClass();
		/// <summary>
		/// Point cap per chart series. UpdateChart trims a series once it grows past this.
		/// </summary>
		private int MaxPoints = 10000;

		public Panel TreeGridHome;
		public TreeListView TreeGrid;

		private bool Running = false;
		public LoggingServiceClass LoggingService;

		public Gui_Controllers.EditParameterForm EditForm;

		private int NAME_COLUMN = 0;
		private int DEV_COLUMN = 1;
		private int ZONE_COLUMN = 2;
		private int INSTANCE_COLUMN = 3;
		private int VALUE_COLUMN = 4;
		private int NEW_VALUE_COLUMN = 5;
		private int LOG_COLUMN = 6;
		public System.Windows.Forms.Timer ActionTimer;
		/// <summary>
		/// Set after a double-click so that the next node expansion is undone in
		/// TreeGrid_NotifyAfterExpand.
		/// </summary>
		private bool RightClicking = false;

		/// <summary>
		/// Read by Start; when true, logging starts together with charting.
		/// </summary>
		public bool LoggingRequest;
		/// <summary>
		/// Requested tick period in milliseconds. Timer_Tick clamps it to 100..20000 before
		/// applying it.
		/// </summary>
		public int UserInterval;

		public LiveCharting()
		{
			UserInterval = 500;
			
			// The timer is enabled straight away, so connection upkeep begins on the first tick
			// even before Start is called.
			ActionTimer = new Timer();
			ActionTimer.Interval = 500;

			ActionTimer.Tick += new EventHandler(Timer_Tick);
			ActionTimer.Enabled = true;

			// The logging service receives the same ChartItems list instance that this class
			// edits.
			LoggingService = new LoggingServiceClass(ChartItems);

		} // LiveCharting

		public LiveCharting(Panel HostingPanel) : this()
		{
			// Setup parents the tree grid to this panel, so it has to be set before Setup runs.
			TreeGridHome = HostingPanel;
		} // LiveCharting(Panel)

		/// <summary>
		/// closer
		/// </summary>
		~LiveCharting()
		{
			Running = false;
			ActionTimer.Enabled = false;
		} // destructor

		/// <summary>
		/// Called when the timer ticks.
		/// </summary>
		public void Timer_Tick(object sender, System.EventArgs e)
		{
			// Linking runs on every tick, even while stopped, so items can come on-line before
			// Start. Polling, grid and chart work only happen while Running.
			MaintainConnections();
			if (!Running) return;
			DoPolling();
			UpdateGrid();
			UpdateChart();

			//update Interval
			if (UserInterval < 100) UserInterval = 100;
			// Example: UserInterval 50 becomes 100 and 30000 becomes 20000. The clamped value
			// takes effect from the next tick, and only while Running.
			if (UserInterval > 20000) UserInterval = 20000;
			ActionTimer.Interval = UserInterval;

		} // Timer tick

		#region UI Setup

		/// <summary>
		/// Do all the setup stuff for the tree/grid control.
		/// </summary>
		public void Setup()
		{

			//right click options
			ContextMenuStrip RightClickMenu = new ContextMenuStrip();
			// Item texts double as command keys. RightClickOptions_ItemClicked dispatches by
			// comparing ClickedItem.Text, so any rename here must be matched there.
			RightClickMenu.Items.Add("Delete");
			RightClickMenu.Items.Add("Write Value");			
			ToolStripMenuItem RenameMenu = new ToolStripMenuItem();
			RenameMenu.Name = "Rename Parameter";
			RenameMenu.Text = "Rename Parameter";
			RightClickMenu.Items.Add(RenameMenu);
			RightClickMenu.ItemClicked += new ToolStripItemClickedEventHandler(RightClickOptions_ItemClicked);

			// A new tree grid is created on each call, so Setup is expected to run once per
			// hosting panel.
			TreeGrid = new TreeListView();
			TreeGrid.KeyDown += new KeyEventHandler(TreeGrid_KeyDown);
			TreeGrid.MouseDoubleClick += new MouseEventHandler(TreeGrid_DoubleClick);
			TreeGrid.Name = "treeListViewCharting";
			TreeGrid.Location = new System.Drawing.Point(1, 1);
			TreeGrid.Dock = DockStyle.Fill;
			TreeGrid.TabIndex = 2;
			TreeGrid.Parent = TreeGridHome;
			TreeGrid.Images = new ImageList();
			TreeGrid.ContextMenuStrip = RightClickMenu;

			// Paired with RightClicking: lets a double-click open the editor without leaving the
			// node expanded.
			TreeGrid.NotifyAfterExpand += new TreeListView.NotifyAfterHandler(TreeGrid_NotifyAfterExpand);

			TreeListColumn ParameterColumn = new TreeListColumn("Name");
			ParameterColumn.Width = 240;
			ParameterColumn.Caption = "Parameter";

			TreeListColumn ValueColumn = new TreeListColumn("Value");
			ValueColumn.Width = 80;
			ValueColumn.Caption = "Value";
			
			TreeListColumn NewValueColumn = new TreeListColumn("NewValue");
			NewValueColumn.Width = 80;
			NewValueColumn.Caption = "New Value";

			// Only the Parameter and Value columns are added. Node cell 0 holds the name and cell
			// 1 holds the value or status text.
			TreeGrid.Columns.Add(ParameterColumn);
			TreeGrid.Columns.Add(ValueColumn);


		} // Setup

		void TreeGrid_NotifyAfterExpand(Node node, bool isExpanding)
		{
			if (isExpanding) 
			{
				// The flag is consumed by the first expansion after a double-click. That expansion
				// is collapsed again, and later expansions behave normally.
				if (RightClicking) 
				{
					// collapse the toggled node
					node.Collapse();
					RightClicking = false;
				}
			}

		}




		void TreeGrid_DoubleClick(object sender, System.EventArgs e)
		{
			OpenEditor();
			// Set after the editor opens, so the expansion caused by the same double-click gets
			// reversed.
			RightClicking = true; // turn off nodecollapse
			
		} // double clicked

		void TreeGrid_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return) OpenEditor();
		}

		/// <summary>
		/// Handle event when right click tool is clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void RightClickOptions_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem.Text == "Delete")
			{
				// Removes the chart item tagged on each selected node. The grid is rebuilt
				// afterwards; the polling list is only rebuilt by Start.
				foreach (Node n in TreeGrid.NodesSelection)
				{
					ChartItemClass chartItem;

					chartItem = n.Tag as ChartItemClass;
					//search watchlist for matching member
					ChartItems.Remove(chartItem);

				} // selection
				BuildGrid();
			}
			else if (e.ClickedItem.Text == "Add")
			{
				return;
			}
			else if (e.ClickedItem.Text == "Rename Parameter")
			{
				RenameParameter(sender,e);
			} // Rename Parameter
			else if (e.ClickedItem.Text == "Write Value")
			{
				OpenEditor();
			} // Write Value

		} // ItemClickedHandler

		/// <summary>
		/// Offers a text box in the rename menu to give the selected parameter a new name.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void RenameParameter(object sender, ToolStripItemClickedEventArgs e)
		{
			// The clicked item is the Rename Parameter menu item built in Setup, which carries the
			// text box as its drop-down.
			ToolStripMenuItem RenameMenu = e.ClickedItem as ToolStripMenuItem;
			
			ToolStripMenuItem s = new ToolStripMenuItem();
			s.Text = "New Name";

			// Nothing happens unless the first selected node carries a chart item.
			if (TreeGrid.NodesSelection.Count == 0) return;
			ChartItemClass chartItem = TreeGrid.NodesSelection[0].Tag as ChartItemClass;
			if (chartItem == null) return;


			TreeListView TLV = sender as TreeListView;

			ToolStripTextBox textbox = new ToolStripTextBox();
			textbox.AcceptsReturn = false;
			textbox.AcceptsTab = false;
			textbox.BackColor = System.Drawing.Color.White;
			textbox.Text = "New Name";
			textbox.Name = "New Name";
			textbox.KeyPress += new KeyPressEventHandler(tstbGetName_KeyPress);

			// The text box is added on the first rename only. Later calls reuse it and just clear
			// its text.
			if (RenameMenu.DropDownItems.Count == 0)
			{
				RenameMenu.DropDownItems.Add(textbox);
			}
			else
			{
				RenameMenu.DropDownItems[0].Text = "";
			}
			RenameMenu.DropDownItems[0].Select();


			// Each time the drop-down opens, its first item's text is cleared so the user types
			// into an empty box.
			RenameMenu.DropDownOpened += new EventHandler(strip_DropDownOpened);

		} // RenameText()

		void strip_DropDownOpened(object sender, EventArgs e)
		{
			ToolStripMenuItem item = sender as ToolStripMenuItem;
			item.DropDownItems[0].Text = "";
		}

		void tstbGetName_KeyPress(object sender, KeyPressEventArgs e)
		{
			ChartItemClass chartItem;

			ToolStripTextBox tstb = sender as ToolStripTextBox;
			if (!e.KeyChar.Equals(null))
			{
				// Enter commits the rename. The name goes into FileData (what SaveToDisk writes)
				// and the node caption becomes "name instance", for example "Setpoint 2".
				if (e.KeyChar == '\r')
				{
					// interpret as select
					try
					{
						chartItem = TreeGrid.NodesSelection[0].Tag as ChartItemClass;
						if (chartItem == null) return;

						chartItem.FileData.ParameterName = tstb.Text;
						chartItem.ParamNode[0] = chartItem.FileData.ParameterName + " " + chartItem.FileData.Instance.ToString();

						//get the parent and close so the action stops and the rename occurs.
						ToolStrip strip = tstb.GetCurrentParent();
						// Hiding the drop-down closes the menu once the rename is applied.
						// Exceptions in this block are swallowed, so a failed rename leaves things
						// as they were.
						strip.Hide();
					}
					catch
					{
					}
				}
				else if (e.KeyChar == ',')
				{
					// Commas are turned into underscores because SaveToDisk joins fields with
					// commas and LoadFromDisk splits on commas and semicolons.
					e.KeyChar = '_';
				}
			}
				
		}

		public void OpenEditor()
		{
			// Uses only the first selected node. Non-chart nodes, items not yet linked to a
			// member, and members whose Access is not "RW" produce no editor.
			if (TreeGrid.NodesSelection.Count == 0) return;
			ChartItemClass chartItem = TreeGrid.NodesSelection[0].Tag as ChartItemClass;
			if (chartItem == null) return;

			MemberDataClass Member = chartItem.MemberData;
			if (Member == null) return;
			if (Member.Access == "RW") ShowValueEditor(Member);

		} // OpenEditor

		private void ShowValueEditor(MemberDataClass Member)
		{
			// A new, non-modal form is created on each call, and this field keeps the latest one.
			// The selected node travels with the form and comes back through the callback.
			EditForm = new Talvevan.Gui_Controllers.EditParameterForm();
			EditForm.StartPosition = FormStartPosition.CenterScreen;
			EditForm.MemberNode = TreeGrid.NodesSelection[0];
			EditForm.textBoxParameterName.Text = Member.Name;
			EditForm.textBoxValue.Text = Member.Value.String;
			EditForm.textBoxDataType.Text = Member.DataType;
			EditForm.textBoxClassId.Text = Member.ClassId.ToString();
			EditForm.textBoxMemberId.Text = Member.MemberId.ToString();
			EditForm.textBoxInstance.Text = Member.Instance.ToString();
							
			// ENUM members get a combo box filled from the value's enum list, preset to the
			// current enum text. Other types hide it.
			if (Member.DataType == "ENUM")
			{
				EditForm.comboBoxEnum.Visible = true;
				EditForm.labelEnum.Visible = true;
				Member.Value.FillComboBoxWithEnums(EditForm.comboBoxEnum);
				EditForm.comboBoxEnum.Text = Member.Value.EnumString;
			}
			else
			{
				EditForm.comboBoxEnum.Visible = false;
				EditForm.labelEnum.Visible = false;
			} // enum
			// The form reports the entered value through EditComplete.
			EditForm.ValueChangeCallback = new Gui_Controllers.SendAnswerDelegate(EditComplete);

			EditForm.Mode = "DeviceOnly";
			EditForm.Show();
		} // ShowValueEditor()

		
		private void EditComplete(string NewValueString, Node MemberNode, string Target, string InstancesTargeted)
		{

			ChartItemClass chartItem = MemberNode.Tag as ChartItemClass;
			if (chartItem == null) return;
			MemberDataClass TargetMember = chartItem.MemberData;
			if (TargetMember == null) return;

			// The member's value is replaced from the entered text before the target is checked.
			// The in-memory value changes even when nothing is written to the device.
			TargetMember.Value.LoadViaTextValue(TargetMember.ClassId, TargetMember.MemberId, NewValueString);

			// A device write happens only when the form's target is "WriteToDevice". The write
			// response handler does nothing.
			if (Target == "WriteToDevice") 
			{
				// Only single Writes to device are allowed in Charting
				TargetMember.Device.WriteSingle(TargetMember,new Callback(EditWriteResponse));
			}

		} // EditComplete 
		private void EditWriteResponse(Transaction Trans)
		{
		} // Write Response


		#endregion UI Setup


		/// <summary>
		/// this step is only done on start.  It prepares the points for polling.  Once grid is locked, 
		/// we must rebuild the polling list if poll list is changes.
		/// </summary>
		public void BuildPollingList()
		{
			// indpolls are grouped with random polls.  No need to do anything here.
			// set targets and callbacks
			foreach (ChartItemClass chartItem in ChartItems)
			{
				// Every chart item is handed to the polling controller; PrepareList then organises
				// them into the groups that DoPolling sweeps.
				PollingControl.AddPoint(chartItem);
			}

			// prepare list for polling
			PollingControl.PrepareList();
		} // BuildPollingList

		/// <summary>
		/// Link chart items to their devices and parameters once these are connected.
		/// </summary>
		private void MaintainConnections()
		{
			// Each item advances at most one step per tick. First it finds its device by bus and
			// zone, next it finds its member by class/member/instance, and when the member's
			// device reference has become null the member lookup is repeated.
			foreach (ChartItemClass chartItem in ChartItems)
			{
				// find corresponding device property
				if (chartItem.Device == null)
				{
					lock (Devices) // enumeration maintianed by this device thread 
					{
						// The first device whose connection type equals the saved bus and whose
						// zone equals the saved zone is used. If none matches, Device stays null
						// and the search repeats on the next tick.
						chartItem.Device = Devices.Find(delegate(DeviceClass D) 
							{return (D.ConnectionType == chartItem.FileData.InterfaceBus) &&
								  (D.DeviceInfo.Zone == chartItem.FileData.Zone);});
					} // Lock
				}
				else if (chartItem.MemberData == null)
				{
					//get the parameter from the device based on cmi
					chartItem.MemberData = chartItem.Device.FindParamViaCMI(chartItem.FileData.ClassId, chartItem.FileData.MemberId, chartItem.FileData.Instance);
					// The status cell is set after the lookup; UpdateGrid overwrites it with the
					// value on the next running tick.
					chartItem.ParamNode[1] = "On-Line";
				}
				else if (chartItem.MemberData.Device == null)
				{
					//get the parameter from the device based on cmi
					chartItem.MemberData = chartItem.Device.FindParamViaCMI(chartItem.FileData.ClassId, chartItem.FileData.MemberId, chartItem.FileData.Instance);
					chartItem.ParamNode[1] = "On-Line";
				} // on-reconnect

			} // foreach watchitem
		} // MaintainConections


		/// <summary>
		/// run the IndPolls.
		/// </summary>
		public void DoPolling()
		{
			// Each random read asks for the CMI attribute only.
			List<AttributeId> Attrs = new List<AttributeId>();
			Attrs.Add(AttributeId.CmiApp); // judt the cmi attribute please

			// Polling sweep
			foreach (PollingGroupClass PollingItem in PollingControl.PollingGroupList)
			{
				// Groups without a device or with an empty request list are skipped. One
				// ReadRandom is issued per remaining group on every running tick.
				if (PollingItem.Device != null)
				{
					if (PollingItem.RequestList.Count > 0)
					{
						PollingItem.Device.ReadRandom(PollingItem.RequestList, Attrs, new Callback(PollComplete));
					}
				}
			} // for polling items

		} // DoPolling
		/// <summary>
		/// The callback does nothing. UpdateGrid and UpdateChart read whatever value the member
		/// objects hold at that point.
		/// </summary>
		private void PollComplete(Transaction Trans)
		{

		} // Poll Complete
		

		public void UpdateGrid()
		{
			// Relies on BuildGrid having set ParamNode. Items not yet linked to a member keep
			// their existing status text.
			foreach (ChartItemClass chartItem in ChartItems)
			{
				if (chartItem.MemberData == null) continue;
				//member value
				chartItem.ParamNode[1] = chartItem.MemberData.Value.String;

				// The LogPoint text is compared case-insensitively, so "True" and "TRUE" both
				// count. The icon is also set on the first child node, which BuildGrid always
				// creates as the device node.
				if (chartItem.FileData.LogPoint.ToUpper() == "TRUE") 
				{
					// Set log node
					chartItem.ParamNode.ImageId = 9;
					Node LogNode = chartItem.ParamNode.Nodes[0];
					LogNode.ImageId = 9;
				}
			} //forearach
			TreeGrid.Refresh();
		} // UpdateGrid

		public void UpdateChart()
		{
			float value = 0;
			bool SkipPoint;
			DateTime timestamp;
			
			string XValue;

			try
			{
				foreach (ChartItemClass item in ChartItems)
				{
					// The item's monitor is taken so that any other code locking the same item
					// waits while a point is added.
					lock (item)
					{
					SkipPoint = false;

					// Unlinked items get no point. Items linked after Start have no series until
					// Start runs again.
					if (item.MemberData == null) continue;
					if (!SkipPoint) value = item.MemberData.Value.Float;

					if (item.ChartSeries != null)
					{
						timestamp = DateTime.Now;
						// The X value is a time-of-day label, for example "14:05:09", so points
						// taken within the same second share a label.
						XValue = timestamp.TimeOfDay.ToString("hh\\:mm\\:ss");
						
						// Trimming happens in bursts. At 10001 points the oldest are removed until
						// 8000 remain (2001 removals), and the next trim comes after about 2000
						// more ticks.
						if (item.ChartSeries.Points.Count > MaxPoints)
						{
							//remove old points beyond the maximum thats showing
							while (item.ChartSeries.Points.Count > (MaxPoints * 0.8))
								item.ChartSeries.Points.RemoveAt(0);
						}

						// The try wraps the whole loop, so an exception ends this tick's pass for
						// all remaining items.
						item.ChartSeries.Points.AddXY(XValue, value);
					} // useable
					} // lock
				} // for eatnch
			} // try
			catch { }
		}

		/// <summary>
		/// Call when grid is showing.  This will reference existing ChartItems objects and cross-link with their 
		/// display nodes.  Called at startup after ChartItems authored and also after each change.
		/// </summary>
		public void BuildGrid()
		{
			// All nodes are recreated and each item's ParamNode is replaced, so any expansion
			// state is lost. The node's Tag links it back to the item for menu, editor and rename
			// handlers.
			TreeGrid.Nodes.Clear();
			foreach (ChartItemClass chartItem in ChartItems)
			{
				chartItem.ParamNode = TreeGrid.Nodes.Add("");
				chartItem.ParamNode.Tag = chartItem;
				// The device node must stay the first child; UpdateGrid uses Nodes[0] for the log
				// icon.
				Node DevNode = chartItem.ParamNode.Nodes.Add("");
				// Unlinked items are labelled from saved file data and marked Off-Line. Linked
				// items use live member and device data, which needs Device to be set whenever
				// MemberData is.
				if (chartItem.MemberData == null) 
				{
					chartItem.ParamNode[0] = chartItem.FileData.ParameterName + " " + chartItem.FileData.Instance.ToString();
					chartItem.ParamNode[1] = "Off-Line";
					DevNode[0] = chartItem.FileData.ModelNumber;
				}
				else
				{
					chartItem.ParamNode[0] = chartItem.MemberData.NameWithInstance;
					chartItem.ParamNode[1] = chartItem.MemberData.Value.String;
					DevNode[0] = chartItem.Device.DeviceInfo.ModelNumber;
				} // not online

				// The detail rows put a label in cell 0 and the saved id or value in cell 1.
				DevNode = chartItem.ParamNode.Nodes.Add("Zone");
				DevNode[1] = chartItem.FileData.Zone.ToString();

				// More Detail Nodes
				DevNode = chartItem.ParamNode.Nodes.Add("Class: " + chartItem.FileData.ClassName);
				DevNode[1] = chartItem.FileData.ClassId.ToString();
				DevNode = chartItem.ParamNode.Nodes.Add("Member: " + chartItem.FileData.ParameterName);
				DevNode[1] = chartItem.FileData.MemberId.ToString();
				DevNode = chartItem.ParamNode.Nodes.Add("Instance");
				DevNode[1] = chartItem.FileData.Instance.ToString();
				DevNode = chartItem.ParamNode.Nodes.Add("DataType");
				DevNode[1] = chartItem.FileData.DataType;
				
			} // foreach
		} // BuildGrid



		public void AddMember(MemberDataClass MemberData, DeviceClass Device)
		{
			// Duplicates are detected by comparing both device and member with ==. A match returns
			// without changes.
			foreach (ChartItemClass chartItem in ChartItems) 
			{
				if ((chartItem.Device == Device) && (chartItem.MemberData == MemberData)) 
				{
					return;
				} // found already
			} // for each

			ChartItemClass NewChartItem;
			NewChartItem = new ChartItemClass();
			ChartItems.Add(NewChartItem);
			NewChartItem.Device = Device;
			NewChartItem.MemberData = MemberData;

			// FileData is filled so the item can be saved and relinked later by zone, bus and
			// class/member/instance. New items start with logging off.
			NewChartItem.FileData.Zone = Device.DeviceInfo.Zone;
			NewChartItem.FileData.ClassId = MemberData.ClassId;
			NewChartItem.FileData.MemberId = MemberData.MemberId;
			NewChartItem.FileData.ParameterName = MemberData.Name;
			NewChartItem.FileData.Instance = MemberData.Instance;
			NewChartItem.FileData.InterfaceBus = Device.ConnectionType;
			NewChartItem.FileData.ModelNumber = Device.DeviceInfo.ModelNumber;
			NewChartItem.FileData.DataType = MemberData.DataType;
			NewChartItem.FileData.LogPoint = "False";
			BuildGrid();
		} // AddMember
		#region UI Controlls
		public void Start()
		{
			// Rebuilds polling groups and chart series from the current list; list changes made
			// after Start take effect at the next Start.
			BuildPollingList(); // setups up lists for polling
			MyChart.Series.Clear();
			foreach (ChartItemClass chartItem in ChartItems)
			{
				// Only items already linked to both a device and a member get a FastLine series,
				// with the legend showing name and instance.
				if (chartItem.Device == null) continue;
				if (chartItem.MemberData == null) continue;

				chartItem.ChartSeries = new System.Windows.Forms.DataVisualization.Charting.Series();
				chartItem.ChartSeries.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
				chartItem.ChartSeries.LegendText = chartItem.MemberData.Name + " " + chartItem.MemberData.Instance.ToString();
				MyChart.Series.Add(chartItem.ChartSeries);
			} // all items
			// Setting Running lets Timer_Tick poll, refresh and plot.
			Running = true;
			if (LoggingRequest) LoggingService.StartLogging();

		} // Start

		public void Stop()
		{
			// Logging is stopped whether or not it was started. The timer keeps running, so
			// connection upkeep continues.
			LoggingService.StopLogging();

			Running = false;
		} // Stop

		public void WriteValues()
		{
		} // WriteValues


		private void WriteResponse(Transaction Trans)
		{
		} // WriteResponse

		public void DefaultFile()
		{
			// Leaves an empty list and a file containing only the header line.
			ChartItems.Clear();
			SaveToDisk();
		} // DefaultFile


		public void SaveToDisk()
		{
			StreamWriter MyStreamWriter;
			string CsvLine;
			string FileHeader;

			// Relative path, so the file lives in the process's current working directory.
			string FileName = "LiveWatch.csv";

			//set readable
			bool ReadOnly;
			// A read-only file is made writable first so that the StreamWriter can overwrite it.
			if (File.Exists(FileName))
			{
				ReadOnly = (File.GetAttributes(FileName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
				if (ReadOnly) File.SetAttributes(FileName, (File.GetAttributes(FileName) & (~FileAttributes.ReadOnly)));
			}

			MyStreamWriter = new StreamWriter(FileName);

			// LoadFromDisk finds columns by these header names, so the column order here can
			// change without breaking loading.
			FileHeader = "Name,Class,Member,Instance,Zone,DataType,Connection,Log,ModelNumber";
			MyStreamWriter.WriteLine(FileHeader);

			// Values
			foreach (ChartItemClass ChartItem in ChartItems)
			{
				// Fields are written unquoted. A comma in a name would shift later columns, which
				// is why the rename box replaces commas.
				CsvLine = ChartItem.FileData.ParameterName + ",";
				CsvLine = CsvLine + ChartItem.FileData.ClassId.ToString() + ",";
				CsvLine = CsvLine + ChartItem.FileData.MemberId.ToString() + ",";
				CsvLine = CsvLine + ChartItem.FileData.Instance.ToString() + ",";
				CsvLine = CsvLine + ChartItem.FileData.Zone.ToString() + ",";
				CsvLine = CsvLine + ChartItem.FileData.DataType + ",";
				CsvLine = CsvLine + ChartItem.FileData.InterfaceBus + ",";
				CsvLine = CsvLine + ChartItem.FileData.LogPoint.ToString() + ",";
				CsvLine += ChartItem.FileData.ModelNumber;
				MyStreamWriter.WriteLine(CsvLine);
			} // for each


			MyStreamWriter.Close();
		} // SaveToDisk
		public void LoadFromDisk()
		{
			StreamReader MyStreamReader;
			string CsvLine;
			string FileHeader;
			string[] CsvItems;
			List<string> Header;
			int Name;
			int Class;
			int Member;
			int Instance;
			int Zone;
			int InterfaceBus;
			int DataType;
			int DeviceType;
			int LogPoint;
			int ModelNumber;

			byte Result;
			byte TempInstance;
			byte TempZone;
			string TempInterfaceBus;
			string TempModelNumber = "RMxx-xxxx-xxxx";
			string TempDataType;
			string TempLogPoint;
			byte TempClass;
			byte TempMember;
			string TempName;
			ChartItemClass ChartItem;
			string FileName = "LiveWatch.csv";

			// If the file is missing, a header-only file is written first, giving an empty list.
			if (!File.Exists(FileName)) DefaultFile();

			MyStreamReader = new StreamReader(FileName);
			// An empty file, a header shorter than 3 characters or a first header field other than
			// "Name" returns early and leaves the current list untouched.
			if (MyStreamReader.EndOfStream) { MyStreamReader.Close(); return; }

			FileHeader = MyStreamReader.ReadLine();
			if (FileHeader.Length < 3) { MyStreamReader.Close(); return; }

			string[] headerItems = FileHeader.Split(',',';');
			if (headerItems[0] != "Name") { MyStreamReader.Close(); return; }

			Header = new List<string>(headerItems);
			// Column positions come from the header, so files with columns in another order still
			// load. A missing column gives -1.
			Name = Header.IndexOf("Name");
			Class = Header.IndexOf("Class");
			Member = Header.IndexOf("Member");
			Instance = Header.IndexOf("Instance");
			Zone = Header.IndexOf("Zone");
			InterfaceBus = Header.IndexOf("Connection");
			DataType = Header.IndexOf("DataType");
			DeviceType = Header.IndexOf("DeviceType");
			LogPoint = Header.IndexOf("Log");
			ModelNumber = Header.IndexOf("ModelNumber");

			// The existing list is cleared only after the header is accepted.
			ChartItems.Clear();
			while (!MyStreamReader.EndOfStream)
			{
				CsvLine = MyStreamReader.ReadLine();
				// Lines shorter than 3 characters, such as blank lines, are skipped.
				if (CsvLine.Length < 3) continue;

				CsvItems = CsvLine.Split(',',';');
				TempName = CsvItems[Name];
				// Class and member must be valid byte numbers; byte.Parse throws otherwise, and
				// nothing here catches it.
				TempClass = byte.Parse(CsvItems[Class]);
				TempMember = byte.Parse(CsvItems[Member]);
				TempInterfaceBus = CsvItems[InterfaceBus];
				TempDataType = CsvItems[DataType];
				// A model number is read only when that column exists past index 0. Otherwise the
				// default text set above is used.
				if (ModelNumber > 0) TempModelNumber = CsvItems[ModelNumber];
				
				// Example: an Instance cell of "x" or "300" fails to parse as a byte, so instance
				// 1 is used.
				if (byte.TryParse(CsvItems[Instance], out Result)) TempInstance = Result;
				else TempInstance = 1;


				TempLogPoint = CsvItems[LogPoint];

				// An unparsable zone falls back to 16.
				if (byte.TryParse(CsvItems[Zone], out Result)) TempZone = Result;
				else TempZone = 16;

				ChartItem = new ChartItemClass();

				ChartItem.FileData.ParameterName = TempName;
				ChartItem.FileData.ModelNumber = TempModelNumber;
				ChartItem.FileData.ClassId = TempClass;
				ChartItem.FileData.MemberId = TempMember;
				ChartItem.FileData.Instance = TempInstance;
				ChartItem.FileData.Zone = TempZone;
				ChartItem.FileData.InterfaceBus = TempInterfaceBus;
				// The data type comes from the dictionary for the class and member, not from the
				// file's DataType column.
				ChartItem.FileData.DataType = WatbusDictionary.GetMemberDataType(TempClass, TempMember);
				ChartItem.FileData.ClassName = WatbusDictionary.GetClassName(TempClass);
				ChartItem.FileData.LogPoint = TempLogPoint;

				ChartItems.Add(ChartItem);

			} // While report lines remain


			MyStreamReader.Close();
			// The grid is rebuilt with every item off-line; MaintainConnections links them on
			// later ticks.
			BuildGrid();
		} // LoadFromDisk
		public void ResetXOrgin()
		{
			MyChart.ChartAreas[0].AxisX.Minimum = 0;
		} // reset

		#region AxisController
		/// <summary>
		/// The step grows with the visible range. Example: range 250 gives step 20, so a minimum of
		/// 0 becomes 20. A range of 1 or less gives step 0, so nothing moves.
		/// </summary>
		public double IncreaseXOrigin()
		{
			try
			{
				double Range = MyChart.ChartAreas[0].AxisX.Maximum - MyChart.ChartAreas[0].AxisX.Minimum;
				double Scale;
				if (Range > 3000) Scale = 1000;
				else if (Range > 1000) Scale = 100;
				else if (Range > 500) Scale = 50;
				else if (Range > 100) Scale = 20;
				else if (Range > 20) Scale = 5;
				else if (Range > 10) Scale = 2;
				else if (Range > 1) Scale = 1;
				else Scale = 0;

				MyChart.ChartAreas[0].AxisX.Minimum += Scale;
				// The minimum is rounded to a whole number after each step. Any exception leaves
				// the axis as it was, and the current minimum is returned.
				MyChart.ChartAreas[0].AxisX.Minimum = Math.Round(MyChart.ChartAreas[0].AxisX.Minimum, 0);
			}

			catch {}
			return MyChart.ChartAreas[0].AxisX.Minimum;
		} // IncreaseXOrigin

		public double DecreaseXOrigin()
		{
			try
			{
				// Minimums below 1 are not lowered further.
				if (MyChart.ChartAreas[0].AxisX.Minimum < 1) return MyChart.ChartAreas[0].AxisX.Minimum;

				double Range = MyChart.ChartAreas[0].AxisX.Maximum - MyChart.ChartAreas[0].AxisX.Minimum;
				double Scale;
				// Uses the same step table as IncreaseXOrigin, except that small ranges always
				// step by 1.
				if (Range > 3000) Scale = 1000;
				else if (Range > 1000) Scale = 100;
				else if (Range > 500) Scale = 50;
				else if (Range > 100) Scale = 20;
				else if (Range > 20) Scale = 5;
				else if (Range > 10) Scale = 2;
				else Scale = 1;

				MyChart.ChartAreas[0].AxisX.Minimum -= Scale;
				MyChart.ChartAreas[0].AxisX.Minimum = Math.Round(MyChart.ChartAreas[0].AxisX.Minimum, 0);
			}

			catch {}
			return MyChart.ChartAreas[0].AxisX.Minimum;
		} // DecreaseXOrigin
		public double ChangeXOrigin(double NewValue)
		{
			//watch boundary conditions
			double RoundValue =  Math.Round(NewValue,0);
			// The rounded value is applied only when it lies between 0 and the current maximum
			// (maximum excluded). Otherwise the minimum is unchanged. Either way the current
			// minimum is returned.
			if (RoundValue >= 0)
				if (RoundValue < MyChart.ChartAreas[0].AxisX.Maximum)
				MyChart.ChartAreas[0].AxisX.Minimum = Math.Round(NewValue, 0);

			return MyChart.ChartAreas[0].AxisX.Minimum;
		} // ChangeXOrigin(Double NewValue)



		public double DecreaseMinY()
		{
			try
			{
				double Range = MyChart.ChartAreas[0].AxisY.Maximum - MyChart.ChartAreas[0].AxisY.Minimum;
				double Scale;
				// Example: range 50 gives step 5, so a minimum of 10 becomes 5. The Y limits are
				// rounded to one decimal, not to whole numbers.
				if (Range > 3000) Scale = 1000;
				else if (Range > 1000) Scale = 100;
				else if (Range > 500) Scale = 50;
				else if (Range > 100) Scale = 20;
				else if (Range > 20) Scale = 5;
				else if (Range > 10) Scale = 2;
				else Scale = 1;

				double newValue = (MyChart.ChartAreas[0].AxisY.Minimum - Scale);
				newValue = Math.Round(newValue, 1);
				// dont set lower limit above upper limit
				if (newValue < MyChart.ChartAreas[0].AxisY.Maximum) 
					MyChart.ChartAreas[0].AxisY.Minimum = newValue;
			}
			catch {}
			return MyChart.ChartAreas[0].AxisY.Minimum;
		} // DecreaseMinY
		public double IncreaseMinY()
		{

			try
			{
				double Range = MyChart.ChartAreas[0].AxisY.Maximum - MyChart.ChartAreas[0].AxisY.Minimum;
				double Scale;
				// Same table as DecreaseMinY, but a range of 1 or less gives step 0.
				if (Range > 3000) Scale = 1000;
				else if (Range > 1000) Scale = 100;
				else if (Range > 500) Scale = 50;
				else if (Range > 100) Scale = 20;
				else if (Range > 20) Scale = 5;
				else if (Range > 10) Scale = 2;
				else if (Range > 1) Scale = 1;
				else Scale = 0;

				double newValue = (MyChart.ChartAreas[0].AxisY.Minimum + Scale);
				newValue = Math.Round(newValue, 1);
				// dont set lower limit above upper limit
				if (newValue < MyChart.ChartAreas[0].AxisY.Maximum) 
					MyChart.ChartAreas[0].AxisY.Minimum = newValue;

			}
			catch {}
			return MyChart.ChartAreas[0].AxisY.Minimum;
		} // IncreaseMinY

		public double DecreaseMaxY()
		{
			try
			{
				double Range = MyChart.ChartAreas[0].AxisY.Maximum - MyChart.ChartAreas[0].AxisY.Minimum;
				double Scale;
				if (Range > 3000) Scale = 1000;
				else if (Range > 1000) Scale = 100;
				else if (Range > 500) Scale = 50;
				else if (Range > 100) Scale = 20;
				else if (Range > 20) Scale = 5;
				else if (Range > 10) Scale = 2;
				else if (Range > 1) Scale = 1;
				else Scale = 0;

				double newValue = (MyChart.ChartAreas[0].AxisY.Maximum - Scale);
				newValue = Math.Round(newValue, 1);
				// dont set upper limit below lower limit
				if (newValue > MyChart.ChartAreas[0].AxisY.Minimum) 
					MyChart.ChartAreas[0].AxisY.Maximum = newValue;

			}
			catch {}
			return MyChart.ChartAreas[0].AxisY.Maximum;
		} // decreasey Max
		public double IncreaseMaxY()
		{
			try
			{
				double Range = MyChart.ChartAreas[0].AxisY.Maximum - MyChart.ChartAreas[0].AxisY.Minimum;
				double Scale;
				// This table tops out at 100: ranges above 1000 step by 100. Example: max 100, min
				// 0 gives range 100, step 5, new max 105.
				if (Range > 1000) Scale = 100;
				else if (Range > 500) Scale = 50;
				else if (Range > 100) Scale = 20;
				else if (Range > 20) Scale = 5;
				else if (Range > 10) Scale = 2;
				else Scale = 1;

				double newValue = (MyChart.ChartAreas[0].AxisY.Maximum + Scale);
				newValue = Math.Round(newValue, 1);
				// dont set upper limit below lower limit
				if (newValue > MyChart.ChartAreas[0].AxisY.Minimum) 
					MyChart.ChartAreas[0].AxisY.Maximum = newValue;

			}
			catch {}
			return MyChart.ChartAreas[0].AxisY.Maximum;
		} // increaseyMax
		#endregion Axiscontroller
		#endregion UIControls



	}
}
