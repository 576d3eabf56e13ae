/*
 * A plain field holder with no behaviour: six floats, a single write-pending flag and four
 * member-number bytes.
 */
using System.Collections.Concurrent;
using System.Windows.Forms;
using Talvevan.Services;

namespace Talvevan.IxvaTix
{
	public class RotTCurveClass
	{
		public float Filament;
		public float Tc;
		public float CalSp;
		public float Offset;
		public float WattageGain;
		public float Time;
		public bool WritePending;
		public byte CalSpMemberNumber;
		public byte TemperatureMemberNumber;
		public byte OffsetMemberNumber;
		public byte RefTcMemberNumber;
	}
}
