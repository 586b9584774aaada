using System;
using System.Collections;
using System.Collections.Generic;


namespace torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses
{
	/// <summary>
	/// <para xml:lang="en">Base class for all collections, which contain objects, that are identified by a unique string identifier</para> 
	/// <para xml:lang="de">Basisklasse für alle Collections, welche Objekte enthalten, welche durch einen eindeutige Stringwert identifiziert werden</para> 
	/// </summary>
	public abstract class AUniqueIdentifiableObjectCollection : AECUDiagnostics2Object, System.Collections.Generic.IComparer<AUniqueIdentifiableObject>
	{
		/// <summary>
		/// <para xml:lang="en">List of unique objects contained in this container</para> 
		/// <para xml:lang="de">Liste der eindeutig identifizierten Objkete in diesem Container</para> 
		/// </summary>
		protected List<AUniqueIdentifiableObject> uniqueIdentifiableObjects;

		/// <summary>
		/// <para xml:lang="en">Indicates sorting of collection after update</para> 
		/// <para xml:lang="de">Bestimmt die sortierung der Collection nach dem UPdate</para> 
		/// </summary>
		private bool sortItems;

		/// <summary>
		/// <para xml:lang="en">Abstract method to check applicabilitiy of passed object for touching during update. Method is overwritte in sub class to get value checking.</para> 
		/// <para xml:lang="de">Abstrakte Methode zum Prüfen, ob das übergebene Objekt anwendbar ist.</para> 
		/// </summary>
		protected abstract bool IsObjectApplicable(object item);

		/// <summary>
		/// <para xml:lang="en">Abstract method to update properties of an already existent item. Method is overwritte in sub class to get value checking.</para> 
		/// <para xml:lang="de">Abstrakte Methode zum Update der Properties von einem schon existierenten Eintrag.</para> 
		/// </summary>
		protected abstract void UpdateCollectionItem(AUniqueIdentifiableObject source, AUniqueIdentifiableObject target);


		/// <summary>
		/// <para xml:lang="en">Constructor</para> 
		/// <para xml:lang="de">Konstruktor</para> 
		/// </summary>
		/// <param name="platformCookie">
		/// <para xml:lang="en">Cookie of platform object</para> 
		/// <para xml:lang="de">Cookie des Plattformobjektes</para> 
		/// </param>
		public AUniqueIdentifiableObjectCollection(int platformCookie) : base(platformCookie)
		{
			// SortItems is off by default, so UpdateValues keeps the order of the list it is
			// given.
			uniqueIdentifiableObjects = new List<AUniqueIdentifiableObject>();
			sortItems = false;
		}

		/// <summary>
		/// <para xml:lang="en">Returns the count of AUniqueIdentifiableObjects in collection</para> 
		/// <para xml:lang="de">Gibt die Anzahl an im Container befindlichen eindeutigen Objekten zurück</para> 
		/// </summary>
		public int Count
		{
			get { return uniqueIdentifiableObjects.Count; }
		}

		/// <summary>
		///   <para xml:lang="en">Determines whether the collection of unique named objects will be sorted after update.</para>
		///   <para xml:lang="de">Gibt an ob die collection von "unique named objects" nach einem Update sortiert werden soll.</para>
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public bool SortItems
		{
			get { return sortItems; }
			set { sortItems = value; }
		}


		/// <summary>
		/// <para xml:lang="en">Getter and Setter Method for the Valid property</para>
		/// <para xml:lang="de">Getter/ Setter Methode für die Valid Eigenschaft</para>
		/// </summary>
		public override bool Valid
		{
			get { return base.Valid; }
			set
			{
				// Setting Valid is passed on to every contained item, so invalidating the
				// collection also invalidates its items.
				base.Valid = value;
				foreach (AUniqueIdentifiableObject item in uniqueIdentifiableObjects)
				{
					item.Valid = value;
				}

			}
		}

		/// <summary>
		/// <para xml:lang="en">Determines whether the collection contains a specific item.</para>
		/// <para xml:lang="de">Bestimmt ob eine gewisses Objekt in der Sammlung ist.</para>
		/// </summary>
		/// <param name="item"><para xml:lang="en">Item to search for</para><para xml:lang="de">Gesuchtes Objekt</para></param>
		/// <returns>
		/// <para xml:lang="en"><c>True</c> if collection contains the object</para>
		/// <para xml:lang="de"><c>True</c> wenn das Objekt in der Sammlung gefunden wurde.</para>
		/// </returns>
		public virtual bool Contains(object item)
		{
			string uniqueStringIdentifier;

			// An applicable item is matched by its UniqueIdentifier, and any other value by its
			// ToString, so a plain name string can be looked up. An invalid applicable item is
			// never reported as contained, even if an item with the same identifier is present.
			if (IsObjectApplicable(item))
			{
				// IsObjectApplicable must only return true for AUniqueIdentifiableObject
				// instances. For any other type this 'as' cast yields null.
				if ((item as AUniqueIdentifiableObject).Valid)
				{
					uniqueStringIdentifier = (item as AUniqueIdentifiableObject).UniqueIdentifier;
				}
				else
				{
					return false;
				}
			}
			else
			{
				uniqueStringIdentifier = item.ToString();
			}

			foreach (AUniqueIdentifiableObject foundItem in this)
			{
				// string.Equals is ordinal and case-sensitive, and the first match ends the
				// search.
				if (foundItem.UniqueIdentifier.Equals(uniqueStringIdentifier))
				{
					return true;
				}
			}
			return false;
		}



		#region Interface-Functions of Collection

		/// <summary>
		/// <para xml:lang="en">Returns an enumerator that can iterate through the collection.</para>
		/// <para xml:lang="de">Gibt einen Iterator für die Collection zurück.</para>
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			// The list is not copied. Adding or removing items while enumerating invalidates the
			// underlying List enumerator.
			return new torneTec.Common.Types.Automation.GenericEnumeratorWrapper((System.Collections.IEnumerator)uniqueIdentifiableObjects.GetEnumerator());
		}
	
		#endregion



		#region OtherInterfaceMethod

		/// <summary>
		/// <para xml:lang="en">Returns the indexed item</para>
		/// <para xml:lang="de">Gibt die Item an der als Parameter übergebenen Position zurück</para>
		/// </summary>
		/// <param name="index">
		/// <para xml:lang="en">index of the requestet object. In Automation this might be a string- or number-value</para>
		/// <para xml:lang="de">Index des gesuchten Objekts. Dabei kann dies in Automation ein String- oder ein Zahlenwert sein.</para>
		/// </param>
		/// <returns>AUniqueIdentifiableObject</returns>
		public virtual AUniqueIdentifiableObject Item(object index)
		{
			// A string index is looked up by UniqueIdentifier and never parsed as a number, so "0"
			// finds an item named "0" rather than the first item.
			if (index is string)
			{
				foreach (AUniqueIdentifiableObject item in uniqueIdentifiableObjects)
				{
					if (item.UniqueIdentifier.Equals(index.ToString()))
					{
						return item;
					}
				}
			}
			else
			{
				int i;
				try
				{
					// Other values go through Convert.ChangeType, which rounds a double to the
					// nearest integer (ties to even), so 1.6 selects index 2. A null index gives
					// InvalidCastException and ends at the throw below. An index outside 0 to
					// Count-1 makes the list throw ArgumentOutOfRangeException. An
					// OverflowException or FormatException is not caught here.
					i = (int)System.Convert.ChangeType(index, typeof(int));
					return uniqueIdentifiableObjects[i];
				}
				catch (InvalidCastException)
				{
				}
			}


			// Reached for an unknown name, or for a value that cannot be cast to int.
			throw new System.ArgumentOutOfRangeException();

		}

		#endregion

		/// <summary>
		/// <para xml:lang="en">
		///   Resets the collection by setting all its <see cref="AECUDiagnostics2Object">AECUObjects</see> to
		///   <c>invalid</c> and clearing the collection
		/// </para>
		/// <para xml:lang="de">
		///   Zurücksetzen der Collection durch auf <c>ungültig</c> setzten aller
		///   <see cref="AECUDiagnostics2Object">AECUObjects</see> und Leeren der Collection.
		/// </para>
		/// </summary>
		public virtual void ResetCollection()
		{
			// Items are marked invalid before the list is cleared, so references held elsewhere
			// report Valid false afterwards.
			foreach (AUniqueIdentifiableObject item in this)
			{
				item.Valid = false;
			}
			uniqueIdentifiableObjects.Clear();
		}

		/// <summary>
		/// <para xml:lang="en">Update the current collection based on the other given one.</para>
		/// <para xml:lang="de">Updated die aktuelle Collection anhand der als Parameter übergebenen.</para>
		/// </summary>
		/// <param name="uniqueObjects">
		/// <para xml:lang="en">The new list of unique identified objects</para>
		/// <para xml:lang="de">Neue Liste von eindeutig (berzüglich ihres Namens) identifizierten Objekten</para>
		/// </param>
		public virtual void UpdateValues(List<AUniqueIdentifiableObject> uniqueObjects)
		{
			// Items are matched to existing ones by UniqueIdentifier. Matched instances are kept
			// and updated in place, so outside references to them stay current. Existing items
			// absent from uniqueObjects stay invalid and are dropped. Example: existing A and B
			// with new A' and C give A (updated from A') and C, while B is left invalid and
			// removed.
			AUniqueIdentifiableObject uniqueObject;

			// generate the update data
			Dictionary<string, AUniqueIdentifiableObject> updateData = GenerateDictionaryForUpdate();

			// clear the list for the update.
			uniqueIdentifiableObjects.Clear();

			// start the update
			foreach (AUniqueIdentifiableObject uo in uniqueObjects)
			{
				// only values, that are already existing will be updated. Other ones have to be deleted
				if (updateData.ContainsKey(uo.UniqueIdentifier))
				{
					// The existing instance is kept; uo only supplies the new values.
					uniqueObject = updateData[uo.UniqueIdentifier];
					UpdateCollectionItem(uo, uniqueObject);
				}
				else
				{
					// A new identifier adds the passed object itself, not a copy.
					uniqueObject = uo;
				}

				// set the uniqueObject to be valid
				uniqueObject.Valid = true;
				// add changes after update to update method in all instances
				ChangesAfterUpdate(uniqueObject);
				// Identifiers in uniqueObjects must be unique. A repeat is added twice here, and
				// the next UpdateValues then throws in GenerateDictionaryForUpdate.
				uniqueIdentifiableObjects.Add(uniqueObject);
			}

			// Sorting runs only after all items are in place, and only when SortItems is set.
			ApplySorting();

		}

		/// <summary>
		/// <para xml:lang="en">Sorts the collection if sorting is turned on.</para>
		/// <para xml:lang="de">Sortiert die Collection wenn Sortieren aktiviert ist.</para>
		/// </summary>
		protected void ApplySorting()
		{
			// List.Sort is not stable, so items that compare equal may change their relative
			// order.
			if (this.SortItems)
				uniqueIdentifiableObjects.Sort(this);
		}

		/// <summary>
		/// <para xml:lang="en">Generates an Dictionary required to execute the UpdateValues properly</para>
		/// <para xml:lang="de">Generiert ein Dictionary, welches für die Durchführung der Methode UpdateValues benötigt wird.</para>
		/// </summary>
		protected Dictionary<string, AUniqueIdentifiableObject> GenerateDictionaryForUpdate()
		{
			// Create a Dictionary with the current UniqueIdentifier as the key.
			Dictionary<string, AUniqueIdentifiableObject> dictionary = new Dictionary<string, AUniqueIdentifiableObject>();

			foreach (AUniqueIdentifiableObject uniqueObject in uniqueIdentifiableObjects)
			{
				// Dictionary.Add throws ArgumentException on a repeated identifier, so the
				// collection must hold each identifier only once.
				dictionary.Add(uniqueObject.UniqueIdentifier, uniqueObject);
				// ChangesBeforeUpdate runs while the item is still valid; it is invalidated just
				// after.
				ChangesBeforeUpdate(uniqueObject);

				// Make Valid = false for all items. After Update only the touched once will be valid again.
				uniqueObject.Valid = false;
			}

			return dictionary;
		}

		protected void ClearCollection()
		{
		}



		#region Own Implementation of IComparer

		/// <summary>
		///   <para xml:lang="en">Compares two unique identifiable objects</para>
		///   <para xml:lang="de">Vergleicht zwei eindeutig identifizierbare Objekte</para>
		/// </summary>
		/// <param name="x">
		///   <para xml:lang="en">First object</para>
		///   <para xml:lang="de">Erstes Objekt</para>
		/// </param>
		/// <param name="y">
		///   <para xml:lang="en">Second object</para>
		///   <para xml:lang="de">Zweites Objekt</para>
		/// </param>
		/// <returns>
		///   <para xml:lang="en">
		///     Result of the comparison. Zero indicates that both values are equal, negative if x is less than y,
		///     positive otherwise
		///   </para>
		///   <para xml:lang="de">
		///     Ergebnis des Vergleichs. Null bedeutet gleiche Werte, negativ wenn x kleiner ist als y, positiv
		///     wenn y kleiner ist als x
		///   </para>
		/// </returns>
		int IComparer<AUniqueIdentifiableObject>.Compare(AUniqueIdentifiableObject x, AUniqueIdentifiableObject y)
		{
			// This delegates to the virtual UniqueObjectCompare so that subclasses can change the
			// sort order.
			return UniqueObjectCompare(x, y);
		}

		/// <summary>
		/// <para xml:lang="en">Special action during update which may effect behavour of deriving classes</para>
		/// <para xml:lang="de">Spezielle Aktion während des Updates, welche das Verhalten abgeleiteter Klassen beeinflusst.</para>
		/// </summary>
		/// <param name="uniqueObject">
		/// <para xml:lang="en">
		/// Deriving instance of <see cref="AUniqueIdentifiableObject"/> which is used in the derived <see cref="AUniqueIdentifiableObjectCollection"/>
		/// </para>
		/// <para xml:lang="de">
		/// Nachfolgende Instanz von <see cref="AUniqueIdentifiableObject"/> mit welcherin der nachfolgenden <see cref="AUniqueIdentifiableObjectCollection"/> gearbeitet wird.
		/// </para>
		/// </param>
		protected virtual void ChangesAfterUpdate(AUniqueIdentifiableObject uniqueObject)
		{
		}

		/// <summary>
		/// <para xml:lang="en">Special action during update which may effect behavour of deriving classes</para>
		/// <para xml:lang="de">Spezielle Aktion während des Updates, welche das Verhalten abgeleiteter Klassen beeinflusst.</para>
		/// </summary>
		/// <param name="uniqueObject">
		/// <para xml:lang="en">
		/// Deriving instance of <see cref="AUniqueIdentifiableObject"/> which is used in the derived <see cref="AUniqueIdentifiableObjectCollection"/>
		/// </para>
		/// <para xml:lang="de">
		/// Nachfolgende Instanz von <see cref="AUniqueIdentifiableObject"/> mit welcherin der nachfolgenden <see cref="AUniqueIdentifiableObjectCollection"/> gearbeitet wird.
		/// </para>
		/// </param>
		protected virtual void ChangesBeforeUpdate(AUniqueIdentifiableObject uniqueObject)
		{
		}

		/// <summary>
		/// <para xml:lang="en">Compare behavor, if the collection is sorted after update and deriving classes have own compare implementation</para>
		/// <para xml:lang="de">Vergleichsverhalten, wenn die Collection nach dem Update sortiert werden soll und die ableitende Klasse eine eigene Vergleichsimplementation bereitstellt.</para>
		/// </summary>
		protected virtual int UniqueObjectCompare(AUniqueIdentifiableObject x, AUniqueIdentifiableObject y)
		{
			// string.Compare without options is culture-sensitive, unlike the ordinal Equals used
			// for lookup, so the sort order follows the current culture. A null identifier sorts
			// first.
			return string.Compare(x.UniqueIdentifier, y.UniqueIdentifier);
		}

		#endregion//Own Implementation of IComparer
	}
}
