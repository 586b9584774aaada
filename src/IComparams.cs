using System.Collections;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// Interface for comparams adapter
    /// </summary>
    public interface IComparams
    {
        /// <summary>
        /// Occurs when comparams changed, a request could be executed but the values are not updated in ControlDesk.
        /// </summary>
        event ComparamsChanged ComparamsChangedEvent;

        /// <summary>
        /// Gets the number of elements in the collection.
        /// </summary>
        /// <value>Number of elements in the collection.</value>
        int Count { get; }

        /// <summary>
        /// Determines whether the IDSDiagnosticParameterCollection contains the item.
        /// </summary>
        /// <param name="comparamName"> The comparam to search for in the collection </param>
        /// <returns> If True, the collection contains the item. If False, the collection does not contain the item. </returns>
        bool Contains(string comparamName);

        /// <summary>
        /// Method to get back the enumerator for the realization of the For Each construct of Visual Basic.
        /// </summary>
        /// <returns>
        /// An IEnumerator intercae.
        /// </returns>
        IEnumerator GetEnumerator();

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
        IComparam Item(object index);

        /// <summary>
        /// Handles the comparams update
        /// </summary>
        void OnParamtersUpdated();

        /// <summary>
        /// Resets to the default values read from ODX
        /// </summary>
        void ResetToDefault();
    }
}
