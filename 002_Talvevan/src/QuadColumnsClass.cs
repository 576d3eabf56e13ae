/*
 * Holds nine public integer fields, preset to the consecutive values 0 through 8, which each
 * instance can reassign.
 */
namespace Talvevan
{
  public class QuadColumnsClass
  {
		public int Item = 0;
		public int Units = 1;
		public int Inner13 = 2;
		public int Outer13 = 3;
		public int Inner24 = 4;
		public int Outer24 = 5;
		public int Show = 6;
		public int Zone3_13 = 7;
		public int Zone3_24 = 8;
	}
}
