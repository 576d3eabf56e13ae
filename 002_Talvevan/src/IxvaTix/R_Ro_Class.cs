/*
 * Holds one row of five float values. Each value is paired with a write-pending flag that starts
 * false and a member-number byte that starts at 0x00. Index is set by the second constructor and
 * otherwise stays 0.
 */
using System;
using System.Collections.Concurrent;
using System.Windows.Forms;
using Talvevan.Services;

namespace Talvevan.IxvaTix
{
	public class R_Ro_Class
	{
		public float Filament { get; set; }
		public float Ro { get; set; }
		public float R { get; set; }
		public float R_Ro { get; set; }
		public float PPM { get; set; }

		public bool Filament_WritePending = false;
		public bool Ro_WritePending = false;
		public bool R_WritePending = false;
		public bool R_Ro_WritePending = false;
		public bool PPM_WritePending = false;

		public byte R_Ro_MemberNumber = 0x00;
		public byte FilamentMemberNumber = 0x00;
		public byte Ro_MemberNumber = 0x00;
		public byte R_MemberNumber = 0x00;
		public byte PPM_MemberNumber = 0x00;

		public int Index { get; set; }

		public R_Ro_Class() { }

		public R_Ro_Class(int Index) : this()
		{ 
			this.Index = Index;
		}
	}
}
