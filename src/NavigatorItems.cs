/*
 * Finds navigator items by filling in a blank query item and asking a parent item for its matching
 * children. A database lookup first finds the named device under the active project's active
 * experiment, then searches that device's children for the database name. Each step requires
 * exactly one match.
 */
using torneTec.ProjectExperimentInternalLib5;
using System;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    internal class NavigatorItems
    {
        private readonly IDSProjectManager projectManager;

        public NavigatorItems(IDSProjectManager projectManager)
        {
            this.projectManager = projectManager;
        }

        public IDSNavigatorItem7 GetDatabaseItem(string deviceName, string databaseName)
        {
            IDSNavigatorItem7 deviceItem = this.GetDeviceItem(deviceName);
            // The blank item from the project manager is a template, and GetItems matches children
            // against the type and name set on it.
            IDSNavigatorItem7 item = (IDSNavigatorItem7)this.projectManager.NewItem();
            item.Type = 3;
            item.Name = databaseName;
            torneTec.ProjectExperimentInternalLib5.NavigatorItems items = deviceItem.GetItems((IDSNavigatorItem)item, 5, 0);
            // Zero matches and several matches both throw, so callers never get a missing or
            // ambiguous item.
            if (items.Count != 1)
            {
                throw new InvalidOperationException();
            }

            // The as cast returns null if the single match is not an IDSNavigatorItem7.
            return (items.Item(0) as IDSNavigatorItem7);
        }

        private IDSNavigatorItem7 GetDeviceItem(string deviceName)
        {
            IDSNavigatorItem7 experimentNavigatorItem = (this.projectManager.GetActiveProject() as IDSProject5).GetActiveExperiment() as IDSNavigatorItem7;
            IDSNavigatorItem7 item = (IDSNavigatorItem7)this.projectManager.NewItem();
            item.Type = 6;
            item.Name = deviceName;
            item.LinkedItem = null;
            torneTec.ProjectExperimentInternalLib5.NavigatorItems items = experimentNavigatorItem.GetItems((IDSNavigatorItem)item, 517, 0);
            if (items.Count != 1)
            {
                throw new InvalidOperationException();
            }

            return (items.Item(0) as IDSNavigatorItem7);
        }
    }
}
