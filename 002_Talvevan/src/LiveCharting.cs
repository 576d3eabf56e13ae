/*
 * Ties saved parameter descriptions to live device members and uses them to drive polling, a tree
 * grid and a strip chart. A WinForms timer ticks on the UI thread from construction onward. Each
 * tick first tries to bind chart items to devices and members. Only after Start sets the running
 * flag does a tick also issue reads, refresh grid values and append one chart point per item.
 * Items enter the shared list through AddMember or LoadFromDisk, and both rebuild the grid, which
 * stores each item's node for later updates. Setup must run with TreeGridHome set before any grid
 * method. MyChart must be set before Start. Other helpers step the chart's axis limits and zoom
 * with the mouse wheel.
 */
using CommonTools;
using Talvevan.EZZone.Watbus;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Talvevan.Gui_Controllers;

namespace Talvevan
{
   public class LiveCharting
   {
      /// <summary>
      /// Device list searched when binding items; it is locked during the search, so code locking
      /// the same list cannot change it mid-search.
      /// </summary>
      public List<DeviceClass> Devices;
      public Chart MyChart;
      /// <summary>
      /// Read only by Start, to decide whether the logging service starts with charting.
      /// </summary>
      public bool LoggingRequest;
      /// <summary>
      /// Panel that becomes the tree grid's parent in Setup.
      /// </summary>
      public Panel TreeGridHome;
      public TreeListView TreeGrid;
      public LoggingServiceClass LoggingService;
      public EditParameterForm EditForm;
      
      /// <summary>
      /// Used by LoadFromDisk to look up a data type and class name from class and member ids.
      /// </summary>
      WatbusDictionaryClass WatbusDictionary = new WatbusDictionaryClass();
      /// <summary>
      /// The one list every grid, polling, chart and file method walks; it is handed to the logging
      /// service at construction, which is why later code empties it with Clear instead of
      /// replacing it.
      /// </summary>
      List<ChartItemClass> ChartItems = new List<ChartItemClass>();      

      /// <summary>
      /// Filled from the chart items by BuildPollingList; DoPolling walks its groups.
      /// </summary>
      PollingClass PollingControl = new PollingClass();
      /// <summary>
      /// Once a series holds more than this many points, UpdateChart trims it back to 80 percent of
      /// it.
      /// </summary>
      int MaxPoints = 10000;

      /// <summary>
      /// Gates polling, grid and chart updates in Timer_Tick; only Start and Stop change it.
      /// </summary>
      bool Running = false;
      public Timer ActionTimer;
      /// <summary>
      /// Requested tick period in milliseconds, clamped to 100 to 20000 on each tick before it is
      /// applied.
      /// </summary>
      public int UserInterval;

      /// <summary>
      /// Set by the double-click handler so the expansion that the double click also causes is
      /// undone once.
      /// </summary>
      bool RightClicking = false;     
      /// <summary>
      /// Keeps repeated Start calls from attaching the wheel handler more than once.
      /// </summary>
      bool WheelAssigned = false;

      /// <summary>
      /// The timer is enabled immediately, so item binding runs every 500 ms even before Start is
      /// called.
      /// </summary>
      public LiveCharting()
      {
        UserInterval = 500;       
        ActionTimer = new Timer();
        ActionTimer.Interval = 500;
        ActionTimer.Tick += new EventHandler(Timer_Tick);
        ActionTimer.Enabled = true;
        LoggingService = new LoggingServiceClass(ChartItems);
      }

      /// <summary>
      /// The panel is only stored here; Setup later parents the grid to it.
      /// </summary>
      public LiveCharting(Panel HostingPanel) : this()
      {
        TreeGridHome = HostingPanel;
      }     

      ~LiveCharting()
      {
        Running = false;
        ActionTimer.Enabled = false;
      }

      /// <summary>
      /// Connections are maintained before the running check, so items can go on-line while
      /// charting is stopped. Polling, grid and chart updates follow in that order, and the grid
      /// and chart read whatever values the member objects hold at this moment.
      /// </summary>
      public void Timer_Tick(object sender, EventArgs e)
      {
        MaintainConnections();
        if (!Running) return;

        DoPolling();
        UpdateGrid();
        UpdateChart();

        // The clamp turns a request of 50 into 100 and 30000 into 20000. The result applies from
        // the next tick and is also passed to the logging service.
        if (UserInterval < 100) UserInterval = 100;
        if (UserInterval > 20000) UserInterval = 20000;
        ActionTimer.Interval = UserInterval;
        LoggingService.UserInterval = UserInterval;
      }

      #region "Grid Maintenance"

      int NAME_COLUMN = 0, DEV_COLUMN=1, ZONE_COLUMN=2, INSTANCE_COLUMN=3, VALUE_COLUMN=4,NEW_VALUE_COLUMN=5, LOG_COLUMN=6;
               
      /// <summary>
      /// Menu actions are matched by their text in RightClickOptions_ItemClicked, so any text
      /// changed here must change there too. The rename entry is built as a named ToolStripMenuItem
      /// because RenameParameter casts the clicked item to one to hang a text box under it.
      /// </summary>
      public  void Setup()
      {
        ContextMenuStrip rightClickOptions = new ContextMenuStrip();
        rightClickOptions.Items.Add("Delete");
        rightClickOptions.Items.Add("Write Value");
        rightClickOptions.Items.Add("Save List");
        rightClickOptions.Items.Add("Load List");
        ToolStripMenuItem renamePar = new ToolStripMenuItem();
        renamePar.Name = "Rename Parameter";
        renamePar.Text = "Rename Parameter";
        rightClickOptions.Items.Add(renamePar);
        rightClickOptions.ItemClicked += new ToolStripItemClickedEventHandler(RightClickOptions_ItemClicked);

        TreeGrid = new TreeListView();
        TreeGrid.Resize += TreeGrid_Resize;
        TreeGrid.KeyDown += TreeGrid_KeyDown;
        TreeGrid.MouseDoubleClick += TreeGrid_DoubleClick;
        TreeGrid.Location = new System.Drawing.Point(1, 1);
        TreeGrid.Name = "treeListViewCharting";
        TreeGrid.Dock = System.Windows.Forms.DockStyle.Fill;
        TreeGrid.TabIndex = 2;
        TreeGrid.Parent = TreeGridHome;
        TreeGrid.Images = new ImageList();
        TreeGrid.ContextMenuStrip = rightClickOptions;

        TreeGrid.NotifyAfterExpand += TreeGrid_NotifyAfterExpand;

        // The grid has two columns; node index 0 fills the Parameter column and index 1 fills the
        // Value column throughout this class.
        TreeListColumn col;
        col = new TreeListColumn("Name");
        col.Width = 240;
        col.Caption = "Parameter";
        TreeListColumn col2 = new TreeListColumn("Value");
        col2.Width = 80;
        col2.Caption = "Value";

        TreeGrid.Columns.Add(col);
        TreeGrid.Columns.Add(col2);
      }
      /// <summary>
      /// A grid shrunk below 2 pixels in either direction is forced to 30 in that direction; for
      /// example, 0 by 200 becomes 30 by 200.
      /// </summary>
      void TreeGrid_Resize(object sender, EventArgs e)
      {
        Size gridSize = TreeGrid.Size;
        gridSize.Height = TreeGrid.Size.Height;
        gridSize.Width = TreeGrid.Size.Width;
        if (TreeGrid.Size.Height < 2)
        {
          gridSize.Height = 30;
          TreeGrid.Size = gridSize;
        }
        if (TreeGrid.Size.Width < 2)
        {
          gridSize.Width = 30;
          TreeGrid.Size = gridSize;
        }
      }
      /// <summary>
      /// When the double-click flag is pending, the next expansion is collapsed again and the flag
      /// cleared, so it is undone only once.
      /// </summary>
      void TreeGrid_NotifyAfterExpand(Node node, bool isExpanding)
      {
        if (isExpanding)
        {
          if (RightClicking)
          {
            node.Collapse();            
            RightClicking = false;
          }
        }
      }
      void TreeGrid_DoubleClick(object sender, EventArgs e)
      {
        OpenEditor();
        RightClicking = true;
      }            
      /// <summary>
      /// Enter opens the editor like a double click but does not set the collapse flag.
      /// </summary>
      void TreeGrid_KeyDown(object sender, KeyEventArgs e)
      {
        if (e.KeyCode == Keys.Return) OpenEditor();
      }
      void RightClickOptions_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
      {
        if (e.ClickedItem.Text == "Delete")
        {
          ChartItemClass chartItem;
          // Only parent nodes carry a chart item in their tag; child nodes give null, and removing
          // null from the list has no effect.
          foreach (Node node in TreeGrid.NodesSelection)
          {
            chartItem = node.Tag as ChartItemClass;
            ChartItems.Remove(chartItem);
          }
          BuildGrid();
        }
        else if (e.ClickedItem.Text == "Add")
        {
          return;
        }
        else if (e.ClickedItem.Text == "Rename Parameter")
        {
          RenameParameter(sender, e);
        }
        else if (e.ClickedItem.Text == "Write Value")
        {
          OpenEditor();          
        }
        else if (e.ClickedItem.Text == "Load List")
        {
          LoadList();
        }
        else if (e.ClickedItem.Text == "Save List")
        {
          SaveList();
        }
      }
      /// <summary>
      /// Works on the first selected node only; a child node, or no selection, leaves the name
      /// unchanged.
      /// </summary>
      public void RenameParameter(object sender, ToolStripItemClickedEventArgs e)
      {
        ChartItemClass chartItem;
        ToolStripMenuItem tms = e.ClickedItem as ToolStripMenuItem;

        if (TreeGrid.NodesSelection.Count <= 0) return;
        chartItem = TreeGrid.NodesSelection[0].Tag as ChartItemClass;
        if (chartItem == null) return;
        
        ToolStripTextBox newNameEntry = new ToolStripTextBox();
        newNameEntry.AcceptsReturn = false;
        newNameEntry.AcceptsTab = false;
        newNameEntry.BackColor = Color.White;
        newNameEntry.Text = "New Name";
        newNameEntry.Name = "New Name";
        newNameEntry.KeyPress += tstbGetName_KeyPress;

        // The first call adds the text box to the rename drop-down; later calls blank the existing
        // first entry instead, so the drop-down holds one entry.
        if (tms.DropDownItems.Count == 0)
        {
          tms.DropDownItems.Add(newNameEntry);
        }
        else
        {
          tms.DropDownItems[0].Text = "";
        }
        tms.DropDownItems[0].Select();
        
        tms.DropDownOpened += strip_DropDownOpened;                                                           
      }
      /// <summary>
      /// Clears the text box whenever the drop-down opens, so the user types into an empty box
      /// rather than over the placeholder.
      /// </summary>
      void strip_DropDownOpened(object sender, EventArgs e)
      {
        ToolStripMenuItem ddItem  = sender as ToolStripMenuItem;
        ddItem.DropDownItems[0].Text = "";
      }
      /// <summary>
      /// Enter commits the typed name and hides the drop-down; any exception during the commit
      /// abandons the rename without a message.
      /// </summary>
      private void tstbGetName_KeyPress(object sender, KeyPressEventArgs e)
      {
        ChartItemClass chartItem;
        ToolStripTextBox tstb = sender as ToolStripTextBox;        
        if (!e.KeyChar.Equals(null))
        {
          if (e.KeyChar == '\r')
          {
            try
            {
              chartItem = TreeGrid.NodesSelection[0].Tag as ChartItemClass;
              if (chartItem == null) return;
              // The name goes into the file data, which SaveToDisk writes and BuildGrid shows for
              // items without member data; items with member data show the member's own name after
              // a rebuild.
              chartItem.FileData.ParameterName = tstb.Text;
              // Shows the name followed by the instance, so "Setpoint" with instance 2 reads
              // "Setpoint 2".
              chartItem.ParamNode[0] = chartItem.FileData.ParameterName + " " + chartItem.FileData.Instance.ToString();
              ToolStrip ts = tstb.GetCurrentParent();
              ts.Hide();              
            }
            catch
            {
            }
          }
          else if (e.KeyChar == ',')
          {
            // A typed comma becomes an underscore because names are written unescaped into the CSV
            // file, where a comma would shift every later column.
            e.KeyChar = '_';
          }

        }
      }

      /// <summary>
      /// Only members whose access is "RW" get an editor; read-only or unbound items are ignored
      /// without a message.
      /// </summary>
      public void OpenEditor()
      {
        if (TreeGrid.NodesSelection.Count <= 0) return;
        ChartItemClass chartItem = TreeGrid.NodesSelection[0].Tag as ChartItemClass;
        if (chartItem == null) return;

        MemberDataClass member = chartItem.MemberData;
        if (member == null) return;
        if (member.Access == "RW") ShowValueEditor(member);
      }
      /// <summary>
      /// The form is shown modelessly and replaces any earlier form in EditForm. It keeps the
      /// selected node, so the callback edits the item that was selected when the form opened even
      /// if the selection changes later.
      /// </summary>
      private void ShowValueEditor(MemberDataClass Member)
      {
        EditForm = new EditParameterForm();
        EditForm.StartPosition = FormStartPosition.CenterScreen;
        EditForm.MemberNode = TreeGrid.NodesSelection[0];
        EditForm.textBoxParameterName.Text = Member.Name; ;
        EditForm.textBoxValue.Text = Member.Value.String;
        EditForm.textBoxDataType.Text = Member.DataType;
        EditForm.textBoxClassId.Text = Member.ClassId.ToString();
        EditForm.textBoxMemberId.Text = Member.MemberId.ToString();
        EditForm.textBoxInstance.Text = Member.Instance.ToString();
        // The enum picker is shown only for ENUM members and is filled from the member's value
        // object.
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
        }
        EditForm.ValueChangeCallback = new SendAnswerDelegate(EditComplete);
        EditForm.Mode = "DeviceOnly";
        EditForm.Show();
      }
      /// <summary>
      /// The text is always loaded into the member's value; it is sent to the device only when the
      /// target is "WriteToDevice", otherwise the change stays local.
      /// </summary>
      private void EditComplete(string NewValueString, Node MemberNode, string Target, string InstancesTargeted)
      {
        ChartItemClass chartItem = MemberNode.Tag as ChartItemClass;
        if (chartItem == null) return;

        MemberDataClass member = chartItem.MemberData;
        if (member == null) return;

        member.Value.LoadViaTextValue(member.ClassId, member.MemberId, NewValueString);
        if (Target == "WriteToDevice")
        {
          member.Device.WriteSingle(member, new Callback(EditWriteResponse));
          
        }

      }
      private void EditWriteResponse(Transaction Trans)
      {

      }

      #endregion  

      /// <summary>
      /// Binds each item in three stages: find its device, then its member, then look the member up
      /// again if the member has lost its device. An item advances at most one stage per tick, so a
      /// freshly loaded item needs two ticks to get member data. It writes the status text into the
      /// item's node, so BuildGrid must have run after the item was added.
      /// </summary>
      private void MaintainConnections()
      {
         foreach (ChartItemClass ChartItem in ChartItems)
         {            
            if (ChartItem.Device == null)
            {
              lock (Devices)
              {
               // The first device whose connection type and zone match the saved values is taken;
               // the item stays unbound until one matches.
               ChartItem.Device = Devices.Find(D => D.ConnectionType == ChartItem.FileData.InterfaceBus 
                                               && D.DeviceInfo.Zone == ChartItem.FileData.Zone);
              }
            }
            else if (ChartItem.MemberData == null)
            {
               // The member is located by the class, member and instance ids saved in the file
               // data.
               ChartItem.MemberData = ChartItem.Device.FindParamViaCMI(ChartItem.FileData.ClassId, ChartItem.FileData.MemberId, ChartItem.FileData.Instance);
               ChartItem.ParamNode[1] = "On-Line";
            }            
            else if (ChartItem.MemberData.Device == null)
            {
               ChartItem.MemberData = ChartItem.Device.FindParamViaCMI(ChartItem.FileData.ClassId, ChartItem.FileData.MemberId, ChartItem.FileData.Instance);
               ChartItem.ParamNode[1] = "On-Line";
            }
         }
      }            

      /// <summary>
      /// Called by Start, so the polling groups reflect the items present when charting starts.
      /// </summary>
      public void BuildPollingList()
      {
         foreach (ChartItemClass ChartItem in ChartItems)
         {
            PollingControl.AddPoint(ChartItem);
         }
         PollingControl.PrepareList();
      }
      /// <summary>
      /// Requests only the Value attribute, with one ReadRandom per group; groups without a device
      /// or with an empty request list are skipped.
      /// </summary>
      public void DoPolling()
      {
         List<AttributeId> attributesNeeded = new List<AttributeId>();
         attributesNeeded.Add(AttributeId.Value);

         foreach (PollingGroupClass Group in PollingControl.PollingGroupList)
         {
            if (Group.Device != null)
            if (Group.RequestList.Count > 0)
               Group.Device.ReadRandom(Group.RequestList, attributesNeeded, new Callback(PollComplete));
         }
      }
      private void PollComplete(Transaction Trans)
      {
      }

      /// <summary>
      /// Unbound items keep their current text. A log flag of "true" in any letter case puts image
      /// index 9 on the item node and on its first child, the device node created first in
      /// BuildGrid.
      /// </summary>
      public void UpdateGrid()
      {
         foreach (ChartItemClass ChartItem in ChartItems)
         {
            if (ChartItem.MemberData == null)
            { }
            else
            {
               ChartItem.ParamNode[1] = ChartItem.MemberData.Value.String;
               if (ChartItem.FileData.LogPoint.ToUpper() == "TRUE")
               {
                  ChartItem.ParamNode.ImageId = 9;
                  Node node = ChartItem.ParamNode.Nodes[0];
                  node.ImageId = 9;                  
               }
            }            
         }
         TreeGrid.Refresh();
      }
      /// <summary>
      /// Each item is locked while its value is read and its point appended. Any exception escaping
      /// the inner handling ends the update for the remaining items this tick.
      /// </summary>
      public void UpdateChart()
      {
        try
        {
          float Value;
          bool Infinite;
          foreach (ChartItemClass ChartItem in ChartItems)
          {
            Infinite = false;
            lock (ChartItem)
            {
              if (ChartItem.MemberData == null)
              { }
              else
              {
                {
                  try
                  {
                    // FLOAT and REAL members use the float value directly; other types parse the
                    // displayed string, and a value that does not parse skips this item for this
                    // tick.
                    if (ChartItem.MemberData.Value.DataType.ToUpper() == "FLOAT" ||
                       ChartItem.MemberData.Value.DataType.ToUpper() == "REAL")
                    {
                      Value = ChartItem.MemberData.Value.Float;
                    }
                    else
                    {
                      Value = Convert.ToSingle(ChartItem.MemberData.Value.String);
                    }
                  }
                  catch
                  {
                    continue;
                  }
                  // Items left without a series by Start, because they were unbound then, get no
                  // points until Start runs again.
                  if (ChartItem.ChartSeries != null)
                  {
                    string TimePosition;
                    // The X label is the time of day as hours, minutes and seconds, such as
                    // 14:05:09.
                    TimePosition = (DateTime.Now.TimeOfDay).ToString("hh\\:mm\\:ss");                    
                    // Trimming drops the oldest points from the front; at 10001 points it removes
                    // 2001, leaving 8000 before the new point is added.
                    if (ChartItem.ChartSeries.Points.Count > MaxPoints)
                    {
                      while (ChartItem.ChartSeries.Points.Count > MaxPoints * .8) ChartItem.ChartSeries.Points.RemoveAt(0);
                    }

                    // Infinite or NaN values are drawn as 0 and flagged with a red strip line.
                    if (float.IsInfinity(Value) || float.IsNaN(Value))
                    {
                      Infinite = true;
                      Value = 0;
                    }

                    // AddXY returns the new point's zero-based index. The strip below is placed at
                    // that index plus one, the axis position of the point when X values are
                    // strings.
                    int NewPointPos1 = ChartItem.ChartSeries.Points.AddXY(TimePosition, Value);

                    if (Infinite)
                    {
                      StripLine sl = new StripLine();
                      sl.Interval = 0;
                      sl.IntervalOffset = NewPointPos1 + 1;
                      sl.StripWidth = 1;
                      sl.BackColor = Color.Red;
                      MyChart.ChartAreas[0].AxisX.StripLines.Add(sl);
                      // The warning text is added only when the chart has no title. An existing
                      // title with empty text just has its background turned red.
                      if (MyChart.Titles.Count == 0 || MyChart.Titles[0].Text == "")
                      {
                        string infText = "Out of range value(s) detected starting at point " + NewPointPos1.ToString() + " series " + ChartItem.ChartSeries.LegendText + " at " + TimePosition + " (shown in red)";
                        if (MyChart.Titles.Count == 0)
                        {
                          MyChart.Titles.Add(infText);
                        }
                        MyChart.Titles[0].BackColor = Color.Red;
                      }
                    }
                  }
                }
              }
            }
          }
        }
        catch
        {
         
        }
      }      

      /// <summary>
      /// Rebuilds every node from scratch and stores each parent node on its item, since later
      /// updates write through ParamNode rather than searching the grid.
      /// </summary>
      public void BuildGrid()
      {
         TreeGrid.Nodes.Clear();
         Node node;         

         foreach (ChartItemClass ChartItem in ChartItems)
         {
            ChartItem.ParamNode = TreeGrid.Nodes.Add("");
            ChartItem.ParamNode.Tag = ChartItem;
            // The device node is always the first child, which UpdateGrid relies on when it sets
            // the log image.
            node = ChartItem.ParamNode.Nodes.Add(""); // device
            
            // An unbound item is shown from its file data and marked Off-Line. A bound item is
            // shown from its member and device, which holds because the member is only ever set
            // after or with the device.
            if (ChartItem.MemberData == null)
            {
              ChartItem.ParamNode[0] = ChartItem.FileData.ParameterName + " " + ChartItem.FileData.Instance.ToString();
              ChartItem.ParamNode[1] = "Off-Line";              
              node[0] = ChartItem.FileData.ModelNumber;
            }
            else
            {
              ChartItem.ParamNode[0] = ChartItem.MemberData.NameWithInstance;
              ChartItem.ParamNode[1] = ChartItem.MemberData.Value.String;
              node[0] = ChartItem.Device.DeviceInfo.ModelNumber;
            }
            
            node = ChartItem.ParamNode.Nodes.Add("Zone");
            node[1] = ChartItem.FileData.Zone.ToString();
            node = ChartItem.ParamNode.Nodes.Add("Class: " + ChartItem.FileData.ClassName);
            node[1] = ChartItem.FileData.ClassId.ToString();
            node = ChartItem.ParamNode.Nodes.Add("Member: " + ChartItem.FileData.ParameterName);
            node[1] = ChartItem.FileData.MemberId.ToString();
            node = ChartItem.ParamNode.Nodes.Add("Instance");
            node[1] = ChartItem.FileData.Instance.ToString();
            node = ChartItem.ParamNode.Nodes.Add("DataType");
            node[1] = ChartItem.FileData.DataType;
         }
      }

      /// <summary>
      /// Copies the member's and device's identifying fields into the file data so the item can be
      /// saved and rebound later. New items are not logged by default.
      /// </summary>
      public void AddMember(MemberDataClass MemberData, DeviceClass Device)
      {

        // Make sure duplicates can't be added.
        foreach (ChartItemClass cI in ChartItems)
        {
          // An item counts as a duplicate when both its device and its member compare equal to the
          // arguments.
          if (cI.Device == Device && cI.MemberData == MemberData)
          {
            return;
          }
        }



         ChartItemClass newItem = new ChartItemClass();
         ChartItems.Add(newItem);
         newItem.Device = Device;
         newItem.MemberData = MemberData;
         newItem.FileData.Zone = Device.DeviceInfo.Zone;
         newItem.FileData.ClassId = MemberData.ClassId;
         newItem.FileData.MemberId = MemberData.MemberId;
         newItem.FileData.ParameterName = MemberData.Name;
         newItem.FileData.Instance = MemberData.Instance;
         newItem.FileData.InterfaceBus = Device.ConnectionType;
         newItem.FileData.ModelNumber = Device.DeviceInfo.ModelNumber;
         newItem.FileData.DataType = MemberData.DataType;
         newItem.FileData.LogPoint = "False";
         BuildGrid();
      }

      /// <summary>
      /// Wheel up saves the current view and recentres the Y axis on the cursor. Wheel down steps
      /// back through saved views. Any exception from the chart cancels the zoom.
      /// </summary>
      void Chart_MouseWheel(object sender, MouseEventArgs e)
      {
        Chart thisChart = (Chart)sender;
        Axis xAxis = thisChart.ChartAreas[0].AxisX;
        Axis yAxis = thisChart.ChartAreas[0].AxisY;

        try
        {
          if (e.Delta < 0)
          { // Scrolled down.
            if (0 < _zoomFrames.Count)
            {                        
              var frame = _zoomFrames.Pop();

              // After two wheel-ups push views A and B, the first wheel-down restores B. The
              // second pops A, finds the stack empty and resets both axes to full view instead.
              if (_zoomFrames.Count == 0)
              {
                xAxis.ScaleView.ZoomReset();
                yAxis.ScaleView.ZoomReset();
              }
              else
              {
                xAxis.ScaleView.Zoom(frame.XStart, frame.XFinish);
                yAxis.ScaleView.Zoom(frame.YStart, frame.YFinish);
                
              }
            }
          }
          else if (e.Delta > 0)
          { // Scrolled up.    
            double xMin = xAxis.ScaleView.ViewMinimum;
            double xMax = xAxis.ScaleView.ViewMaximum;
            double yMin = yAxis.ScaleView.ViewMinimum;
            double yMax = yAxis.ScaleView.ViewMaximum;
            
            _zoomFrames.Push(new ZoomFrame
            {
              XStart = xMin,
              XFinish = xMax,
              YStart = yMin,
              YFinish = yMax
            });

            var posXStart = xAxis.PixelPositionToValue(e.Location.X) - (xMax - xMin) / 2d;
            var posXFinish = xAxis.PixelPositionToValue(e.Location.X) + (xMax - xMin) / 2d;
            // The new Y window keeps the current height and centres it on the value under the
            // cursor; with a view of 0 to 100 and the cursor at 70 it becomes 20 to 120.
            var posYStart = yAxis.PixelPositionToValue(e.Location.Y) - (yMax - yMin) / 2d;
            var posYFinish = yAxis.PixelPositionToValue(e.Location.Y) + (yMax - yMin) / 2d;
            // Y limits are rounded to one decimal place.
            posYStart = Math.Round(posYStart, 1);
            posYFinish = Math.Round(posYFinish, 1);

            yAxis.ScaleView.Zoom(posYStart, posYFinish);
          }
        }
        catch
        {
          // There are points outside of view in the direction they're scrolling!  Can't zoom.
        }
      }

      /// <summary>
      /// Axis view limits saved by a wheel-up so a wheel-down can return to them.
      /// </summary>
      private class ZoomFrame
      {
        public double XStart { get; set; }

        public double XFinish { get; set; }
        public double YStart { get; set; }
        public double YFinish { get; set; }
      }

      /// <summary>
      /// Most recent saved view is on top.
      /// </summary>
      readonly Stack<ZoomFrame> _zoomFrames = new Stack<ZoomFrame>();

      /// <summary>
      /// Order matters: polling is prepared and old series removed before new ones are built. The
      /// running flag is set only once every series exists. Only items bound to both a device and a
      /// member get a series here.
      /// </summary>
      public void Start()
      {
         BuildPollingList();
         MyChart.Series.Clear();                 
         if (!WheelAssigned)
         {
           MyChart.MouseWheel += Chart_MouseWheel;
           WheelAssigned = true;
         }
         foreach (ChartItemClass Item in ChartItems)
         {
            if (Item.Device == null)
            { }
            else
            {
               if (Item.MemberData == null) continue;
               Item.ChartSeries = new Series();
               Item.ChartSeries.ChartType = SeriesChartType.FastLine;

               // The legend shows the member name and instance, such as "Setpoint 2".
               Item.ChartSeries.LegendText = Item.MemberData.Name + " " + Item.MemberData.Instance.ToString();
               MyChart.Series.Add(Item.ChartSeries);
            }
         }
         Running = true;
         if (LoggingRequest) LoggingService.StartLogging();
      }
      /// <summary>
      /// Logging stops first; the timer keeps running, so item binding continues while charting is
      /// stopped.
      /// </summary>
      public void Stop()
      {
         LoggingService.StopLogging();
         Running = false;
      }

      public void WriteValues()
      {
      }
      private void WriteResponse(Transaction Trans)
      {
      }
      /// <summary>
      /// Empties the list and writes the default file, which then holds only the header.
      /// </summary>
      public void DefaultFile()
      {
        ChartItems.Clear();
        SaveToDisk();
      }

      /// <summary>
      /// The default file name is relative to the current working directory.
      /// </summary>
      public void SaveToDisk()
      {
        SaveToDisk("LiveWatch.csv");
      }

      /// <summary>
      /// Overwrites the file with a header and one row per item, in the header's column order.
      /// Fields are written without quoting, so a name containing a separator would break the row.
      /// </summary>
      public void SaveToDisk(string FileName)
      {
        if (File.Exists(FileName))
        {
          // Readonly attribute has to be cleared before write can happen.
          bool Ronly = ((File.GetAttributes(FileName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly);
          if (Ronly) File.SetAttributes(FileName, File.GetAttributes(FileName) & ~FileAttributes.ReadOnly);
        }
        StreamWriter someStream = new StreamWriter(FileName);
                
        string line, header;
        header = "Name,Class,Member,Instance,Zone,DataType,Connection,Log,ModelNumber";
        someStream.WriteLine(header);

        foreach (ChartItemClass ChartItem in ChartItems)
        {
          line = ChartItem.FileData.ParameterName + ",";
          line = line + ChartItem.FileData.ClassId.ToString() + ",";
          line = line + ChartItem.FileData.MemberId.ToString() + ",";
          line = line + ChartItem.FileData.Instance.ToString() + ",";
          line = line + ChartItem.FileData.Zone.ToString() + ",";
          line = line + ChartItem.FileData.DataType + ",";
          line = line + ChartItem.FileData.InterfaceBus + ",";
          line = line + ChartItem.FileData.LogPoint.ToString() + ",";
          line = line + ChartItem.FileData.ModelNumber;
          someStream.WriteLine(line);
        }
        someStream.Close();
      }

      /// <summary>
      /// Columns are found by their header names, so their order may vary, and either a comma or a
      /// semicolon separates fields. The list is emptied before reading, and loaded items start
      /// unbound until ticks bind them.
      /// </summary>
      public void LoadFromDisk(string inputFile)
      {
        // A missing default file is first created with just a header, so reading it yields an
        // empty list instead of an exception.
        if (inputFile == "LiveWatch.csv" && !File.Exists(inputFile))
         DefaultFile();
                                                                        
        StreamReader someStream = new StreamReader(inputFile);
        if (someStream.EndOfStream) { someStream.Close(); return; }
        string header = someStream.ReadLine();
        if (header.Length < 3) { someStream.Close(); return; }
        string[] fields = header.Split(new Char[] { ',', ';' });
        // A first field other than "Name" means the file has no header, and the load stops with
        // the list unchanged.
        if (fields[0] != "Name") { someStream.Close(); return; }  // The first line is not a header.

        List<string> headerLine = fields.ToList<string>();
        // A required column absent from the header gives index -1, and reading that field from a
        // row then throws.
        int NameIndex = headerLine.IndexOf("Name");
        int ClassIndex = headerLine.IndexOf("Class");
        int MemberIndex = headerLine.IndexOf("Member");
        int InstanceIndex = headerLine.IndexOf("Instance");
        int ZoneIndex = headerLine.IndexOf("Zone"); 
        int ConnectionIndex = headerLine.IndexOf("Connection");
        int DataTypeIndex = headerLine.IndexOf("DataType");
        int DeviceTypeIndex = headerLine.IndexOf("DeviceType");
        int LogIndex = headerLine.IndexOf("Log");
        int ModelNumberIndex = headerLine.IndexOf("ModelNumber");

        ChartItemClass chartItem;
                
        string line;
        byte zone, instance;
        byte tempB;
        string modelNumber = "RMxx-xxxx-xxxx";
        ChartItems.Clear();
        while (!someStream.EndOfStream)
        {
           line = someStream.ReadLine();
           // Rows shorter than three characters, such as blank lines, are skipped.
           if (line.Length < 3) continue;
           fields = line.Split(new Char[] { ',', ';' });
           string parName = fields[NameIndex];
           // Class and member must parse as bytes from 0 to 255; otherwise the exception ends the
           // load.
           byte classId = byte.Parse(fields[ClassIndex]);
           byte memberId = byte.Parse(fields[MemberIndex]);
           string connectionType = fields[ConnectionIndex];
           string dataType = fields[DataTypeIndex];
           // When there is no ModelNumber column, every row keeps the initial value of
           // modelNumber.
           if (ModelNumberIndex > 0)
             modelNumber = fields[ModelNumberIndex];
           // An instance that does not parse becomes 1, and an unparsable zone becomes 16.
           if (byte.TryParse(fields[InstanceIndex], out tempB))
              instance = tempB; 
           else instance = 1;
           string logPoint = fields[LogIndex];           
           if (byte.TryParse(fields[ZoneIndex], out tempB)) zone = tempB; else zone = 16;

           chartItem = new ChartItemClass();
           chartItem.FileData.ParameterName = parName;
           chartItem.FileData.ModelNumber = modelNumber;
           chartItem.FileData.ClassId = classId;
           chartItem.FileData.MemberId = memberId;
           chartItem.FileData.Instance = instance;
           chartItem.FileData.Zone = zone;
           chartItem.FileData.InterfaceBus = connectionType;
           // The stored data type comes from the dictionary lookup by class and member ids, not
           // from the file's DataType column.
           chartItem.FileData.DataType = WatbusDictionary.GetMemberDataType(classId, memberId);
           chartItem.FileData.ClassName = WatbusDictionary.GetClassName(classId); 
           chartItem.FileData.LogPoint = logPoint;
           ChartItems.Add(chartItem);
        }        
        someStream.Close();
        BuildGrid();     
      }


      public void ResetXOrgin()
      {
        MyChart.ChartAreas[0].AxisX.Minimum = 0;
      }
     
      /// <summary>
      /// The step grows with the visible range: over 3000 steps 1000, over 1000 steps 100, and so
      /// on, down to 0 for ranges of 1 or less. For example, 0 to 2000 steps 100, giving a minimum
      /// of 100 after rounding to a whole number. Errors are swallowed, and the current minimum is
      /// returned.
      /// </summary>
      public double IncreaseXOrigin()
      {
        try
        {
          double range = MyChart.ChartAreas[0].AxisX.Maximum - MyChart.ChartAreas[0].AxisX.Minimum;
          double incAmount;
          if (range > 3000) incAmount = 1000;
          else if (range > 1000) incAmount = 100;
          else if (range > 500) incAmount = 50;
          else if (range > 100) incAmount = 20;
          else if (range > 20) incAmount = 5;
          else if (range > 10) incAmount = 2;
          else if (range > 1) incAmount = 1;
          else incAmount = 0;
          MyChart.ChartAreas[0].AxisX.Minimum += incAmount;
          MyChart.ChartAreas[0].AxisX.Minimum = Math.Round(MyChart.ChartAreas[0].AxisX.Minimum, 0);
        }
        catch
        {
          
        }
        return MyChart.ChartAreas[0].AxisX.Minimum;
      }

      /// <summary>
      /// Minimums below 1 are left alone. The step table matches IncreaseXOrigin except that ranges
      /// of 10 or less step 1. For example, 5 to 30 has range 25, steps 5 and gives 0.
      /// </summary>
      public double DecreaseXOrigin()
      {
        try
        {
          if (MyChart.ChartAreas[0].AxisX.Minimum < 1) return MyChart.ChartAreas[0].AxisX.Minimum;
          double range = MyChart.ChartAreas[0].AxisX.Maximum - MyChart.ChartAreas[0].AxisX.Minimum;
          double incAmount;
          if (range > 3000) incAmount = 1000;
          else if (range > 1000) incAmount = 100;
          else if (range > 500) incAmount = 50;
          else if (range > 100) incAmount = 20;
          else if (range > 20) incAmount = 5;
          else if (range > 10) incAmount = 2;
          else incAmount = 1;
          MyChart.ChartAreas[0].AxisX.Minimum -= incAmount;
          MyChart.ChartAreas[0].AxisX.Minimum = Math.Round(MyChart.ChartAreas[0].AxisX.Minimum, 0);
        }
        catch { }
        return MyChart.ChartAreas[0].AxisX.Minimum;
      }

      /// <summary>
      /// Rounds to a whole number, with midpoints going to the even neighbour so 12.5 becomes 12.
      /// The value is applied only when it is at least 0 and below the X maximum; otherwise the
      /// minimum is unchanged.
      /// </summary>
      public double ChangeXOrigin(double NewValue)
      {
        double myValue = Math.Round(NewValue, 0);
        if (myValue >= 0 && myValue < MyChart.ChartAreas[0].AxisX.Maximum)
          MyChart.ChartAreas[0].AxisX.Minimum = Math.Round(NewValue, 0);
        return MyChart.ChartAreas[0].AxisX.Minimum;
      }

      /// <summary>
      /// Lowers the Y minimum by a range-based step, rounded to one decimal; a view of 0 to 50 has
      /// range 50, steps 5 and gives -5.
      /// </summary>
      public double DecreaseMinY()
      {
        try
        {
          double interval;
          double range = MyChart.ChartAreas[0].AxisY.Maximum - MyChart.ChartAreas[0].AxisY.Minimum;
          if (range > 3000) interval = 1000;
          else if (range > 1000) interval = 100;
          else if (range > 500) interval = 50;
          else if (range > 100) interval = 20;
          else if (range > 20) interval = 5;
          else if (range > 10) interval = 2;
          else interval = 1;
          double newNumber = MyChart.ChartAreas[0].AxisY.Minimum - interval;
          newNumber = Math.Round(newNumber, 1);
          if (newNumber < MyChart.ChartAreas[0].AxisY.Maximum)
            MyChart.ChartAreas[0].AxisY.Minimum = newNumber;
        }
        catch { }
        return MyChart.ChartAreas[0].AxisY.Minimum;
      }

      /// <summary>
      /// Raises the Y minimum by a range-based step but only while it stays below the maximum; 0 to
      /// 8 becomes 1 to 8, and ranges of 1 or less use a step of 0.
      /// </summary>
      public double IncreaseMinY()
      {
        try
        {
          double interval;
          double range = MyChart.ChartAreas[0].AxisY.Maximum - MyChart.ChartAreas[0].AxisY.Minimum;
          if (range > 3000) interval = 1000;
          else if (range > 1000) interval = 100;
          else if (range > 500) interval = 50;
          else if (range > 100) interval = 20;
          else if (range > 20) interval = 5;
          else if (range > 10) interval = 2;
          else if (range > 1) interval = 1;
          else interval = 0;
          double newNumber = MyChart.ChartAreas[0].AxisY.Minimum + interval;
          newNumber = Math.Round(newNumber, 1);
          if (newNumber < MyChart.ChartAreas[0].AxisY.Maximum)
            MyChart.ChartAreas[0].AxisY.Minimum = newNumber;
        }
        catch { }
        return MyChart.ChartAreas[0].AxisY.Minimum;
      }

      /// <summary>
      /// Lowers the Y maximum by a range-based step only while it stays above the minimum; 0 to 15
      /// has range 15, steps 2 and gives 13.
      /// </summary>
      public double DecreaseMaxY()
      {
        try
        {
          double interval;
          double range = MyChart.ChartAreas[0].AxisY.Maximum - MyChart.ChartAreas[0].AxisY.Minimum;
          if (range > 3000) interval = 1000;
          else if (range > 1000) interval = 100;
          else if (range > 500) interval = 50;
          else if (range > 100) interval = 20;
          else if (range > 20) interval = 5;
          else if (range > 10) interval = 2;
          else if (range > 1) interval = 1;
          else interval = 0;
          double newNumber = MyChart.ChartAreas[0].AxisY.Maximum - interval;
          newNumber = Math.Round(newNumber, 1);
          if (newNumber > MyChart.ChartAreas[0].AxisY.Minimum) MyChart.ChartAreas[0].AxisY.Maximum = newNumber;
        }
        catch { }
        return MyChart.ChartAreas[0].AxisY.Maximum;
      }

      /// <summary>
      /// The step tops out at 100 for ranges over 1000, so 0 to 2000 becomes 0 to 2100.
      /// </summary>
      public double IncreaseMaxY()
      {
        try
        {
          double interval;
          double range = MyChart.ChartAreas[0].AxisY.Maximum - MyChart.ChartAreas[0].AxisY.Minimum;
          if (range > 1000) interval = 100;
          else if (range > 500) interval = 50;
          else if (range > 100) interval = 20;
          else if (range > 20) interval = 5;
          else if (range > 10) interval = 2;
          else interval = 1;
          double newNumber = MyChart.ChartAreas[0].AxisY.Maximum + interval;
          newNumber = Math.Round(newNumber, 1);
          if (newNumber > MyChart.ChartAreas[0].AxisY.Minimum) MyChart.ChartAreas[0].AxisY.Maximum = newNumber;
        }
        catch { }
        return MyChart.ChartAreas[0].AxisY.Maximum;
      }      

      /// <summary>
      /// The folder is created relative to the working directory while the dialog opens under the
      /// startup path. A cancelled dialog loads nothing.
      /// </summary>
      private void LoadList()
      {
        if (!Directory.Exists("SavedWatchConfigs")) Directory.CreateDirectory("SavedWatchConfigs");
        OpenFileDialog file = new OpenFileDialog();
        file.Filter = "Comma Delimited|*.csv";
        file.InitialDirectory = Application.StartupPath + "\\SavedWatchConfigs"; 
        if (file.ShowDialog() == DialogResult.OK)
        {
          LoadFromDisk(file.FileName);          
        }
      }

      /// <summary>
      /// Same folder handling as LoadList. A cancelled dialog writes nothing.
      /// </summary>
      private void SaveList()
      {
        if (!Directory.Exists("SavedWatchConfigs")) Directory.CreateDirectory("SavedWatchConfigs");
        SaveFileDialog file = new SaveFileDialog();
        file.Filter = "Comma Delimited|*.csv";
        file.InitialDirectory = Application.StartupPath + "\\SavedWatchConfigs";
        if (file.ShowDialog() == DialogResult.OK)
        {
          SaveToDisk(file.FileName);          
        }
      }
   }
}
