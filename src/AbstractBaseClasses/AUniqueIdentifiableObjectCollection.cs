using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;
using torneTec.Common.Types.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses
{
    /// <summary>
    /// For internal use only!
    /// This enumerator is used to implemented the class AUniqueIdentifiableObjectCollection and will check
    /// if during iteration the collection was changed.
    /// </summary>
    internal class DynamicEnumerator<T> : IEnumerator
    {
        /// <summary>
        /// Used collection.
        /// </summary>
        private readonly IReadOnlyList<T> collection;

        /// <summary>
        /// Actual item position.
        /// </summary>
        private int index = -1;

        /// <summary>
        /// Initializes a new instance of the <see cref="DynamicEnumerator{T}"/> class.
        /// </summary>
        /// <param name="collection">The collection.</param>
        public DynamicEnumerator(IReadOnlyList<T> collection)
        {
            // The list is held by reference, not copied, so the enumeration reads the live
            // contents at each step. Items added during iteration are visited, and a removal
            // shifts later items down one position.
            this.collection = collection;
        }

        /// <summary>
        /// Gets the item, the enumerator is actually referencing.
        /// </summary>
        /// <value>
        /// The current item.
        /// </value>
        /// <exception cref="InvalidOperationException">When method <see cref="M:System.Collections.IEnumerator.MoveNext"/> is not called before retrieving the current object.</exception>
        public object Current
        {
            get
            {
                try
                {
                    // Before the first MoveNext the index is -1, and after the end it equals or
                    // exceeds Count. Both make the list indexer throw.
                    return this.collection[this.index];
                }
                catch (Exception e) when (e is IndexOutOfRangeException || e is ArgumentOutOfRangeException)
                {
                    // Turns an out-of-range index into the exception the IEnumerator contract
                    // expects for a Current read before MoveNext or past the end.
                    throw new InvalidOperationException();
                }
            }
        }

        /// <summary>
        /// Sets the enumerator to its next position, which is the first element in the collection immediately after its creation.
        /// </summary>
        /// <returns>
        /// true if the enumerator was successfully advanced to the next element; false if the enumerator has passed the end of the collection.
        /// </returns>
        public bool MoveNext()
        {
            // The index keeps growing past the end, so repeated calls after the end keep returning
            // false.
            this.index++;
            return this.index < this.collection.Count;
        }

        /// <summary>
        /// Sets the enumerator to its initial position, which is before the first element in the collection.
        /// </summary>
        public void Reset()
        {
            this.index = -1;
        }
    }

    /// <summary>
    /// This class implements an abstract base class for enumerator collections, which are used within the ECU Diagnostics interface.
    /// It inherits from the base class AECUDiagnostics2Object, which implements an object that has a valid/invalid behavior, where invalid objects
    /// are those, which signal that a change happened during operation so that the value isn't valid anymore.
    /// Everytime, a change happens, the running connection between ModelDesk and hardware requires an update of the values.
    /// While the update is running, no values can be retrieved by the automation surface. Instead an exception will be thrown.
    /// </summary>
    public abstract class AUniqueIdentifiableObjectCollection<T> : AECUDiagnostics2Object, IComparer<T> where T : AUniqueIdentifiableObject
    {
        /// <summary>
        /// A list, which holds the collection.
        /// </summary>
        protected List<T> uniqueIdentifiableObjects;

        /// <summary>
        /// The separator character
        /// </summary>
        private const char separatorCharacter = '#';

        /// <summary>
        /// Initializes a new instance of the <see cref="AUniqueIdentifiableObjectCollection{T}"/> class.
        /// </summary>
        public AUniqueIdentifiableObjectCollection()
        {
            this.uniqueIdentifiableObjects = new List<T>();
            // By default items keep insertion order. ApplySorting does nothing until SortItems is
            // set.
            this.SortItems = false;
        }

        #region IDSDiagnosticParameterCollection methods

        /// <summary>
        /// Gets the number of elements in the collection.
        /// </summary>
        /// <value>Number of elements in the collection.</value>
        /// <exception cref="Exception">If the number is not available.</exception>
        public int Count
        {
            get
            {
                // The instance's validity is checked before the list is read, as in the other
                // public members.
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return this.uniqueIdentifiableObjects.Count;
                }
            }
        }

        /// <summary>
        /// Specifies whether the collection shall be kept sorted.
        /// </summary>
        [Browsable(false)]
        public bool SortItems { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the instance is valid.
        /// Setting the value also applies it to all collection items.
        /// </summary>
        /// <value>
        /// <c>true</c> if the instance is valid; otherwise, <c>false</c>.
        /// </value>
        public override bool Valid
        {
            get => base.Valid;
            set
            {
                // The collection's own state is set first, then pushed to every current item.
                // Items removed earlier are not touched.
                base.Valid = value;
                foreach (var object2Validate in this.uniqueIdentifiableObjects)
                {
                    object2Validate.Valid = value;
                }
            }
        }

        /// <summary>
        /// Determines whether the <see cref="IDSDiagnosticParameterCollection"/> contains the item.
        /// </summary>
        /// <param name="item">
        /// The parameter, the collection will be checked for containing.
        /// </param>
        /// <returns>
        /// <c>true</c> if item has been found in collection
        /// </returns>
        /// <exception cref="Exception">If COM automation error.</exception>
        public virtual bool Contains(object item)
        {
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                string name;
                // A null item is not a T, so it reaches ToString and throws
                // NullReferenceException.
                if (item is T)
                {
                    // An invalidated item is never reported as contained, even if an item with the
                    // same identifier is present.
                    if ((item as T).Valid)
                    {
                        name = (item as T).UniqueIdentifier;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // Non-T arguments, such as a name string, are matched by their ToString text.
                    // The comparison is ordinal and case-sensitive.
                    name = item.ToString();
                }

                // Iterates through GetEnumerator, so the validity check runs again for the search.
                foreach (var diagParameter in this)
                {
                    if (((T)diagParameter).UniqueIdentifier.Equals(name))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Method to get back the enumerator for the realization of the For Each construct of Visual Basic.
        /// </summary>
        /// <returns>
        /// The enumerator for the collection elements (MS internal IDispatch interface).
        /// </returns>
        public IEnumerator GetEnumerator()
        {
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                // The wrapper holds the live list through DynamicEnumerator. Changes made while a
                // For Each loop runs are seen by that loop.
                var enumerator = new DynamicEnumerator<T>(this.uniqueIdentifiableObjects);
                return new GenericEnumeratorWrapper(enumerator);
            }
        }

        /// <summary>
        /// Gets an item from the collection based on its name or by its index.
        /// </summary>
        /// <remarks>
        /// The index has to be less than Count.
        /// </remarks>
        /// <param name="index">
        /// The index (int) or the name of the requested parameter (string)
        /// </param>
        /// <returns>The object found.</returns>
        /// <exception cref="ArgumentOutOfRangeException">If index does not exist.</exception>
        public T Item(object index)
        {
            IsValid();
            using (new DiagDeviceExtensionInnerCall())
            {
                // A string is always treated as a name, even if it holds digits. "3" is looked up
                // as an identifier, not as index 3.
                if (index is string)
                {
                    foreach (var distinctUniqueIdentifiableObject in this.uniqueIdentifiableObjects)
                    {
                        if (distinctUniqueIdentifiableObject.UniqueIdentifier.Equals(index.ToString()))
                        {
                            return distinctUniqueIdentifiableObject;
                        }
                    }
                }
                else
                {
                    try
                    {
                        // Convert.ChangeType rounds numeric types to the nearest even integer, so
                        // 2.5 gives 2 and 3.5 gives 4. A null or non-convertible index raises
                        // InvalidCastException, is swallowed, and ends in the exception below.
                        var i = (int)Convert.ChangeType(index, typeof(int));
                        if (i < this.uniqueIdentifiableObjects.Count)
                        {
                            return this.uniqueIdentifiableObjects[i];
                        }
                    }
                    catch (InvalidCastException)
                    {
                    }
                }

                var itemsString = this.ListCollectionItems();

                // The first argument is the parameter name and the second the message, so the list
                // of existing items becomes the message text.
                throw new ArgumentOutOfRangeException(
                    $"Index (value was: {index})",
                    itemsString);
            }
        }

        /// <summary>
        /// Resets the collection.
        /// </summary>
        /// <exception cref="Exception">If usage of method not possible.</exception>
        public virtual void ResetCollection()
        {
            // Items are invalidated before the list is cleared, so references held elsewhere see
            // them as invalid. Iterating through this also applies the validity check.
            foreach (var diagParameter in this)
            {
                ((T)diagParameter).Valid = false;
            }

            this.uniqueIdentifiableObjects.Clear();
        }
        #endregion

    #region IComparer<T> Members
        /// <summary>
        /// True if the inherited collection type is uniquely identifiable.
        /// </summary>
        protected virtual bool IsUniqueIdentifiable
            {
                // False lets UpdateValues tolerate duplicate identifiers by suffixing them.
                // Returning true makes duplicates throw.
                get { return false; }
            }
            /// <summary>
            /// A method to be called with an initialized list of items to update the collection from.
            /// </summary>
            /// <param name="uniqueObjects">The object list to update the objects from.</param>
            /// <param name="updateAll">If <c>true</c>, all existing items are updated.</param>
            /// <param name="changedItem">The unique identifier of the item to update, if not all items are updated.</param>
            public virtual void UpdateValues(List<T> uniqueObjects, bool updateAll = true, string changedItem = null)
            {
                // increment unique names and add objects (server call not necessary)
                Dictionary<string, int> existingNames = new Dictionary<string, int>();
                // Update protocol: every current item is first marked invalid. Incoming items that
                // match or are added are marked valid again. Whatever stays invalid is removed
                // afterwards, so an empty list empties the collection.
                var newItems = false;

                // Invalidate existing objects
                foreach (var uniqueObject in this.uniqueIdentifiableObjects)
                {
                    // Called for every existing item regardless of updateAll or changedItem.
                    ChangesBeforeUpdate(uniqueObject);
                    uniqueObject.Valid = false;
                }

                foreach (var uniqueObject in uniqueObjects)
                {
                    // The duplicate count is taken per item against the current identifiers. If
                    // AddUniqueSuffix appends the suffix, three incoming "A" items become "A#1",
                    // "A#2" and "A", because the last one has no remaining duplicate when it is
                    // checked.
                    if (uniqueObjects.FindAll(tempItem => tempItem.UniqueIdentifier == uniqueObject.UniqueIdentifier).Count > 1)
                    {
                        if (this.IsUniqueIdentifiable)
                        {
                            throw new InvalidOperationException(
                                DiagDeviceExtension2Resources.AUniqueIdentifierObjectCollection_UpdateValues_Items_have_no_unique_identifier_);
                        }

                        // The counter is keyed by the identifier read before the suffix is added.
                        // Each further duplicate of the same name gets the next number.
                        if (existingNames.ContainsKey(uniqueObject.UniqueIdentifier))
                        {
                            existingNames[uniqueObject.UniqueIdentifier]++;
                        }
                        else
                        {
                            existingNames[uniqueObject.UniqueIdentifier] = 1;
                        }

                        ((AUniqueIdentifiableObject)uniqueObject).AddUniqueSuffix(string.Empty + AUniqueIdentifiableObjectCollection<T>.separatorCharacter + existingNames[uniqueObject.UniqueIdentifier]);
                    }

                    // Matching uses the identifier after any suffix was added. With the default
                    // no-op suffix, a later duplicate matches the item just added for an earlier
                    // one and updates it instead of adding another.
                    T dstObject = this.uniqueIdentifiableObjects.Find(x => x.UniqueIdentifier == uniqueObject.UniqueIdentifier);
                    T objectToValidate;
                    if (dstObject != null)
                    {
                        // An existing instance is kept so outside references stay attached. Its
                        // data is copied only if updateAll is set or its identifier equals
                        // changedItem. Otherwise it is just revalidated.
                        if (updateAll || uniqueObject.UniqueIdentifier == changedItem)
                        {
                            UpdateCollectionItem(uniqueObject, dstObject);
                        }
                        objectToValidate = dstObject;
                    }
                    else
                    {
                        // New entries are the incoming objects themselves, not copies.
                        objectToValidate = uniqueObject;
                        this.uniqueIdentifiableObjects.Add(objectToValidate);
                        newItems = true;
                    }

                    // Validity is restored before ChangesAfterUpdate, so the hook sees a valid
                    // item.
                    objectToValidate.Valid = true;
                    ChangesAfterUpdate(objectToValidate);
                }

                // remove invalid objects
                var deleted = this.uniqueIdentifiableObjects.RemoveAll(uniqueObject => !uniqueObject.Valid);
                // Resorting happens only when membership changed. An in-place update that alters
                // the sort key leaves the order as it was.
                if (newItems || deleted != 0)
                {
                    ApplySorting();
                }
            }

            /// <summary>
            /// Compares two items of the collection.
            /// </summary>
            int IComparer<T>.Compare(T x, T y)
            {
                // Delegates to the virtual comparison so subclasses can sort by something other
                // than the identifier.
                return UniqueObjectCompare(x, y);
            }
        #endregion

        #region Methods and Properties
            /// <summary>
            /// Sorts the uniqueIdentifiableObjects array if SortItems is true.
            /// </summary>
            protected void ApplySorting()
            {
                if (this.SortItems)
                {
                    // Passes this collection as the IComparer, so the order comes from
                    // UniqueObjectCompare.
                    this.uniqueIdentifiableObjects.Sort(this);
                }
            }
        /// <summary>
        /// Compiles a list of all items in the collection.
        /// Used in exception text.
        /// </summary>
        /// <returns>String with all items listed.</returns>
        private string ListCollectionItems()
        {
            if (this.uniqueIdentifiableObjects.Count == 0)
            {
                return "Collection is empty.";
            }

            var names = new StringBuilder();
            names.Append("Collection items: ");
            // Produces text like "Collection items: A, B, C". A comma follows every name that
            // differs from the last item's name.
            var lastItemName = this.uniqueIdentifiableObjects[this.uniqueIdentifiableObjects.Count - 1].UniqueIdentifier;
            foreach (var diagParameter in this.uniqueIdentifiableObjects)
            {
                names.Append(diagParameter.UniqueIdentifier);
                if (diagParameter.UniqueIdentifier != lastItemName)
                {
                    names.Append(", ");
                }
            }

            return names.ToString();
        }

        /// <summary>
        /// A method that will be called after an item has been updated.
        /// The class may overwrite this method to do things that are necessary
        /// to manage the items and update states.
        /// </summary>
        /// <param name="uniqueObject">Item that has been updated.</param>
        protected virtual void ChangesAfterUpdate(T uniqueObject)
            {
            }

            /// <summary>
            /// A method that will be called before an item will be update.
            /// The class may overwrite this method to do things that are necessary
            /// to manage the items and update states.
            /// </summary>
            /// <param name="uniqueObject">Item that will be updated.</param>
            protected virtual void ChangesBeforeUpdate(T uniqueObject)
            {
            }

            /// <summary>
            /// Clears the collection.
            /// </summary>
            protected void ClearCollection()
            {
            }

            /// <summary>
            /// A method to allow PmECUDiagnostics2NumericValueToDisplayTextMap sort by value rather than its display text.
            /// </summary>
            /// <param name="x">Item that will be compared.</param>
            /// <param name="y">Another item that will be compared.</param>
            /// <returns>Result of the operation.</returns>
            protected virtual int UniqueObjectCompare(T x, T y)
            {
                // Culture-sensitive and case-sensitive comparison, with null identifiers sorting
                // first.
                return string.Compare(x.UniqueIdentifier, y.UniqueIdentifier);
            }

            /// <summary>
            /// Method to be called by the derived class to update the corresponding objects.
            /// </summary>
            /// <param name="source">The updated version of the object.</param>
            /// <param name="target">The version of the object to be updated.</param>
            protected abstract void UpdateCollectionItem(T source, T target);
        #endregion
    }
}
