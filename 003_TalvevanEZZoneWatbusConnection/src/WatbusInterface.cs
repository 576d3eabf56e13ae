using System;

namespace Talvevan.EZZone.Watbus.Connection
{
	/// <summary>
	/// Class representing an instance of an Interface.
	/// </summary>
	public class WatbusInterface : IComparable
	{
		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
		public string Description { get; set; }

		/// <summary>
		/// Gets or sets the interface.
		/// </summary>
		/// <value>The interface.</value>
		public InterfaceType Interface { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="WatbusInterface"/> class.
		/// </summary>
		/// <param name="myInterface">My interface.</param>
		/// <param name="myDescription">The description.</param>
		public WatbusInterface(InterfaceType myInterface, string myDescription)
		{
			// Equality and hashing use only Description, so two interfaces of different types with
			// the same description count as equal.
			Interface = myInterface;
			Description = myDescription;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="WatbusInterface"/> class.
		/// </summary>
		public WatbusInterface()
		{
			// The default is the Serial type with an empty description, so every default-built
			// instance equals every other one.
			Interface = InterfaceType.Serial;
			Description = "";
		}

		/// <summary>
		/// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </returns>
		public override string ToString()
		{
			return Description;
		}
		#region IComparable Members

		/// <summary>
		/// Compares the current object with another based upon the description.
		/// </summary>
		/// <param name="obj">An object to compare with this object.</param>
		/// <returns>
		/// A 32-bit signed integer that indicates the relative order of the objects being compared. The return value has the following meanings: Value Meaning Less than zero This object is less than the <paramref name="obj"/> parameter.Zero This object is equal to <paramref name="obj"/>. Greater than zero This object is greater than <paramref name="obj"/>.
		/// </returns>
		public int CompareTo(object obj)
		{
			// The cast throws for other types; comparison is a culture-sensitive ordering of the
			// description strings.
			WatbusInterface loc2 = (WatbusInterface)obj;
			// Sorting is by display text, not by InterfaceType, so the order follows the words,
			// for example "Ethernet", "Serial", "USB".
			return String.Compare(this.Description, loc2.Description);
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
			// given that we are just comparing description, use that as the hash.
			return this.Description.GetHashCode();
		}
		#endregion Equals
	}
}
