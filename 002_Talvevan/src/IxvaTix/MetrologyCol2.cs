namespace Talvevan.IxvaTix
{
	//======================================================
	/// <summary>
	/// A list of offsets of the columns in the metrology report
	/// </summary>
	public static class MetrologyCol2
	{
		/// <summary>
		/// Zero-based column indexes in the metrology report. They are static fields rather than
		/// constants, so they can be reassigned at run time.
		/// </summary>
		public static int SensorNumber = 0;
		public static int SensorName = 1;
		public static int Value = 2;
		public static int Error = 3;
		public static int Source = 4;
		public static int Zone = 5;
		public static int Instance = 6;
		public static int NewSource = 7;
		public static int NewZone = 8;	
		public static int NewInstance = 9;
		public static int RemoteDevice = 10;
		public static int X = 11;
		public static int Y = 12;
	}
}
