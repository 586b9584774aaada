using System;

using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses
{
	/// <summary>
	/// <para xml:lang="en">Base class for collections, containing named Objects.</para>
	/// <para xml:lang="de">Basisklasse für Collections, welche benannte Objekte beinhaltet.</para>
	/// </summary>
	public abstract class ANamedCollection : AUniqueIdentifiableObjectCollection
	{

		/// <summary>
		/// <para xml:lang="en">Event source informing about changes interested in changing name representation</para>
		/// <para xml:lang="de">Eventquelle für informationen zum Ändern der Namensrepresentation</para>
		/// </summary>
		private IDisplayDefaultsChanged displayDefaultsEventSource;


		/// <summary>
		/// <para xml:lang="en">Consructor of ANamedCollection</para>
		/// <para xml:lang="de">Konstruktor der ANamedCollection</para>
		/// </summary>
		/// <param name="platformCookie">
		/// 	<para xml:lang="en">Cooke of platform object</para>
		/// 	<para xml:lang="de">Cookie des PLattformobjekts</para>
		/// </param>
		protected ANamedCollection(int platformCookie)
			: base(platformCookie)
		{
			// Start with no source, so the first assignment to DisplayDefaultsChangedEventSource
			// has nothing to unsubscribe.
			displayDefaultsEventSource = null;
		}


		/// <summary>
		/// <para xml:lang="en">Registration to DisplayDefaults event.</para>
		/// <para xml:lang="de">Registrierung für Eventserver bezüglich der Namensänderung.</para>
		/// </summary>
		public IDisplayDefaultsChanged DisplayDefaultsChangedEventSource
		{
			set
			{
				// Detach from the previous source first. Otherwise the replaced source would keep
				// calling this collection. Assigning the same source again would register the
				// handler a second time.
				if (displayDefaultsEventSource != null)
				{
					displayDefaultsEventSource.DisplayDefaultsChangedEvent -= new DisplayDefaultsChanged(OnDisplayNameConfigurationChanged);
				}

				displayDefaultsEventSource = value;
				// Assigning null only detaches. There is no getter, so the current source cannot
				// be read back.
				if (value != null)
				{
					displayDefaultsEventSource.DisplayDefaultsChangedEvent += new DisplayDefaultsChanged(OnDisplayNameConfigurationChanged);
				}
			}
		}


		/// <summary>
		/// <para xml:lang="en">Method to change the name representation of the displayed list of names.</para>
		/// <para xml:lang="de">Methode um die Namensrepresentation der angezeigten Namensliste zu verändern.</para>
		/// </summary>
		public virtual void DisplayNameConfigurationChanged()
		{
			foreach (ANamedObject item in this)
			{
				// This toggles each item's display name rather than reading a setting. An item
				// showing its short name switches to its long name, and any other item switches to
				// its short name. Two calls restore an item that showed its short or long name. A
				// null DisplayName throws here.
				if (item.DisplayName.Equals(item.ShortName))
				{
					item.DisplayName = item.LongName;
				}
				else
				{
					item.DisplayName = item.ShortName;
				}
			}
		}

		/// <summary>
		/// <para xml:lang="en">Event server method to inform about changes interested in name representationg</para>
		/// <para xml:lang="de">Eventserver Methode zur Beachtung von für die Namensrepresentation interessanten Änderungen.</para>
		/// </summary>
		public void OnDisplayNameConfigurationChanged()
		{
			DisplayNameConfigurationChanged();
		}

		/// <summary>
		/// <para xml:lang="en">Updates values of the named collection item.</para>
		/// <para xml:lang="de">Method um Wert der benannten Collection von Objekten zu verändern.</para>
		/// </summary>
		protected override void UpdateCollectionItem(AUniqueIdentifiableObject source, AUniqueIdentifiableObject target)
		{
			// Both casts use 'as', so source and target must both be ANamedObject. Otherwise the
			// next line dereferences null.
			ANamedObject namedObject = source as ANamedObject;
			ANamedObject namedTarget = target as ANamedObject;
			namedTarget.UpdateValues(namedObject.ShortName, namedObject.LongName, namedObject.Description, namedObject.DisplayName);
		}

	}
}
