using System;

namespace Talvevan.EZZone.Watbus.Connection
{
	/// <summary>
	/// Describes a connection location.
	/// </summary>
	public class WatbusLocation : IComparable
	{
		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
		public string Description { get; set; }

		/// <summary>
		/// Gets or sets the location.
		/// </summary>
		/// <value>The location.</value>
		public string Location { get; set; }

		/// <summary>
		/// Gets or sets the Identifier for the location.
		/// </summary>
		/// <value>The unique ID.</value>
		public string UniqueID { get; set; }

		/// <summary>
		/// Gets or sets the type of the interface.
		/// </summary>
		/// <value>The type of the interface.</value>
		public InterfaceType Interface { get; set; }

		/// <summary>
		/// Gets or sets the discovery string.
		/// </summary>
		/// <value>The discovery string.</value>
		public string DiscoveryString { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="WatbusLocation"/> class.
		/// </summary>
		/// <param name="myInterface">My interface.</param>
		/// <param name="mylocation">The mylocation.</param>
		/// <param name="myDescription">My description.</param>
		/// <param name="myUniqueID">My unique ID.</param>
		/// <param name="myDiscoveryString">My discovery string.</param>
		public WatbusLocation(InterfaceType myInterface, string mylocation, string myDescription, string myUniqueID, string myDiscoveryString)
		{
			// All five values are stored as given, with no null or empty checks; UniqueID alone
			// drives comparison, equality and hashing, so a null UniqueID makes GetHashCode throw.
			Interface = myInterface;
			Location = mylocation;
			Description = myDescription;
			UniqueID = myUniqueID;
			DiscoveryString = myDiscoveryString;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="WatbusLocation"/> class.
		/// </summary>
		/// <param name="copy">The copy.</param>
		public WatbusLocation(WatbusLocation copy) : this(copy.Interface, copy.Location, copy.Description, copy.UniqueID, copy.DiscoveryString) { }

		#region IComparable Members
		/// <summary>
		/// Compares the current object with another object of the same type.
		/// </summary>
		/// <param name="obj">An object to compare with this object.</param>
		/// <returns>
		/// A 32-bit signed integer that indicates the relative order of the objects being compared. The return value has the following meanings: Value Meaning Less than zero This object is less than the <paramref name="obj"/> parameter.Zero This object is equal to <paramref name="obj"/>. Greater than zero This object is greater than <paramref name="obj"/>.
		/// </returns>
		public int CompareTo(object obj)
		{
			// The cast throws InvalidCastException for any other type, and a null argument makes
			// the next line throw NullReferenceException, so sort only lists that hold
			// WatbusLocation objects.
			WatbusLocation loc2 = (WatbusLocation)obj;
			// Ordering and equality rest on UniqueID alone: two locations with the same ID but
			// different Location or Interface count as equal. String.Compare is culture-sensitive
			// and sorts a null ID before any string.
			return String.Compare(this.UniqueID, loc2.UniqueID);
		}
		#endregion
		#region Equals
		/// <summary>
		/// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param>
		/// <returns>
		/// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
		/// </returns>
		public override bool Equals(object obj)
		{
			// make sure we really have two objects
			if ((obj == null) || !this.GetType().Equals(obj.GetType())) { return false; }

			// and they are the same
			if (CompareTo(obj) == 0) { return true; }

			// failing all else
			return false;
		}

		/// <summary>
		/// Serves as a hash function for a particular type. <see cref="M:System.Object.GetHashCode"/> is suitable for use in hashing algorithms and data structures like a hash table.
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="T:System.Object"/>.
		/// </returns>
		public override int GetHashCode()
		{
			// we only use the uniqueID, so just use its hashcode
			return this.UniqueID.GetHashCode();
		}
		#endregion Equals

		/// <summary>
		/// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </returns>
		public override string ToString()
		{
			// Returns the description rather than the ID, so list controls show this text; two
			// equal locations can still display differently.
			return Description;
		}
	}
}
