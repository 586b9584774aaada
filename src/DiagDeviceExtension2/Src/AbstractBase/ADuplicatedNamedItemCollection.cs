using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;
using System.Collections.Generic;
using System.Runtime;
using torneTec.Common.Documents;


namespace torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses
{
    /// <summary>
    /// This class defines common behavior of collections that expect 
    /// that the added objects should be addressed later only by their unique suffix.
    /// </summary>
    public abstract class ADuplicatedNamedItemCollection : ANamedCollection
    {
        #region consts 
        /// <summary>
        /// Separator placed between an identifier and its duplicate number; the display form shown
        /// in the example above uses brackets instead.
        /// </summary>
        const char separatorCharacter = '#';
        /// <summary>
        /// The first occurrence of an identifier records 1 in the counter map. The first duplicate
        /// also gets suffix "#1", so every later suffix is one higher.
        /// </summary>
        const int initialNumberValueForDuplicatedItems = 1;
        #endregion

        #region constructors
        /// <summary>
        /// <see cref="ADuplicatedNamedItemCollection"/> constructor.
        /// </summary>
        /// <param name="platformCookie">Platform cookie to assign collection items to corresponding platform.</param>
        public ADuplicatedNamedItemCollection(int platformCookie)
            : base(platformCookie)
        {
        }
        #endregion

        #region APlatformCollection methods
        /// <example>
        /// Two items with the same unique identifier 'signal' will result in the following collection:
        /// <list>
        ///  <item>
        /// unique identifier: 'signal', display name: 'signal'
        ///  </item>
        ///  <item>
        /// unique identifier: 'signal#1', display name: 'signal [1]'
        ///  </item>
        /// </list>
        /// </example>
        public override void UpdateValues(List<AUniqueIdentifiableObject> uniqueObjects)
        {
            AUniqueIdentifiableObject addObject;
            Dictionary<string, AUniqueIdentifiableObject> existingItemsDictionary = GenerateDictionaryForUpdate();
            // The list is emptied before it is refilled. Earlier items stay reachable through
            // existingItemsDictionary, so they can be reused below.
            uniqueIdentifiableObjects.Clear();
            // duplicatedItems contains a mapping of unique identifier and the last suffix number used to identify the item with this unique identifier.
            Dictionary<string, int> duplicatedItems = new Dictionary<string, int>();
            // set to keep existing names
            foreach (AUniqueIdentifiableObject uobj in uniqueObjects)
            {
                // A second or later occurrence within this input list. Duplicates are never
                // matched against earlier contents; the incoming object itself is added.
                if (duplicatedItems.ContainsKey(uobj.UniqueIdentifier))
                {
                    // A counter still at 1 means this is the first duplicate. The already-added
                    // first element gets renamed exactly once per identifier.
                    if (duplicatedItems[uobj.UniqueIdentifier] == initialNumberValueForDuplicatedItems)
                    {
                        // first duplicated item has been detected for this unique identifier. Rename the first element that has no suffix.
                        existingItemsDictionary[uobj.UniqueIdentifier].AddUniqueSuffix(string.Empty + separatorCharacter + initialNumberValueForDuplicatedItems);
                    }
                    addObject = uobj;
                    // Net effect is counter + 1. For three 'signal' items: first gets '#1', second
                    // gets '#2', third gets '#3'.
                    duplicatedItems[uobj.UniqueIdentifier] = ++duplicatedItems[uobj.UniqueIdentifier];
                    addObject.AddUniqueSuffix(string.Empty + separatorCharacter + duplicatedItems[uobj.UniqueIdentifier]);
                }
                else
                {
                    // check if this object already exists in the collection
                    // in this case update the existing object with new values
                    if (existingItemsDictionary.ContainsKey(uobj.UniqueIdentifier))
                    {
                        // Reusing the existing instance keeps references held outside the
                        // collection valid. Only its values are refreshed from the new object.
                        addObject = existingItemsDictionary[uobj.UniqueIdentifier];
                        UpdateCollectionItem(uobj, addObject);
                    }
                    else
                    {
                        addObject = uobj;
                        // Recorded so that a later duplicate can find this first element and
                        // rename it.
                        existingItemsDictionary[uobj.UniqueIdentifier] = uobj;
                    }
                    duplicatedItems[uobj.UniqueIdentifier] = initialNumberValueForDuplicatedItems;
                }
                addObject.Valid = true;
                //The method ChangesAfterUpdate must be called once the object has been validated
                //but before adding it to the collection. That ensures that the uniqueIdentifiableObjects
                //collection has counter correct values in the case of the SortItems flag is true.
                ChangesAfterUpdate(addObject);
                uniqueIdentifiableObjects.Add(addObject);
            }
            //Apply sorting only after all items are added to the collection. The sorting speed depends on the collection size.
            ApplySorting();
        }
        #endregion
    }

}
