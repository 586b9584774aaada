/*
 * Keeps an in-memory snapshot of a set of active logical links so their settings can be put back
 * later: per-link comparam values and their handling mode, the three global connection check
 * flags, and per-link connection check data. Backup must run before Restore, and Restore only
 * reads the stored snapshot, so it can be repeated against the same data. Both public methods walk
 * the same three steps in the same order. Per-link entries are matched by ShortName, so links are
 * paired by name rather than by position in the collection.
 */
namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.ProtocolParametersPage
{
    using System.Collections.Generic;

    using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;

    /// <summary>
    /// Help class to save a backup of logical link settings.
    /// </summary>
    public class BackupHelper
    {
        /// <summary>
        /// Cloned comparams per logical link ShortName, keyed inside by each comparam's
        /// ShortNamePath; a link gets an inner dictionary only when it has at least one comparam.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, IComparam>> comparamBackups;

        /// <summary>
        /// Connection check data per logical link ShortName, as returned by GetConnectionCheckData
        /// at backup time.
        /// </summary>
        private readonly Dictionary<string, IConnectionCheckData> connectionCheckSettingsBackups;

        /// <summary>
        /// ComparamsHandling value per logical link ShortName; Restore uses the presence of an
        /// entry here to decide whether a link's comparams are restored at all.
        /// </summary>
        private readonly Dictionary<string, ProtocolParameterSetHandling> useConfiguredComparmValues;

        /// <summary>
        /// These global flags default to false, so a Restore with no prior Backup switches all
        /// three global checks off.
        /// </summary>
        private bool exectueCyclicConnectionStateCheckGlobal;

        private bool executeStartCommGlobal;

        private bool executeTesterPresentGlobal;

        /// <summary>
        /// Initializes a new instance of the <see cref="BackupHelper"/> class.
        /// </summary>
        public BackupHelper()
        {
            this.connectionCheckSettingsBackups = new Dictionary<string, IConnectionCheckData>();
            this.comparamBackups = new Dictionary<string, Dictionary<string, IComparam>>();
            this.useConfiguredComparmValues = new Dictionary<string, ProtocolParameterSetHandling>();
        }

        /// <summary>
        /// Creates the backup of certain settings.
        /// </summary>
        /// <param name="logicalLinks">The logical links.</param>
        public void Backup(PmECUDiagnostics2ActiveLogicalLinks logicalLinks)
        {
            this.BackupComparamSettings(logicalLinks);

            this.BackupGlobalConnectionCheckSettings(logicalLinks.ConnectionCheckSettings);

            this.BackupConnectionCheckLogicalLinks(logicalLinks);
        }

        /// <summary>
        /// Restore the specified logical links.
        /// </summary>
        /// <param name="logicalLinks">The logical links.</param>
        public void Restore(PmECUDiagnostics2ActiveLogicalLinks logicalLinks)
        {
            this.RestoreComparamSettings(logicalLinks);

            this.RestoreGlobalConnectionCheckSettings(logicalLinks.ConnectionCheckSettings);

            this.RestoreConnectionCheckLogicalLinks(logicalLinks);
        }

        /// <summary>
        /// Backups the comparam settings.
        /// </summary>
        /// <param name="logicalLinks">The logical links.</param>
        private void BackupComparamSettings(PmECUDiagnostics2ActiveLogicalLinks logicalLinks)
        {
            // Clearing first means a link that has gone since the previous Backup keeps no stale
            // comparam values.
            this.comparamBackups.Clear();

            foreach (PmECUDiagnostics2ActiveLogicalLink logicalLink in logicalLinks)
            {
                string logicalLinkShortName = logicalLink.ShortName;
                IComparamsConfiguration comparamsConfiguration = logicalLink.ComparamsConfiguration;

                if (logicalLink.ComparamsConfiguration != null)
                {
                    // Recorded even when Comparams is empty, so Restore still resets the handling
                    // mode for such a link.
                    this.useConfiguredComparmValues[logicalLinkShortName] = comparamsConfiguration.ComparamsHandling;

                    foreach (IComparam comparam in comparamsConfiguration.Comparams)
                    {
                        // The clone, not the live comparam, is stored, and Restore later copies
                        // from it through UpdateValues.
                        IComparam clonedComparam = comparam.Clone();

                        if (!this.comparamBackups.ContainsKey(logicalLinkShortName))
                        {
                            // The inner dictionary is created on the link's first comparam and
                            // sized to the comparam count.
                            this.comparamBackups[logicalLinkShortName] = new Dictionary<string, IComparam>(comparamsConfiguration.Comparams.Count);
                        }

                        // Dictionary.Add throws ArgumentException if two comparams of one link
                        // share a ShortNamePath.
                        this.comparamBackups[logicalLinkShortName].Add(comparam.ShortNamePath, clonedComparam);
                    }
                }
            }
        }

        /// <summary>
        /// Backups the connection check logical links.
        /// </summary>
        /// <param name="logicalLinks">The logical links.</param>
        private void BackupConnectionCheckLogicalLinks(PmECUDiagnostics2ActiveLogicalLinks logicalLinks)
        {
            // Clearing first means only links present in this Backup will be restored later.
            this.connectionCheckSettingsBackups.Clear();

            foreach (PmECUDiagnostics2ActiveLogicalLink logicalLink in logicalLinks)
            {
                // Every link in the collection gets an entry, overwriting any earlier one with the
                // same ShortName.
                IConnectionCheckData data = logicalLink.ConnectionCheckSettingsInternal.GetConnectionCheckData();

                this.connectionCheckSettingsBackups[logicalLink.ShortName] = data;
            }
        }

        /// <summary>
        /// Backups the global connection check settings.
        /// </summary>
        /// <param name="settings">The settings.</param>
        private void BackupGlobalConnectionCheckSettings(PmECUDiagnostics2GlobalConnectionCheckSettings settings)
        {
            this.exectueCyclicConnectionStateCheckGlobal = settings.CyclicConnectionStateCheckEnabled;

            this.executeStartCommGlobal = settings.ExecuteStartCommEnabled;

            this.executeTesterPresentGlobal = settings.ExecuteTesterPresentEnabled;
        }

        /// <summary>
        /// Restores the settings of comparams.
        /// </summary>
        /// <param name="logicalLinks">The logical links.</param>
        private void RestoreComparamSettings(PmECUDiagnostics2ActiveLogicalLinks logicalLinks)
        {
            foreach (PmECUDiagnostics2ActiveLogicalLink logicalLink in logicalLinks)
            {
                string logicalLinkShortName = logicalLink.ShortName;

                IComparamsConfiguration comparamsConfiguration = logicalLink.ComparamsConfiguration;

                // Links without a configuration, or without a recorded handling value (for example
                // ones added after Backup), are skipped entirely.
                if (comparamsConfiguration != null && this.useConfiguredComparmValues.ContainsKey(logicalLinkShortName))
                {
                    comparamsConfiguration.ComparamsHandling = this.useConfiguredComparmValues[logicalLinkShortName];

                    foreach (IComparam comparam in comparamsConfiguration.Comparams)
                    {
                        // A comparam that did not exist at backup time has no stored clone and
                        // keeps its current values. Example: backup held A and B, the live link
                        // now has A, B and C: A and B are updated from their clones, C is left as
                        // is.
                        if (this.comparamBackups.ContainsKey(logicalLinkShortName) && this.comparamBackups[logicalLinkShortName].ContainsKey(comparam.ShortNamePath))
                        {
                            comparam.UpdateValues(this.comparamBackups[logicalLinkShortName][comparam.ShortNamePath]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Restores the connection check logical links.
        /// </summary>
        /// <param name="logicalLinks">The logical links.</param>
        private void RestoreConnectionCheckLogicalLinks(PmECUDiagnostics2ActiveLogicalLinks logicalLinks)
        {
            foreach (PmECUDiagnostics2ActiveLogicalLink logicalLink in logicalLinks)
            {
                // Only links seen during Backup are restored; others keep their current connection
                // check settings.
                if (this.connectionCheckSettingsBackups.ContainsKey(logicalLink.ShortName))
                {
                    IConnectionCheckData dataToRestore = this.connectionCheckSettingsBackups[logicalLink.ShortName];

                    logicalLink.ConnectionCheckSettingsInternal.SetValuesFromData(dataToRestore);
                }
            }
        }

        /// <summary>
        /// Restores the global connection check settings.
        /// </summary>
        /// <param name="settings">The settings.</param>
        private void RestoreGlobalConnectionCheckSettings(PmECUDiagnostics2GlobalConnectionCheckSettings settings)
        {
            // Writes the three flags captured by BackupGlobalConnectionCheckSettings back onto the
            // settings object passed in.
            settings.CyclicConnectionStateCheckEnabled = this.exectueCyclicConnectionStateCheckGlobal;

            settings.ExecuteStartCommEnabled = this.executeStartCommGlobal;

            settings.ExecuteTesterPresentEnabled = this.executeTesterPresentGlobal;
        }
    }
}
