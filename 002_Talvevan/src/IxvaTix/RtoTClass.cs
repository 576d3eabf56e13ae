using System.Collections.Generic;
using System.Windows.Forms;

namespace Talvevan.IxvaTix
{
  /// <summary>
  /// The R-to-T page: one RtoTChannelClass per zone (class 130, instance = zone number), the
  /// read of the class into each channel's tables and the write of a channel's curve.
  /// </summary>
  public class RtoTClass
  {
    public AtsClass AtsRef;
    public ModelPidClass[] ModelPidRef = new ModelPidClass[8];
    public List<LoggingSensorClass> LoggingSensors;
    public DataGridView TcrGrid;
    public DataGridView AutoCalGrid;
    public DeviceClass DeviceRef;
    public TransactionManagerClass TransManagerRef;
    public List<RtoTChannelClass> Zone = new List<RtoTChannelClass>();

    /// <summary>
    /// Makes one channel per zone, instances 1 to Zones; each channel that already has its grids
    /// and live chart attaches them here.
    /// </summary>
    public void Setup(int Zones)
    {
      while (Zone.Count < Zones)
        Zone.Add(new RtoTChannelClass { Instance = (byte)(Zone.Count + 1), TcrMetricsGrid = TcrGrid });
      foreach (RtoTChannelClass Channel in Zone)
      {
        Channel.DeviceRef = DeviceRef;
        Channel.Setup();
        Channel.SetupLiveChart();
      }
    }

    public void RefreshCharts()
    {
      foreach (RtoTChannelClass Channel in Zone)
      {
        if (Channel.DeviceRef == null) continue;
        Channel.RefreshLiveChart();
        if (Channel.RvsTChart != null) Channel.RefreshRvsTChart();
        Channel.RefreshPPMvsTChart();
        if (Channel.OffsetChart != null) Channel.RefreshOffsetCurveChart();
      }
    }

    /// <summary>
    /// Reads class 130 of one zone. "WhenVisible" reads only while that zone's table is shown.
    /// </summary>
    public void ReadRtoT(byte Instance, string When)
    {
      RtoTChannelClass Channel = Zone.Find(x => x.Instance == Instance);
      if (Channel == null || DeviceRef == null) return;
      if (When.ToUpper() != "NOW")
        if (Channel.Grid == null || !Channel.Grid.Visible) return;
      DeviceRef.ReadClassOptimally(130, 0, Instance, new Callback(ReadResponse));
    }

    /// <summary>
    /// Fills the channel of the reply's instance by the member numbers of its tables; rows and
    /// cells with an edit waiting to be written keep the edit.
    /// </summary>
    public void ReadResponse(Transaction Trans)
    {
      if (Trans == null || Trans.PointsList == null) return;
      foreach (CmiPoint Point in Trans.PointsList)
      {
        if (Point == null || Point.Class != 130) continue;
        RtoTChannelClass Channel = Zone.Find(x => x.Instance == Point.Instance);
        if (Channel == null) continue;
        foreach (RotTCurveClass Row in Channel.Table)
        {
          if (Row.WritePending) continue;
          if (Point.Member == Row.TemperatureMemberNumber) Row.Filament = Point.FloatValue;
          if (Point.Member == Row.OffsetMemberNumber) Row.Offset = Point.FloatValue;
          if (Point.Member == Row.CalSpMemberNumber) Row.CalSp = Point.FloatValue;
          if (Point.Member == Row.RefTcMemberNumber) Row.Tc = Point.FloatValue;
        }
        foreach (R_Ro_Class Row in Channel.R_Ro_Table)
        {
          if (Point.Member == Row.FilamentMemberNumber && !Row.Filament_WritePending) Row.Filament = Point.FloatValue;
          if (Point.Member == Row.R_Ro_MemberNumber && !Row.R_Ro_WritePending) Row.R_Ro = Point.FloatValue;
          if (Point.Member == Row.R_MemberNumber && !Row.R_WritePending) Row.R = Point.FloatValue;
          if (Point.Member == Row.Ro_MemberNumber && !Row.Ro_WritePending) Row.Ro = Point.FloatValue;
          if (Point.Member == Row.PPM_MemberNumber && !Row.PPM_WritePending) Row.PPM = Point.FloatValue;
        }
      }
    }

    /// <summary>
    /// Writes the rows of one zone's curve that wait to be written (temperature, offset, CalSp
    /// and reference TC by their member numbers), then its pending R/Ro cells.
    /// </summary>
    public void WriteRtoT(byte Instance)
    {
      RtoTChannelClass Channel = Zone.Find(x => x.Instance == Instance);
      if (Channel == null || DeviceRef == null) return;
      List<MemberDataClass> Writeables = new List<MemberDataClass>();
      foreach (RotTCurveClass Row in Channel.Table)
      {
        if (!Row.WritePending) continue;
        AddWrite(Writeables, Row.TemperatureMemberNumber, Instance, Row.Filament);
        AddWrite(Writeables, Row.OffsetMemberNumber, Instance, Row.Offset);
        AddWrite(Writeables, Row.CalSpMemberNumber, Instance, Row.CalSp);
        AddWrite(Writeables, Row.RefTcMemberNumber, Instance, Row.Tc);
        Row.WritePending = false;
      }
      if (Writeables.Count > 0) DeviceRef.WriteMemberDataList(Writeables);
      if (Channel.RtoRoGrid != null) Channel.WriteR_RoGrid();
    }

    void AddWrite(List<MemberDataClass> Writeables, byte Member, byte Instance, float Value)
    {
      MemberDataClass Param = DeviceRef.FindParamViaCMI(130, Member, Instance);
      if (Param == null || !Param.Valid) return;
      Param.Value.Float = Value;
      Writeables.Add(Param);
    }
  }
}
