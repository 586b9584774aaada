/*
 * Presents a fixed list of ODX templates to COM clients as a collection that can be indexed,
 * searched and enumerated. The constructor wraps each OdxTemplate in a
 * PmECUDiagnostics2DatabaseTemplate tied to the same database, so all items share one selection
 * state. Item looks up a template by exact name or by zero-based position. Contains accepts a
 * template wrapper, a selected-template object, or any other value compared by name without regard
 * to case. Changing Valid invalidates every wrapped template, and the explicit interface members
 * either route through m_STAInvoker or run the public members under AutomationFlag(true).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using torneTec.Common.Automation;
using torneTec.Common.ECUDiagnostics.Base.OdxTemplates;
using torneTec.Common.Types.Automation;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.AbstractBaseClasses;
using torneTec.PlatformObjects.ECUDiagnostics2.ObjectAccess;

namespace torneTec.PlatformObjects.ECUDiagnostics2;

[ComVisible(true)]
[Guid("8DEB425A-E2FD-484A-8C00-EB67D37C9C49")]
[ClassInterface(ClassInterfaceType.None)]
[TypeConverter(typeof(ExpandableObjectConverter))]
[ComDefaultInterface(typeof(IPmECUDiagnostics2DatabaseTemplates))]
public class PmECUDiagnostics2DatabaseTemplates : AECUDiagnostics2Object, IPmECUDiagnostics2DatabaseTemplates
{
    #region Public

    /// <summary>
    /// <see cref="IPmECUDiagnostics2DatabaseTemplates.Item(Object)"/>
    /// </summary>
    public IPmECUDiagnostics2DatabaseTemplate Item(object index)
    {
        this.IsValid();
        IPmECUDiagnostics2DatabaseTemplate returnValue;
        using (new DiagDeviceExtensionInnerCall())
        {
            // String keys must match Name exactly, including case; the first template with that
            // name is returned, and no match throws ArgumentOutOfRangeException. Reading Name also
            // runs IsValid on each template visited.
            if (index is string)
            {
                foreach (PmECUDiagnostics2DatabaseTemplate template in this.odxTemplates)
                {
                    if (template.Name == index.ToString())
                    {
                        return template;
                    }
                }

                throw new ArgumentOutOfRangeException(DiagDeviceExtension2Resources.EXCEPTION_THE_TEMPLATE_IS_NOT_PART_OF_THE_TEMPLATES_COLLECTION);
            }
            else
            {
                int odbIndex;
                try
                {
                    // Any other key goes through Convert.ChangeType, so a double 2.0 from a COM
                    // client becomes 2, and 2.5 rounds to 2 (round half to even). Only
                    // InvalidCastException, raised for example by null or by an object without a
                    // conversion, is turned into ArgumentOutOfRangeException; an
                    // OverflowException, as for 1e20, passes through.
                    odbIndex = (int)Convert.ChangeType(index, typeof(int));
                }
                catch (InvalidCastException)
                {
                    throw new ArgumentOutOfRangeException(DiagDeviceExtension2Resources.EXCEPTION_ITEM_METHOD_ARGUMENT);
                }

                // Positions are zero-based and follow constructor order; an index outside
                // 0..Count-1 makes the list indexer throw ArgumentOutOfRangeException.
                returnValue = (PmECUDiagnostics2DatabaseTemplate)this.odxTemplates[odbIndex];
            }
        }
        return returnValue;
    }

    /// <summary>
    /// <see cref="IPmECUDiagnostics2DatabaseTemplates.Contains(Object)"/>
    /// </summary>
    public bool Contains(object item)
    {
        this.IsValid();
        using (new DiagDeviceExtensionInnerCall())
        {
            switch (item)
            {
                // A template wrapper counts only while it is still valid and the list holds it
                // according to its Equals.
                case PmECUDiagnostics2DatabaseTemplate odxTemplateObject:
                    if ((odxTemplateObject.Valid) && (this.odxTemplates.Contains(odxTemplateObject)))
                    {
                        return true;
                    }

                    return false;
                case PmECUDiagnostics2SelectedDatabaseTemplate odxTemplateObject:
                    // A selected-template object matches on name plus kind: the template's
                    // IsCustom must equal whether the object's Type is the custom type. This keeps
                    // a built-in and a custom template with the same name apart.
                    if (odxTemplateObject.Valid)
                    {
                        return this.odxTemplates.Any(pmECUDiagnostics2DatabaseTemplate => pmECUDiagnostics2DatabaseTemplate.Name == odxTemplateObject.Name && pmECUDiagnostics2DatabaseTemplate.OdxTemplateInternal.IsCustom == (odxTemplateObject.Type == ECUDiagnosticsDatabaseTemplateTypes.ECUDiagnosticsDatabaseTemplateTypesCustom));
                    }

                    return false;

                default:
                    // Anything else is compared through ToString against each name, with both
                    // sides lowered using invariant culture, so "abc" matches "ABC". Item, by
                    // contrast, requires the case to match.
                    string searchString = item.ToString().ToLowerInvariant();
                    return this.odxTemplates.Any(pmECUDiagnostics2ODXTemplate => pmECUDiagnostics2ODXTemplate.Name.ToLowerInvariant() == searchString);
            }
        }
    }

    /// <summary>
    /// <see cref="IPmECUDiagnostics2DatabaseTemplates.Count"/>
    /// </summary>
    public int Count
    {
        get
        {
            // Unlike the other members, Count neither calls IsValid nor opens an inner-call scope.
            return this.odxTemplates.Count;
        }
    }

    /// <summary>
    /// <see cref="IPmECUDiagnostics2DatabaseTemplates.GetEnumerator"/>
    /// </summary>
    public IEnumerator GetEnumerator()
    {
        this.IsValid();
        using (new DiagDeviceExtensionInnerCall())
        {
            // Only the creation of the enumerator happens inside the scope; iterating over it
            // happens after the scope has been disposed.
            return new GenericEnumeratorWrapper(this.odxTemplates.GetEnumerator());
        }
    }

    /// <summary>
    /// <see cref="AECUDiagnostics2Object.Valid"/>
    /// </summary>
    [Browsable(false)]
    public new bool Valid
    {
        get
        {
            return base.Valid;
        }
        set
        {
            // Setting the current value again does nothing. Any change, whether to true or to
            // false, sets every wrapped template to not valid.
            if (value != base.Valid)
            {
                base.Valid = value;
                foreach (PmECUDiagnostics2DatabaseTemplate odxTemplate in this.odxTemplates)
                {
                    odxTemplate.Valid = false;
                }
            }
        }
    }

    #endregion

    #region Private

    /// <summary>
    /// Built once in the constructor and never replaced; its order defines the integer indexes.
    /// </summary>
    private readonly List<PmECUDiagnostics2DatabaseTemplate> odxTemplates;

    private readonly STAInvoker m_STAInvoker = new STAInvoker();

    /// <summary>
    /// Ctor.
    /// </summary>
    public PmECUDiagnostics2DatabaseTemplates(List<OdxTemplate> odxTemplates, PmECUDiagnostics2DatabaseBase database)
    {
        // Every item receives the same database, so selecting one template changes IsSelected for
        // all of them. An empty input gives a collection whose Count is 0, and any integer index
        // then throws.
        this.odxTemplates = odxTemplates.Select(template => new PmECUDiagnostics2DatabaseTemplate(template, database)).ToList();
    }

    #region Interface

    /// <summary>
    /// Routed as in the template class: when InvokeRequired is true the call goes to
    /// m_STAInvoker.Call; otherwise the public member runs under AutomationFlag(true).
    /// </summary>
    int IPmECUDiagnostics2DatabaseTemplates.Count
    {
        get
        {
            if (this.m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<int> method = (() => ((IPmECUDiagnostics2DatabaseTemplates)this).Count);
                return this.m_STAInvoker.Call(method);
            }

            using (new AutomationFlag(true))
            {
                return this.Count;
            }
        }
    }
    
    bool IPmECUDiagnostics2DatabaseTemplates.Contains(object Obj)
    {
        if (this.m_STAInvoker.InvokeRequired)
        {
            // The argument is passed to Call as a separate parameter matching the
            // two-type-argument wrapper, rather than being captured in the delegate.
            STAInvoker.STACallWrapper<bool, object> method = (object arg1) => ((IPmECUDiagnostics2DatabaseTemplates)this).Contains(arg1);
            return this.m_STAInvoker.Call(method, Obj);
        }

        using (new AutomationFlag(true))
        {
            return this.Contains(Obj);
        }
    }
    
    IEnumerator IPmECUDiagnostics2DatabaseTemplates.GetEnumerator()
    {
        if (this.m_STAInvoker.InvokeRequired)
        {
            STAInvoker.STACallWrapper<IEnumerator> method = (() => ((IPmECUDiagnostics2DatabaseTemplates)this).GetEnumerator());
            return this.m_STAInvoker.Call(method);
        }

        using (new AutomationFlag(true))
        {
            return this.GetEnumerator();
        }
    }
    
    /// <summary>
    /// Same routing as Contains, with the index passed to Call alongside the delegate.
    /// </summary>
    IPmECUDiagnostics2DatabaseTemplate IPmECUDiagnostics2DatabaseTemplates.Item(object Index)
    {
        if (this.m_STAInvoker.InvokeRequired)
        {
            STAInvoker.STACallWrapper<IPmECUDiagnostics2DatabaseTemplate, object> method = (object arg1) => ((IPmECUDiagnostics2DatabaseTemplates)this).Item(arg1);
            return this.m_STAInvoker.Call(method, Index);
        }

        using (new AutomationFlag(true))
        {
            return this.Item(Index);
        }
    }
    #endregion

    #endregion
}
