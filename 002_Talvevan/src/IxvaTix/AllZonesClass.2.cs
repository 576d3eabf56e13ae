/*
 * Holds two float readings for one zone and a device reference.
 */
namespace Talvevan.IxvaTix
{
	public class AllZonesClass
	{
		public float Pv;
		public float Sp;
		public DeviceClass DevRef;
	}
}
