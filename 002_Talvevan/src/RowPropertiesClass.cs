/*
 * Carries one row's data: a type string, an access number, two byte identifiers, and lists of
 * chart series and float values.
 */
using System.Collections.Generic;
using System.Windows.Forms.DataVisualization.Charting;

namespace Talvevan
{
  public class RowPropertiesClass
  {
    public string DataType;
    public int Access;
    public byte ClassId;
    public byte MemberId;
    /// <summary>
    /// Both lists start empty with room for four entries and grow if more are added.
    /// </summary>
    public List<Series> Series = new List<Series>(4);
    public List<float> Values = new List<float>(4);

    public RowPropertiesClass()
    {
    }
  }
}
