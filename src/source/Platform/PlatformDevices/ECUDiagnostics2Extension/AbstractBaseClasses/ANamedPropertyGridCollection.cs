using System;
using torneTec.Visualization.PropertyGrid;
using System.Collections.Generic;

namespace torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses
{
	/// <summary>
	/// <para xml:lang="en">Base class for named collections, which are used for results represented in a property grid</para>
	/// <para xml:lang="de">Basisklasse für benannte Collections, welche zur Repräsentation der Werte in einem Property-Grid genutzt werden.</para>
	/// </summary>
	public abstract class ANamedPropertyGridCollection : ANamedCollection, IPropertyGridBaseList, INotifyListChanged
	{

		/// <summary>
		/// <para xml:lang="en">Get the type of the list item</para>
		/// <para xml:lang="de">Holen des Datentyps des Collection-Items</para>
		/// </summary>
		/// <returns><para xml:lang="en">Type of list item</para><para xml:lang="de">Datentyp des Collection-Items</para></returns>
		public abstract System.Type GetListItemType();

		/// <summary>
		/// <para xml:lang="en">Constructor of ANamedPropertyGridCollection</para>
		/// <para xml:lang="de">Konstruktor der ANamedPropertyGridCollection</para>
		/// </summary>
		/// <param name="platformCookie">
		/// <para xml:lang="en">Cookie of platform object</para>
		/// <para xml:lang="de">Cookie des Plattformobjektes</para>
		/// </param>
		public ANamedPropertyGridCollection(int platformCookie)
			: base(platformCookie)
		{
		}



		#region INotifyListChange

		/// <summary>
		/// <para xml:lang="en">Event which is fired if the collection changes</para>
		/// <para xml:lang="de">Event um eine Veränderung der Collection anzuzeigen</para>
		/// </summary>
		public event EventHandler ListChanged;

		#endregion


		#region IPropertyGridBase

		/// <summary>
		/// These explicit interface members forward to the public Count and Item, so the property
		/// grid sees the same items as every other caller.
		/// </summary>
		int IPropertyGridBaseList.Count
		{
			get { return Count; }
		}

		Type IPropertyGridBaseList.ListItemType
		{
			// The item type comes from the subclass through GetListItemType.
			get { return GetListItemType(); }
		}

		#endregion//IPropertyGridBaseList


		/// <summary>
		/// <para xml:lang="en">Fires ChangeList event</para>
		/// <para xml:lang="de">Ruft den ChangeList-Event hervor</para>
		/// </summary>
		public void FireListChanged()
		{
			// raise the event list changed
			if (ListChanged != null)
				ListChanged(this, new EventArgs());
		}

		/// <summary>
		///   <para xml:lang="en">Override for the DisplayNameConfigurationChanged event with Change-Event for the List</para>
		///   <para xml:lang="de">Override für den DisplayNameConfigurationChanged event mit Change-Event für die Liste</para>
		/// </summary>
		public override void DisplayNameConfigurationChanged()
		{
			// The base call changes the names first, so ListChanged listeners already see the new
			// display names.
			base.DisplayNameConfigurationChanged();
			FireListChanged();
		}

		public override void ResetCollection()
		{
			// The event is raised after the clear, so a listener reading Count sees zero and every
			// former item is invalid.
			base.ResetCollection();
			FireListChanged();
		}

		/// <summary>
		/// <para xml:lang="en">Update the current collection based on the other given one.</para>
		/// <para xml:lang="de">Updated die aktuelle Collection anhand der als Parameter übergebenen.</para>
		/// </summary>
		/// <param name="namedObjects">
		/// <para xml:lang="en">The new list of unique identified objects</para>
		/// <para xml:lang="de">Neue Liste von eindeutig (berzüglich ihres Namens) identifizierten Objekten</para>
		/// </param>
		public override void UpdateValues(List<AUniqueIdentifiableObject> namedObjects)
		{
			// ListChanged is raised once after the whole update, not once per item.
			base.UpdateValues(namedObjects);
			FireListChanged();
		}




		#region IPropertyGridBaseList Member

		object IPropertyGridBaseList.Item(int index)
		{
			// Item throws ArgumentOutOfRangeException for an unknown name or an out-of-range
			// index, and this forwarder does not catch it.
			return Item(index);
		}

		#endregion
	}
}
