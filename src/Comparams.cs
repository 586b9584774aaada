/*
 * Keeps the communication parameters of one logical link, keyed by their path, and rebuilds them
 * each time OnParamtersUpdated is called. The request and default parameters are fetched through
 * the supplied delegates on every access, so each update sees their current state. Existing
 * entries are updated in place so holders of individual parameter objects keep them; new paths are
 * added, and paths that disappeared or occur more than once are dropped. A separate list of unique
 * paths gives the order for integer indexing and enumeration, and after each update the set is
 * checked against the parameters the protocol supports.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using torneTec.Common.ECUDiagnostics.Base.ComParams;
using torneTec.Common.Types.Automation;
using torneTec.MessageHandlerWrapper.Interfaces;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;
using torneTec.PlatformObjects.ECUDiagnostics2.Messages;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    public class Comparams : IComparams
    {
        /// <summary>
        /// Unique paths from the latest update. Duplicated paths are left out, so this list and the
        /// dictionary hold the same keys once an update completes.
        /// </summary>
        private readonly List<string> comparamShortNames;
        /// <summary>
        /// Keyed by request parameter path, not by short name.
        /// </summary>
        private readonly Dictionary<string, IComparam> comparams;
        private readonly Func<PmECUDiagnostics2RequestParameters> getDefaultRequestParametersFunction;
        private readonly Func<PmECUDiagnostics2RequestParameters> getRequestParametersFunc;
        private readonly IMessageHandlerWrapper messageHandlerWrapper;
        private readonly PmECUDiagnostics2ProtocolParameterSet protocolParameterSet;
        private readonly Action resetToDefaultAction;

        public Comparams(
            Func<PmECUDiagnostics2RequestParameters> getRequestParametersFunc,
            Func<PmECUDiagnostics2RequestParameters> getDefaultRequestParametersFunc,
            Action resetToDefaultAction,
            IMessageHandlerWrapper messageHandlerWrapper,
            PmECUDiagnostics2ProtocolParameterSet protocolParameterSet)
        {
            this.messageHandlerWrapper = messageHandlerWrapper;
            this.getRequestParametersFunc = getRequestParametersFunc;
            this.getDefaultRequestParametersFunction = getDefaultRequestParametersFunc;
            this.comparams = new Dictionary<string, IComparam>();
            this.comparamShortNames = new List<string>();
            this.resetToDefaultAction = resetToDefaultAction;
            this.protocolParameterSet = protocolParameterSet;
        }

        public int Count
        {
            get
            {
                return this.comparams.Count;
            }
        }

        private PmECUDiagnostics2RequestParameters DefaultRequestParameters
        {
            get
            {
                return this.getDefaultRequestParametersFunction.Invoke();
            }
        }

        private PmECUDiagnostics2RequestParameters RequestParameters
        {
            get
            {
                return this.getRequestParametersFunc.Invoke();
            }
        }

        public event ComparamsChanged ComparamsChangedEvent;

        public bool Contains(string comparamName)
        {
            return this.comparams.ContainsKey(comparamName);
        }

        /// <summary>
        /// Copies the entries into a new list first, so later changes to the collection do not
        /// affect an enumeration already in progress.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            var allComparams = new List<IComparam>(this.comparamShortNames.Count);
            foreach (var comparamName in this.comparamShortNames)
            {
                allComparams.Add(this.comparams[comparamName]);
            }

            return new GenericEnumeratorWrapper(allComparams.GetEnumerator());
        }

        public IComparam Item(object index)
        {
            // A string index is matched against short name or path, unlike Contains, which tests
            // only the path key; no match throws ArgumentOutOfRangeException.
            if (index is string)
            {
                var str = index.ToString();
                IComparam firstComParam = FirstComParamOrDefault(str);
                if (firstComParam == null)
                {
                    throw new ArgumentOutOfRangeException();
                }

                return firstComParam;
            }

            if (index is int)
            {
                // An integer index goes through the unique-path list, so an index outside it
                // throws from the list.
                return this.comparams[this.comparamShortNames[(int)index]];
            }

            // Any index type other than string or int is rejected.
            throw new ArgumentException();
        }

        private IComparam FirstComParamOrDefault(string shortName)
        {
            // Linear scan that returns the first entry whose short name or path equals the text.
            // When several entries share a short name, which one wins depends on dictionary order.
            return this.comparams.Values.FirstOrDefault(value => value.ShortName == shortName || value.ShortNamePath == shortName);
        }

        public void OnParamtersUpdated()
        {
            var comparamsAdded = false;
            var notUniqueDetected = false;

            var allParamNames = new HashSet<string>();
            var foundDuplicates = new HashSet<string>();

            // Cleared first and refilled below, so the index order always reflects only the latest
            // parameter set.
            this.comparamShortNames.Clear();
            PmECUDiagnostics2RequestParameters requestParameters = this.RequestParameters;
            var defaultRequestParameters = this.DefaultRequestParameters;

            if (requestParameters != null)
            {
                foreach (PmECUDiagnostics2RequestParameter param in requestParameters)
                {
                    var comparamShortNamePath = param.Path;

                    // HashSet.Add returns false for a path already seen, which marks the path as
                    // duplicated.
                    var paramUnique = allParamNames.Add(comparamShortNamePath);

                    notUniqueDetected = notUniqueDetected || paramUnique == false;

                    // The default comes from the default parameter set when that set holds the
                    // same path; otherwise the parameter's own DefaultValue is used.
                    var defaultValue = defaultRequestParameters != null && defaultRequestParameters.Contains(comparamShortNamePath)
                        ? defaultRequestParameters.Item(comparamShortNamePath).Value
                        : param.DefaultValue; // fallback if provided ODX value has a problem

                    var comparam = Comparam.CreateInstance(param, defaultValue);
                    // An existing path keeps its object and only takes the new values, so event
                    // subscribers on that object stay attached.
                    if (!this.comparams.ContainsKey(comparamShortNamePath))
                    {
                        this.comparams[comparamShortNamePath] = comparam;
                        comparamsAdded = true;
                    }
                    else
                    {
                        this.comparams[comparamShortNamePath].UpdateValues(comparam);
                    }

                    if (paramUnique == false)
                    {
                        foundDuplicates.Add(comparamShortNamePath);
                    }
                }
            }

            // Example: paths A, B, A give the set {A, B} and duplicates {A}, which leaves {B}.
            // Only B is then indexable, A is removed from the dictionary below, and the exception
            // at the end reports A.
            allParamNames.ExceptWith(foundDuplicates);
            // The list takes the HashSet's enumeration order, not the order of the request
            // parameters.
            this.comparamShortNames.AddRange(allParamNames);

            // remove old comparams, if necessary
            if (this.comparams.Keys.Count != allParamNames.Count)
            {
                // Since every surviving path is a dictionary key, the size difference is exactly
                // the number of stale keys, and the scan stops once that many have been found.
                // Keys are collected first and removed afterwards because a Dictionary cannot be
                // changed while its keys are enumerated.
                var removeKeysCount = this.comparams.Keys.Count - allParamNames.Count;
                var removeKeys = new List<string>(removeKeysCount);
                foreach (var key in this.comparams.Keys)
                {
                    if (!allParamNames.Contains(key))
                    {
                        removeKeys.Add(key);
                        if (removeKeys.Count == removeKeysCount)
                        {
                            break;
                        }
                    }
                }

                for (var foundIndex = 0; foundIndex < removeKeys.Count; foundIndex++)
                {
                    this.comparams.Remove(removeKeys[foundIndex]);
                }
            }

            // Raised only when at least one new path was added; removals or value updates alone do
            // not raise it.
            if (comparamsAdded && this.ComparamsChangedEvent != null)
            {
                this.ComparamsChangedEvent.Invoke();
            }

            // Runs after the update and removal, so it checks the final set.
            this.CheckPlausibleComparamSpec();

            // Thrown last, after the collection and event are already updated, so callers that
            // catch it still see the collection without the duplicated paths.
            if (notUniqueDetected)
            {
                var strings = new string[foundDuplicates.Count];
                foundDuplicates.CopyTo(strings);
                throw new ComparamsNotUniqueException(strings);
            }
        }

        public void ResetToDefault()
        {
            this.resetToDefaultAction();
        }

        private void CheckPlausibleComparamSpec()
        {
            var foundIsoComparam = false;
            foreach (var checkedComparamName in this.comparams.Keys)
            {
                // Each key is tested against the protocol and physical connection of this link's
                // logical link; the flag is set by any supported path, and the loop does not stop
                // early.
                if (SupportedComParams.GetInstance(this.messageHandlerWrapper, new DiagnosticRuntimePath()).IsComParamSupported(checkedComparamName, new ProtocolIdentifier(this.protocolParameterSet.LogicalLink.Protocol, this.protocolParameterSet.LogicalLink.PhysicalConnection)))
                {
                    foundIsoComparam = true;
                }
            }

            // An empty collection never warns; a non-empty one warns when none of its paths are
            // supported.
            if (!foundIsoComparam && this.comparams.Count > 0)
            {
                this.messageHandlerWrapper.LogMessage(new IDS_WARNING_NO_ISO_COMPARAMS());
            }
        }
    }
}
