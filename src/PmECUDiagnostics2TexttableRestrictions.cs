using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.Common.Types.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// <see cref="IPmECUDiagnostics2TexttableRestrictions"/>
    /// </summary>
    [Guid("32A8F02E-3EB6-4A9C-B03E-A5FFBC4B4ACB"), ComVisible(true), ComDefaultInterface(typeof(IPmECUDiagnostics2TexttableRestrictions))]
    [ClassInterface(ClassInterfaceType.None), TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class PmECUDiagnostics2TexttableRestrictions : AECUDiagnostics2Object, IPmECUDiagnostics2TexttableRestrictions
    {
        #region fields

        /// <summary>
        /// The STA invoker.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// The list of allowed values.
        /// </summary>
        private readonly List<string> allowedValues;

        #endregion

        /// <summary>
        /// Creates a new instance of <see cref="PmECUDiagnostics2TexttableRestrictions"/>.
        /// </summary>
        public PmECUDiagnostics2TexttableRestrictions()
        {
            allowedValues = new List<string>();
        }

        #region method implementations

        /// <summary>
        /// Number of items in the collection.
        /// </summary>
        int IPmECUDiagnostics2TexttableRestrictions.Count
        {
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<int> callWrapper = () => ((IPmECUDiagnostics2TexttableRestrictions)this).Count;
                    return m_STAInvoker.Call(callWrapper);
                }
                else
                {
                    using (AutomationFlag autFlag = new AutomationFlag(true))
                    {
                        return Count;
                    }
                }
            }
        }

        /// <summary>
        /// Checks for an item in the collection.
        /// </summary>
        /// <returns>True if present, otherwise false.</returns>
        bool IPmECUDiagnostics2TexttableRestrictions.Contains(string Item)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool, string> callWrapper = text => ((IPmECUDiagnostics2TexttableRestrictions)this).Contains(text);
                return m_STAInvoker.Call(callWrapper, Item);
            }
            else
            {
                using (AutomationFlag autFlag = new AutomationFlag(true))
                {
                    return Contains(Item);
                }
            }
        }

        /// <summary>
        /// Returns an enumerator for iterating the collection.
        /// </summary>
        System.Collections.IEnumerator IPmECUDiagnostics2TexttableRestrictions.GetEnumerator()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<System.Collections.IEnumerator> callWrapper = () => ((IPmECUDiagnostics2TexttableRestrictions)this).GetEnumerator();
                return m_STAInvoker.Call(callWrapper);
            }
            else
            {
                using (AutomationFlag autFlag = new AutomationFlag(true))
                {
                    return GetEnumerator();
                }
            }
        }

        /// <summary>
        /// Returns the item of the collection specified by index (Default Item).
        /// </summary>
        /// <param name="Item">Index of the item.</param>
        /// <returns>The value the item refers to.</returns>
        string IPmECUDiagnostics2TexttableRestrictions.Item(object Item)
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<string, object> callWrapper = key => ((IPmECUDiagnostics2TexttableRestrictions)this).Item(key);
                return m_STAInvoker.Call(callWrapper, Item);
            }
            else
            {
                using (AutomationFlag autFlag = new AutomationFlag(true))
                {
                    return this.Item(Item);
                }
            }
        }

        #endregion Automation—specific method implementations

        /// <summary>
        /// Gets the number of items in the collection.
        /// </summary>
        public int Count
        {
            get
            {
                IsValid();
                using (new DiagDeviceExtensionInnerCall())
                {
                    return allowedValues.Count;
                }
            }
        }

        /// <summary>
        /// Adds a list of available allowed values for a dynamic argument.
        /// </summary>
        /// <param name="texts">The available texts.</param>
        public void AddItems(string[] texts)
        {
            // Unlike the reading members, this does not call IsValid.
            foreach (string text in texts)
            {
                allowedValues.Add(text);
            }
            // Sorting after each batch makes Item indexes and the enumeration follow sorted order
            // under the default string comparison, not the order of adding. Duplicates are kept.
            allowedValues.Sort();
        }

        /// <summary>
        /// Returns whether the given item occurs in the collection.
        /// </summary>
        /// <param name="item">The item to search for.</param>
        /// <returns>True if the string exists.</returns>
        public bool Contains(string item)
        {
            IsValid();
            foreach (string allowedValue in allowedValues)
            {
                // Exact, case-sensitive match; a null item gives false.
                if (allowedValue.Equals(item))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets an enumerator to iterate this object.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            IsValid();
            // The wrapper runs over the live list, so adding items while a caller enumerates makes
            // the next step throw InvalidOperationException.
            return new GenericEnumeratorWrapper(allowedValues.GetEnumerator());
        }

        /// <summary>
        /// Gets the value of a specific item either by index or name. Returns the item that is existent.
        /// </summary>
        /// <param name="item">The index or name of the item.</param>
        /// <returns>The name of the searched item.</returns>
        public string Item(object item)
        {
            IsValid();
            if (item is string)
            {
                foreach (string value in allowedValues)
                {
                    if (value.Equals(item.ToString()))
                    {
                        return value;
                    }
                }
            }
            else
            {
                try
                {
                    // Convert.ChangeType rounds non-integral numbers, so 1.6 becomes index 2. A
                    // string such as "2" never reaches this branch, because strings are looked up
                    // by name.
                    int index = (int)Convert.ChangeType(item, typeof(int));

                    // An index outside 0 to Count-1 makes the list throw
                    // ArgumentOutOfRangeException itself, the same type as the fallback below.
                    return allowedValues[index];
                }
                catch (InvalidCastException)
                {
                }
            }
            // Reached for an unknown name, or for a value that cannot be cast to int, including
            // null.
            throw new ArgumentOutOfRangeException();
        }
    }
}
