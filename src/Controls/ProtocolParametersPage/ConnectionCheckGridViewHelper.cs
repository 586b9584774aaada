/*
 * Builds and drives a two-column tree grid for editing connection check settings: a global section
 * bound to one global settings object, then one section per active logical link bound to that
 * link's connection check settings. Each editable value cell carries in its Tag an Action<object>
 * that writes a new cell value into the settings and then updates the read-only state, markers and
 * values of the cells that depend on it. Each description cell's Tag holds a help text instead.
 * Global handlers reach per-link cells through four lists that are filled while the link sections
 * are built, so InitConnectionCheckTree builds the global section, then the link sections, and
 * only then replays the global handlers once to set the starting state. Each link also gets a
 * reset button whose handler restores defaults and re-runs every cell's handler with the restored
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using torneTec.Common.MessageHandler;
using torneTec.Common.Types.DataGridTreeView;
using torneTec.ExceptionLogger;
using torneTec.MessageHandlerWrapper.Interfaces;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.Helpers;
using torneTec.PlatformObjects.ECUDiagnostics2.Messages;
using ImageGraphics = torneTec.PlatformObjects.ECUDiagnostics2.DiagDeviceExtension2Resources;
namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.ProtocolParametersPage
{
    using Common = torneTec.Common;

    /// <summary>
    /// Row numbers are tracked by hand: each node added to the tree is expected to become the next
    /// grid row, so each builder takes the last used row, returns the last row it filled, and
    /// addresses value and description cells by that number. Within this class the Tag handlers are
    /// called with the cell's current value, except the reset button's handler, which acts only
    /// when called with null.
    /// </summary>
    public class ConnectionCheckGridViewHelper
    {
        /// <summary>
        /// Column 0 holds the setting's name and, in its Tag, its help text; column 1 holds the
        /// value cell whose Tag is the change handler.
        /// </summary>
        private const int DescriptionColumnIndex = 0;
        /// <summary>
        /// Fixed rows of the global section in build order: row 0 is the global category, 1 the
        /// global connection check category, 2 and 3 its start comm and GlobalTpRow checkboxes, 4
        /// the cyclic check and 5 the start unplugged option, which exists only when
        /// StartUnpluggedEnabled() is true.
        /// </summary>
        private const int GlobalConnectionCheckRow = 1;
        private const int GlobalCyclicRow = 4;
        private const int GlobalStartCommRow = 2;
        private const int GlobalStartUnpluggedRow = 5;
        private const int GlobalTpRow = 3;
        private const int ValueColumnIndex = 1;
        private readonly DataGridTreeView connectionCheckTreeView;
        /// <summary>
        /// Per-link cyclic check cells paired with their link's settings; the global cyclic handler
        /// walks this list to lock, mark and refill them.
        /// </summary>
        private readonly List<Tuple<IConnectionCheckSettings, DataGridViewCell>> cyclicConnectionCheckDependentCells;
        private readonly PmECUDiagnostics2GlobalConnectionCheckSettings globalConnectionCheckSettings;

        private readonly IEnumerable<PmECUDiagnostics2ActiveLogicalLink>
            logicalLinksList;

        private readonly IMessageHandlerWrapper messageHandlerWrapper;
        /// <summary>
        /// Per-link execute start comm cells with their settings; read by the global start comm and
        /// global tester present handlers, and searched by link when a link's tester present flag
        /// changes.
        /// </summary>
        private readonly List<Tuple<IConnectionCheckSettings, DataGridViewCell>> startCommCellsList;
        /// <summary>
        /// Per-link start unplugged cells, filled only when start unplugged is enabled for logical
        /// links; read by the global cyclic and global start unplugged handlers.
        /// </summary>
        private readonly List<Tuple<IConnectionCheckSettings, DataGridViewCell>> startUnpluggedDependentCells;
        /// <summary>
        /// Per-link execute tester present cells with their settings; the global tester present
        /// handler locks and refills them.
        /// </summary>
        private readonly List<Tuple<IConnectionCheckSettings, DataGridViewCell>> testerPresentDependentCells;
            
        /// <summary>
        /// Set while the global section is built and run by SetInitialState; it stays null until
        /// CreateGlobalSection has run.
        /// </summary>
        private Action createInitialState;

        public ConnectionCheckGridViewHelper(PmECUDiagnostics2GlobalConnectionCheckSettings settings,
            IEnumerable<PmECUDiagnostics2ActiveLogicalLink> logicalLinks,
            DataGridTreeView connectionCheckTreeView,
            IMessageHandlerWrapper messagesHandler)
        {
            globalConnectionCheckSettings = settings;
            logicalLinksList = logicalLinks;
            this.connectionCheckTreeView = connectionCheckTreeView;
            messageHandlerWrapper = messagesHandler;
            startCommCellsList = new List<Tuple<IConnectionCheckSettings, DataGridViewCell>>();
            testerPresentDependentCells = new List<Tuple<IConnectionCheckSettings, DataGridViewCell>>();
            cyclicConnectionCheckDependentCells = new List<Tuple<IConnectionCheckSettings, DataGridViewCell>>();
            startUnpluggedDependentCells = new List<Tuple<IConnectionCheckSettings, DataGridViewCell>>();
        }

        /// <summary>
        /// Rebuilds the tree from scratch. The order matters: CreateGlobalSection creates the
        /// global handlers, but the lists they iterate stay empty until CreateLogicalLinkSections
        /// has run, so SetInitialState, which replays those handlers, has to come last.
        /// </summary>
        public void InitConnectionCheckTree()
        {
            var nodes = this.connectionCheckTreeView.Nodes;
            nodes.Clear();

            // Holds the last global row used, 5 with the start unplugged row or 4 without, which
            // is the base for numbering the link rows.
            var latestEntry = CreateGlobalSection(nodes);
            CreateLogicalLinkSections(nodes, latestEntry);

            SetInitialState();
        }

        /// <summary>
        /// Builds the tail shared by all per-cell reset actions: once a reset action has put the
        /// stored value into the cell, this re-runs the cell's Tag handler with that value so that
        /// dependent markers, read-only flags and settings follow it, then repaints the row. A cell
        /// whose Tag is not an Action&lt;object&gt; is only repainted.
        /// </summary>
        private static Action CreateActionForCommonResetActions(DataGridViewCell cell)
        {
            return () =>
            {
                var action = cell.Tag as Action<object>;
                if (action != null)
                {
                    action(cell.Value);
                }

                cell.DataGridView.InvalidateRow(cell.RowIndex);
            };
        }

        /// <summary>
        /// Per-link cyclic check handler. It stores the new flag and, when start unplugged is
        /// active for links, locks or unlocks that link's start unplugged cell. Example: flag true
        /// with global start unplugged and global cyclic both on leaves the cell editable; flag
        /// false locks it and adds the cyclic-off information marker. The startUnpluggedEnabled
        /// argument is fixed when the handler is built, not read again on each call.
        /// </summary>
        private static Action<object> CreateActionForExecuteCyclicCheck(IConnectionCheckSettings connectionCheck, PmECUDiagnostics2GlobalConnectionCheckSettings diagnosticsSettings, DataGridViewDisableCheckboxCell logicalLinkStartUnpluggedCell, bool startUnpluggedEnabled)
        {
            return o =>
            {
                // The value has to be a bool; another type makes the cast throw
                // InvalidCastException.
                connectionCheck.ExecuteCyclicConnectionStateCheck =((bool) o);
                if (startUnpluggedEnabled && logicalLinkStartUnpluggedCell != null)
                {
                    if (connectionCheck.ExecuteCyclicConnectionStateCheck)
                    {
                        logicalLinkStartUnpluggedCell.ReadOnly = !diagnosticsSettings.StartUnpluggedEnabled ||
                                                                !diagnosticsSettings.CyclicConnectionStateCheckEnabled;
                        logicalLinkStartUnpluggedCell.RemoveInformation(
                            ImageGraphics.CONNECTION_CHECK_CONTROL_CYCLIC_OFF_WARNING_START_UNPLUGGED);
                    }
                    else
                    {
                        logicalLinkStartUnpluggedCell.ReadOnly = true;
                        logicalLinkStartUnpluggedCell.AddInformation(
                            ImageGraphics.CONNECTION_CHECK_CONTROL_CYCLIC_OFF_WARNING_START_UNPLUGGED);
                    }

                    logicalLinkStartUnpluggedCell.DataGridView.InvalidateRow(logicalLinkStartUnpluggedCell.RowIndex);
                }
            };
        }

        /// <summary>
        /// Handler for the global cyclic check checkbox. It works in three passes: the per-link
        /// start unplugged cells, then the global start unplugged cell, then the per-link cyclic
        /// cells. Switching it off locks all of them and adds the matching information markers.
        /// Switching it on unlocks them, subject to the other global flags, and restores each
        /// per-link cyclic cell's value from its settings.
        /// </summary>
        private static Action<object> CreateActionForGlobalCyclicConnectionCheck(PmECUDiagnostics2GlobalConnectionCheckSettings settings, List<Tuple<IConnectionCheckSettings, DataGridViewCell>> dependentCells, DataGridViewDisableCheckboxCell startUnpluggedCell, List<Tuple<IConnectionCheckSettings, DataGridViewCell>> startUnpluggedCells, bool startUnpluggedEnabled)
        {
            return o =>
            {
                settings.CyclicConnectionStateCheckEnabled = (bool) o;

                if (startUnpluggedEnabled)
                {
                    foreach (var startUnplugged in startUnpluggedCells)
                    {
                        var checkbox = startUnplugged.Item2 as DataGridViewDisableCheckboxCell;
                        if (checkbox != null)
                        {
                            // The marker is removed first and added back only while cyclic
                            // checking is off, so after each call it reflects the current global
                            // value.
                            checkbox.RemoveInformation(
                                ImageGraphics.CONNECTION_CHECK_CONTROL_GLOBAL_CYCLIC_OFF_WARNING_START_UNPLUGGED);

                            if (!settings.CyclicConnectionStateCheckEnabled)
                            {
                                checkbox.ReadOnly = true;
                                checkbox.AddInformation(
                                    ImageGraphics.CONNECTION_CHECK_CONTROL_GLOBAL_CYCLIC_OFF_WARNING_START_UNPLUGGED);
                            }
                            else
                            {
                                // With cyclic checking on, the link cell still stays locked while
                                // the global start unplugged option is off.
                                checkbox.ReadOnly = !settings.StartUnpluggedEnabled;
                            }
                        }

                        checkbox.DataGridView.InvalidateRow(checkbox.RowIndex);
                    }
                }

                if (startUnpluggedEnabled && startUnpluggedCell != null)
                {
                    // The global start unplugged cell is null when start unplugged is disabled,
                    // which the check above covers; here it is locked only by the cyclic option.
                    if (!settings.CyclicConnectionStateCheckEnabled)
                    {
                        startUnpluggedCell.ReadOnly = true;

                        startUnpluggedCell.AddInformation(ImageGraphics.CONNECTION_CHECK_CONTROL_CYCLIC_OFF_WARNING_START_UNPLUGGED);
                    }
                    else
                    {
                        startUnpluggedCell.ReadOnly = false;
                        startUnpluggedCell.RemoveInformation(ImageGraphics.CONNECTION_CHECK_CONTROL_CYCLIC_OFF_WARNING_START_UNPLUGGED);

                    }

                    startUnpluggedCell.DataGridView.InvalidateRow(startUnpluggedCell.RowIndex);
                }

                foreach (var keyValuePair in dependentCells)
                {
                    var cell = keyValuePair.Item2;

                    if (cell != null)
                    {
                        cell.ReadOnly = !settings.CyclicConnectionStateCheckEnabled;

                        var disableCell = cell as DataGridViewDisableCheckboxCell;
                        if (disableCell != null)
                        {
                            if (!settings.CyclicConnectionStateCheckEnabled)
                            {
                                disableCell.AddInformation(
                                    ImageGraphics.CONNECTION_CHECK_CONTROL_GLOBAL_OPTION_DISABLED);
                            }
                            else
                            {
                                disableCell.RemoveInformation(
                                    ImageGraphics.CONNECTION_CHECK_CONTROL_GLOBAL_OPTION_DISABLED);
                            }
                        }

                        // Runs the per-link cyclic handler with the stored per-link flag rather
                        // than the cell value, so the link's start unplugged cell is updated as if
                        // that flag had just been set; the stored flag is written back unchanged.
                        var localAction = disableCell.Tag as Action<object>;
                        if (localAction != null)
                        {
                            localAction(keyValuePair.Item1.ExecuteCyclicConnectionStateCheck);
                        }

                        // Switching the global option off only shows false; the per-link flag is
                        // kept and shown again when the option is switched back on.
                        if (!settings.CyclicConnectionStateCheckEnabled)
                        {
                            cell.Value = false;
                        }
                        else
                        {
                            cell.Value = keyValuePair.Item1.ExecuteCyclicConnectionStateCheck;
                        }

                        cell.DataGridView.InvalidateRow(cell.RowIndex);
                    }
                }
            };
        }

        /// <summary>
        /// Handler for the global start comm checkbox: stores the flag, then locks and blanks, or
        /// unlocks and refills, each per-link start comm cell, marking locked cells with the
        /// global-option-disabled information. The global warning is only managed when some link's
        /// StartComm has an operation, a flag computed once when the handler is built; in that case
        /// switching the option off puts a warning on the global cell.
        /// </summary>
        private static Action<object> CreateActionForGlobalStartcommBehavior(PmECUDiagnostics2GlobalConnectionCheckSettings settings, DataGridViewDisableCheckboxCell globalStartCommCell, List<Tuple<IConnectionCheckSettings, DataGridViewCell>> startCommCells, bool logicalLinkWithStartCommHasOperation)
        {
            return o =>
            {
                settings.ExecuteStartCommEnabled = (bool) o;

                foreach (var keyValuePair in startCommCells)
                {
                    var cell = keyValuePair.Item2;
                    cell.ReadOnly = !settings.ExecuteStartCommEnabled;
                    var disableCell = cell as DataGridViewDisableCheckboxCell;
                    if (disableCell != null)
                    {
                        if (!settings.ExecuteStartCommEnabled)
                        {
                            disableCell.AddInformation(
                                ImageGraphics.CONNECTION_CHECK_CONTROL_GLOBAL_OPTION_DISABLED);
                        }
                        else
                        {
                            disableCell.RemoveInformation(
                                ImageGraphics.CONNECTION_CHECK_CONTROL_GLOBAL_OPTION_DISABLED);
                        }
                    }

                    // The null-conditional call skips repainting for a cell that is not attached
                    // to a grid, while the value below is still set.
                    cell.DataGridView?.InvalidateRow(cell.RowIndex);
                    if (!settings.ExecuteStartCommEnabled)
                    {
                        // Only the shown value is cleared; the link's ExecuteStartcomm flag is
                        // kept and shown again when the option is switched back on.
                        cell.Value = false;
                    }
                    else
                    {
                        cell.Value = keyValuePair.Item1.ExecuteStartcomm;
                    }
                }

                if (logicalLinkWithStartCommHasOperation)
                {
                    if (!settings.ExecuteStartCommEnabled)
                    {
                        globalStartCommCell.AddWarning(ImageGraphics.CONNECTION_CHECK_CONTROL_HAS_OPERATION_GLOBAL_WARNING_TEXT);
                    }
                    else
                    {
                        globalStartCommCell.RemoveWarnings(ImageGraphics.CONNECTION_CHECK_CONTROL_HAS_OPERATION_GLOBAL_WARNING_TEXT);
                    }

                    globalStartCommCell.DataGridView.InvalidateRow(globalStartCommCell.RowIndex);
                }
            };
        }

        /// <summary>
        /// Handler for the global start unplugged checkbox: stores the flag and updates each
        /// per-link start unplugged cell. A cell becomes editable only when global start unplugged
        /// and global cyclic checking are both on and the cell carries no information marker at
        /// all, so a per-link cyclic-off marker keeps it locked too. Example: global on, cyclic on,
        /// link cyclic check off (one marker) gives ReadOnly = false || false || true = true.
        /// </summary>
        private static Action<object> CreateActionForGlobalStartUnplugged(PmECUDiagnostics2GlobalConnectionCheckSettings diagnosticsSettings, List<Tuple<IConnectionCheckSettings, DataGridViewCell>> dependentCells)
        {
            return o =>
            {
                diagnosticsSettings.StartUnpluggedEnabled = (bool) o;

                foreach (var keyValuePair in dependentCells)
                {
                    var cell = keyValuePair.Item2;
                    var checkboxCell = cell as DataGridViewDisableCheckboxCell;
                    if (checkboxCell != null)
                    {
                        if (!diagnosticsSettings.StartUnpluggedEnabled)
                        {
                            checkboxCell.AddInformation(
                                ImageGraphics.CONNECTION_CHECK_CONTROL_GLOBAL_OPTION_DISABLED);
                        }
                        else
                        {
                            checkboxCell.RemoveInformation(
                                ImageGraphics.CONNECTION_CHECK_CONTROL_GLOBAL_OPTION_DISABLED);
                        }

                        checkboxCell.ReadOnly = !diagnosticsSettings.StartUnpluggedEnabled ||
                                                !diagnosticsSettings.CyclicConnectionStateCheckEnabled ||
                                                 checkboxCell.NumberOfInformations > 0 ;
                    }

                    cell.DataGridView.InvalidateRow(cell.RowIndex);
                }
            };
        }

        /// <summary>
        /// Handler for the request PDU cell: parses the entered text into bytes and stores them. An
        /// ArgumentException from parsing is shown to the user as a value-cannot-be-set message;
        /// any other exception is logged under the declaring type's name and shown as a generic
        /// message. In each case the cell is then refilled from the stored RequestPDU, so rejected
        /// text is replaced by the previous bytes and accepted text appears in the formatter's
        /// form.
        /// </summary>
        private static Action<object> CreateActionForRequestPDU(IConnectionCheckSettings connectionCheck, DataGridTreeView connectionCheckTreeView, DataGridViewCell cell, IMessageHandlerWrapper messagesHandlerWrapper)
        {
            return o =>
            {
                try
                {
                    var array = DiagDeviceExtension2Constants.ConvertToByteField(o.ToString());
                    connectionCheck.RequestPDU = array;
                }
                catch (ArgumentException ex)
                {
                    // The parser's own message is passed on so the user sees why the text was
                    // refused; the stored bytes stay as they were.
                    var message = new IDS_COMPARAM_VALUE_CANNOT_BE_SET(ex.Message);
                    messagesHandlerWrapper.DisplayMessage(message);
                }

                catch (Exception ex)
                {
                    var typeName = MethodBase.GetCurrentMethod().DeclaringType?.Name;
                    var logger = UnexpectedExceptionLogFactory.CreateLogger(typeName);
                    logger.Error(ex);

                    var message2 = new IDS_EXCEPTION_IN_FUNCTION("Setting the value", ex.Message);
                    messagesHandlerWrapper.DisplayMessage(message2);
                }

                cell.Value = Common.ECUDiagnostics.Base.ValuesFormater.FormatBytefieldAsString(connectionCheck.RequestPDU);
                connectionCheckTreeView.InvalidateCell(cell);
            };
        }

        /// <summary>
        /// Handler for a link's reset button. It acts only when called with null; any other
        /// argument does nothing. It first restores the settings object to its defaults, then runs
        /// the link's reset actions in the order they were collected, each copying a restored value
        /// into its cell and re-running that cell's handler.
        /// </summary>
        private static Action<object> CreateActionForReset(IConnectionCheckSettings connectionCheck, List<System.Action> resetActions)
        {
            return o =>
            {
                if (o == null)
                {
                    connectionCheck.ResetToDefault();

                    foreach (var action in resetActions)
                    {
                        action();
                    }
                }
            };
        }

        /// <summary>
        /// Same flow as the request PDU handler but for ResponsePDU: parse, store on success,
        /// report a failure, then refill the cell from the stored bytes in every case.
        /// </summary>
        private static Action<object> CreateActionForResponsePDU(IConnectionCheckSettings connectionCheck, DataGridTreeView connectionCheckTreeView, DataGridViewCell cell, IMessageHandlerWrapper messagesHandlerWrapper)
        {
            return o =>
            {
                try
                {
                    var array = DiagDeviceExtension2Constants.ConvertToByteField(o.ToString());
                    connectionCheck.ResponsePDU = array;
                }
                catch (ArgumentException ex)
                {
                    var message = new IDS_COMPARAM_VALUE_CANNOT_BE_SET(ex.Message);
                    messagesHandlerWrapper.DisplayMessage(message);
                }
                catch (Exception ex)
                {
                    var typeName = MethodBase.GetCurrentMethod().DeclaringType?.Name;
                    var logger = UnexpectedExceptionLogFactory.CreateLogger(typeName);
                    logger.Error(ex);
                    
                    var message2 = new IDS_EXCEPTION_IN_FUNCTION("Setting the value", ex.Message);
                    messagesHandlerWrapper.DisplayMessage(message2);
                }

                cell.Value = Common.ECUDiagnostics.Base.ValuesFormater.FormatBytefieldAsString(connectionCheck.ResponsePDU);
                connectionCheckTreeView.InvalidateCell(cell);
            };
        }

        /// <summary>
        /// Handler for the semantic combo box: the entered text is passed through
        /// ConnectionCheckSettings.StrippedSemantic and stored even when it is not a supported
        /// value. The cell's error text then flags an unsupported value, and it is written only
        /// when it has to change between empty and set.
        /// </summary>
        private static Action<object> CreateActionForSemantic(IConnectionCheckSettings connectionCheckSettings, DataGridViewCell cell)
        {
            return o =>
            {
                var newValue = ConnectionCheckSettings.StrippedSemantic(o.ToString());
                connectionCheckSettings.ServiceSemantic = newValue;

                if (connectionCheckSettings.SupportedSemanticValues.Contains(newValue))
                {
                    if (!string.IsNullOrEmpty(cell.ErrorText))
                    {
                        cell.ErrorText = string.Empty;
                    }
                }
                else if (string.IsNullOrEmpty(cell.ErrorText))
                {
                    cell.ErrorText = ImageGraphics.CONNECTION_CHECK_NOT_AVAILABLE_SEMANTIC;
                }
            };
        }

        /// <summary>
        /// Handler for the service behavior combo box; the shown display name is mapped back to its
        /// enum value and stored. Every dependent cell is locked first and both PDU cells get the
        /// placeholder text. The chosen case then unlocks and fills only what it uses: the semantic
        /// cell for the semantic behavior, the request PDU for the two send-and-accept behaviors,
        /// both PDUs for the specified-response behavior. The protocol-specific tester present
        /// behavior shows both PDUs but keeps them locked.
        /// </summary>
        private static Action<object> CreateActionForServiceBehavior(IConnectionCheckSettings connectionCheckSettings, DataGridViewCell semanticCell, DataGridViewCell requestPDUCell, DataGridViewCell responsePDUCell, HashSet<string> semantics)
        {
            return o =>
            {
                connectionCheckSettings.ServiceConnectionCheckBehavior = DiagDeviceExtension2Constants.GetEnumValueForDisplayName<ServiceConnectionCheckBehavior>(o.ToString());

                semanticCell.ReadOnly = true;
                requestPDUCell.ReadOnly = true;
                responsePDUCell.ReadOnly = true;

                // This placeholder remains in any PDU cell that the chosen behavior does not fill.
                requestPDUCell.Value = "---";
                responsePDUCell.Value = "---";

                switch (connectionCheckSettings.ServiceConnectionCheckBehavior)
                {
                    case ServiceConnectionCheckBehavior.ExecuteServiceWithSpecifiedSemantic:
                        semanticCell.ReadOnly = false;

                        semanticCell.Value = connectionCheckSettings.ServiceSemantic;
                        // Checked against the semantics set copied when the link's rows were
                        // built, not against the live SupportedSemanticValues that the semantic
                        // handler uses.
                        semanticCell.ErrorText = semantics.Contains(connectionCheckSettings.ServiceSemantic) ? string.Empty : ImageGraphics.CONNECTION_CHECK_NOT_AVAILABLE_SEMANTIC;
                        break;

                    case ServiceConnectionCheckBehavior.SendPDUAcceptAnyResponse:
                    case ServiceConnectionCheckBehavior.SendPDUAcceptPositiveResponse:
                        requestPDUCell.ReadOnly = false;

                        requestPDUCell.Value = Common.ECUDiagnostics.Base.ValuesFormater.FormatBytefieldAsString(connectionCheckSettings.RequestPDU);
                        break;

                    case ServiceConnectionCheckBehavior.SendPDUAcceptSpecifiedResponsePDU:
                        requestPDUCell.ReadOnly = false;
                        responsePDUCell.ReadOnly = false;

                        requestPDUCell.Value = Common.ECUDiagnostics.Base.ValuesFormater.FormatBytefieldAsString(connectionCheckSettings.RequestPDU);
                        responsePDUCell.Value = Common.ECUDiagnostics.Base.ValuesFormater.FormatBytefieldAsString(connectionCheckSettings.ResponsePDU);
                        break;

                    case ServiceConnectionCheckBehavior.SendProtocolSpecificTesterPresentService:
                        requestPDUCell.ReadOnly = true;
                        responsePDUCell.ReadOnly = true;

                        requestPDUCell.Value = torneTec.Common.ECUDiagnostics.Base.ValuesFormater.FormatBytefieldAsString(connectionCheckSettings.RequestPDU);
                        responsePDUCell.Value = torneTec.Common.ECUDiagnostics.Base.ValuesFormater.FormatBytefieldAsString(connectionCheckSettings.ResponsePDU);
                        break;

                    default:
                        // A behavior value with no case here throws before any row is repainted.
                        throw new ArgumentOutOfRangeException();
                }

                semanticCell.DataGridView.InvalidateRow(semanticCell.RowIndex);
                responsePDUCell.DataGridView.InvalidateRow(responsePDUCell.RowIndex);
                requestPDUCell.DataGridView.InvalidateRow(requestPDUCell.RowIndex);
            };
        }

        /// <summary>
        /// Stores only the per-link start unplugged flag; this cell's lock and markers are set by
        /// the cyclic and global handlers that hold it.
        /// </summary>
        private static Action<object> CreateActionForStartUnpluggedBehavior(IConnectionCheckSettings connectionCheck)
        {
            return o =>
            {
                var value = (bool) o;
                connectionCheck.StartUnplugged = value;
            };
        }

        /// <summary>
        /// Reset action for a link's cyclic check cell: shows the stored flag while global cyclic
        /// checking is on and false otherwise, then re-runs the cell's handler with the shown
        /// value. Because that handler stores what it receives, a reset while the global option is
        /// off also stores false in the link's cyclic flag.
        /// </summary>
        private static Action CreateResetActionForExecuteCylic(DataGridViewCell cell, IConnectionCheckSettings connectionCheck, PmECUDiagnostics2GlobalConnectionCheckSettings globalConnectionCheck)
        {
            return () =>
            {
                if (globalConnectionCheck.CyclicConnectionStateCheckEnabled)
                {
                    cell.Value = connectionCheck.ExecuteCyclicConnectionStateCheck;
                }
                else
                {
                    cell.Value = false;
                }

                CreateActionForCommonResetActions(cell)();
            };
        }

        /// <summary>
        /// Reset action for a link's tester present cell, following the cyclic one: stored flag or
        /// false depending on the global tester present option, then the cell's handler, which
        /// stores the shown value and refreshes the link's start comm warnings.
        /// </summary>
        private static Action CreateResetActionForExecuteTesterPresent(DataGridViewCell cell, IConnectionCheckSettings connectionCheck, PmECUDiagnostics2GlobalConnectionCheckSettings globalConnectionCheck)
        {
            return () =>
            {
                if (globalConnectionCheck.ExecuteTesterPresentEnabled)
                {
                    cell.Value = connectionCheck.ExecuteTesterPresent;
                }
                else
                {
                    cell.Value = false;
                }

                CreateActionForCommonResetActions(cell)();
            };
        }

        /// <summary>
        /// Reset action for a link's start unplugged cell: stored flag while global start unplugged
        /// is on, false otherwise, then the cell's handler, which stores that shown value in the
        /// link's StartUnplugged flag.
        /// </summary>
        private static Action CreateResetStartUnpluggedAction(IConnectionCheckSettings connectionCheck, DataGridViewDisableCheckboxCell logicalLinkStartUnpluggedCell, PmECUDiagnostics2GlobalConnectionCheckSettings globalConnectionCheck)
        {
            return () =>
            {
                if (globalConnectionCheck.StartUnpluggedEnabled)
                {
                    logicalLinkStartUnpluggedCell.Value = connectionCheck.StartUnplugged;
                }
                else
                {
                    logicalLinkStartUnpluggedCell.Value = false;
                }

                CreateActionForCommonResetActions(logicalLinkStartUnpluggedCell)();
            };
        }

        /// <summary>
        /// Fills a combo box with the display names of all values of enum T, in enum order, and
        /// widens its drop-down to the widest text plus ten percent, truncated. Example: a widest
        /// text of 150 pixels gives 150 + 15 = 165; 155 gives 155 + 15 = 170. The cell's font is
        /// used for measuring, with Control.DefaultFont when its style sets none.
        /// </summary>
        private static void FillComboboxCell<T>(DataGridViewComboBoxCell comboBoxCell)
        {
            var boxFont = comboBoxCell.Style.Font ?? Control.DefaultFont;
            var max = -1;

            foreach (T value in Enum.GetValues(typeof(T)))
            {
                var displayValue = DiagDeviceExtension2Constants.GetDisplayNameForEnumValue(value);
                max = Math.Max(max, TextRenderer.MeasureText(displayValue, boxFont).Width);
                comboBoxCell.Items.Add(displayValue);
            }

            comboBoxCell.DropDownWidth = max + (int)(max * 0.1);
        }

        /// <summary>
        /// Chooses the node icon from the link type; a type outside the four cases leaves the
        /// node's image as it was.
        /// </summary>
        private static void SetImageForLogicalLinkNode(DataGridTreeViewNode llNode,
            PmECUDiagnostics2ActiveLogicalLink logicalLink)
        {
            switch (logicalLink.Type)
            {
                case ECUDiagnosticsLogicalLinkType.Protocol:
                    llNode.Image = ImageGraphics.ECUProtocol;
                    break;

                case ECUDiagnosticsLogicalLinkType.FunctionalGroup:
                    llNode.Image = ImageGraphics.ECUFunctionalGroup;
                    break;

                case ECUDiagnosticsLogicalLinkType.BaseVariant:
                    llNode.Image = ImageGraphics.ECUBaseVariant;
                    break;

                case ECUDiagnosticsLogicalLinkType.Variant:
                    llNode.Image = ImageGraphics.ECUVariant;
                    break;
            }
        }

        /// <summary>
        /// Adds the reset button row directly under the link node, one row after the last used one,
        /// and returns that row. The button's Tag is the reset handler holding the link's collected
        /// reset actions, so this has to run after every other row of the link has added its own
        /// reset action.
        /// </summary>
        private int AddResetToLLNode(DataGridTreeViewNode logicalLinkNode, int newRow,
            IConnectionCheckSettings connectionCheck, List<System.Action> resetActions)
        {
            ++newRow;
            var cell = new DataGridViewButtonCell();

            logicalLinkNode.Nodes.Add(ImageGraphics.PROPERTY_ACTIVE_LOGICAL_LINK_CONNECTION_CHECK_RESET_TO_DEFAULT_DISPLAY_NAME,
                ImageGraphics.PROPERTY_ACTIVE_LOGICAL_LINK_CONNECTION_CHECK_RESET_TO_DEFAULT_BUTTON_TEXT);
            connectionCheckTreeView[DescriptionColumnIndex, newRow].Tag = ImageGraphics.PROPERTY_ACTIVE_LOGICAL_LINK_CONNECTION_CHECK_RESET_TO_DEFAULT_DESCRIPTION;
            connectionCheckTreeView[ValueColumnIndex, newRow] = cell;
            cell.Value = ImageGraphics.PROPERTY_ACTIVE_LOGICAL_LINK_CONNECTION_CHECK_RESET_TO_DEFAULT_BUTTON_TEXT;
            cell.Tag = CreateActionForReset(connectionCheck, resetActions);

            return newRow;
        }

        /// <summary>
        /// Creates the four tester present settings rows in fixed order, behavior, semantic,
        /// request PDU and response PDU, on the rows right after latestEntry. The handlers are
        /// attached only after all four cells exist because the behavior handler needs the other
        /// three. Their reset actions are appended to the link's list, and the response PDU row is
        /// returned.
        /// </summary>
        private int AddServiceSettings(DataGridTreeViewNode testerPresentSettingsNode, int latestEntry,
            IConnectionCheckSettings connectionCheck, List<System.Action> resetActions, HashSet<string> semantics)
        {
            var index = latestEntry;

            var serviceTypeCell = this.CreateTesterPresentBehaviorCell(testerPresentSettingsNode.Nodes, ++index,
                connectionCheck);
            var semanticCell = this.CreateSemanticCell(testerPresentSettingsNode.Nodes, ++index, connectionCheck,
                semantics);
            var requestPDUCell = this.CreateRequestPDUCell(testerPresentSettingsNode.Nodes, ++index, connectionCheck);
            var responsePDUCell = this.CreateResponsePDUCell(testerPresentSettingsNode.Nodes, ++index, connectionCheck);

            this.CreateActionsForCells(serviceTypeCell, semanticCell, requestPDUCell, responsePDUCell,
                connectionCheck, semantics);

            resetActions.AddRange(
                this.CreateResetActionsForTesterPresentSettings(serviceTypeCell, semanticCell, requestPDUCell,
                    responsePDUCell, connectionCheck));

            return index;
        }

        /// <summary>
        /// Handler for a link's execute tester present checkbox. Besides storing the flag, it
        /// refreshes the same link's start comm cell, because the suppress-positive-response
        /// warning there depends on this flag; that cell is found by comparing each listed settings
        /// object's LogicalLink with ==, and nothing happens when none matches.
        /// </summary>
        private Action<object> CreateActionForExecuteTesterPresent(IConnectionCheckSettings connectionCheck)
        {
            return o =>
            {
                var value = (bool) o;
                connectionCheck.ExecuteTesterPresent = value;

                var tup = this.startCommCellsList.Find(
                    element => element.Item1.LogicalLink == connectionCheck.LogicalLink);
                if (tup != null)
                {
                    UpdateStartCommWarnings(tup.Item2 as DataGridViewDisableCheckboxCell, connectionCheck);
                }
            };
        }

        /// <summary>
        /// Handler for the global tester present checkbox. It stores the flag and refreshes every
        /// start comm cell's warnings, which depend on it. It then locks and blanks, or unlocks and
        /// refills, each per-link tester present cell, marking locked ones with the
        /// global-option-disabled information. Blanking only changes the shown value; each link's
        /// own flag is kept.
        /// </summary>
        private Action<object> CreateActionForGlobalTesterPresentBehavior(
            List<Tuple<IConnectionCheckSettings, DataGridViewCell>> dependentCells)
        {
            return o =>
            {
                this.globalConnectionCheckSettings.ExecuteTesterPresentEnabled = (bool) o;

                foreach (var keyValuePair in this.startCommCellsList)
                {
                    UpdateStartCommWarnings(keyValuePair.Item2 as DataGridViewDisableCheckboxCell, keyValuePair.Item1);
                }

                foreach (var keyValuePair in dependentCells)
                {
                    var cell = keyValuePair.Item2;
                    cell.ReadOnly = !this.globalConnectionCheckSettings.ExecuteTesterPresentEnabled;
                    var disableCell = cell as DataGridViewDisableCheckboxCell;
                    if (disableCell != null)
                    {
                        if (!this.globalConnectionCheckSettings.ExecuteTesterPresentEnabled)
                        {
                            disableCell.AddInformation(
                                ImageGraphics.CONNECTION_CHECK_CONTROL_GLOBAL_OPTION_DISABLED);
                        }
                        else
                        {
                            disableCell.RemoveInformation(
                                ImageGraphics.CONNECTION_CHECK_CONTROL_GLOBAL_OPTION_DISABLED);
                        }
                    }

                    cell.DataGridView.InvalidateRow(cell.RowIndex);

                    if (!this.globalConnectionCheckSettings.ExecuteTesterPresentEnabled)
                    {
                        cell.Value = false;
                    }
                    else
                    {
                        cell.Value = keyValuePair.Item1.ExecuteTesterPresent;
                    }
                }
            };
        }

        /// <summary>
        /// Captures the four global handlers into createInitialState, which replays each with the
        /// current value of its global setting. The order is relied on: the start unplugged handler
        /// counts information markers that the cyclic handler has just set, so it has to run after
        /// it. When start unplugged is disabled its handler is an empty one.
        /// </summary>
        private void CreateActionForInitialState(Action<object> globalStartCommAction,
            Action<object> globalTesterPresentAction, Action<object> globalCyclicConnectionStateCheckAction, Action<object> globalStarUnpluggedAction)
        {
            this.createInitialState = () =>
            {
                globalStartCommAction(this.globalConnectionCheckSettings.ExecuteStartCommEnabled);
                globalTesterPresentAction(this.globalConnectionCheckSettings.ExecuteTesterPresentEnabled);
                globalCyclicConnectionStateCheckAction(this.globalConnectionCheckSettings.CyclicConnectionStateCheckEnabled);
                globalStarUnpluggedAction(this.globalConnectionCheckSettings.StartUnpluggedEnabled);
            };
        }


        /// <summary>
        /// Handler for a link's execute start comm checkbox: stores the flag and recomputes that
        /// cell's warnings and information markers.
        /// </summary>
        private Action<object> CreateActionForStartcommBehavior(IConnectionCheckSettings connectionCheck, DataGridViewDisableCheckboxCell logicalLinkExecuteStartCommcheckBoxCell)
        {
            return o =>
            {
                var value = (bool) o;
                connectionCheck.ExecuteStartcomm = value;
                this.UpdateStartCommWarnings(logicalLinkExecuteStartCommcheckBoxCell, connectionCheck);
            };
        }

        /// <summary>
        /// Attaches the handlers to the four tester present settings cells, then runs the behavior
        /// handler once with the cell's current display name so that the lock state and PDU
        /// placeholders match the stored behavior before the rows are shown.
        /// </summary>
        private void CreateActionsForCells(DataGridViewCell serviceTypeCell, DataGridViewCell semanticCell,
            DataGridViewCell requesPDUCell, DataGridViewCell responsePDUCell, IConnectionCheckSettings connectionCheck,
            HashSet<string> semantics)
        {
            var semanticAction = CreateActionForSemantic(connectionCheck, semanticCell);
            var requestPDUAction = CreateActionForRequestPDU(connectionCheck, this.connectionCheckTreeView, requesPDUCell, this.messageHandlerWrapper);
            var responsePDUAction = CreateActionForResponsePDU(connectionCheck, this.connectionCheckTreeView, responsePDUCell, this.messageHandlerWrapper);
            var serviceBehaviorAction = CreateActionForServiceBehavior(connectionCheck, semanticCell, requesPDUCell, responsePDUCell, semantics);

            semanticCell.Tag = semanticAction;
            requesPDUCell.Tag = requestPDUAction;
            responsePDUCell.Tag = responsePDUAction;
            serviceTypeCell.Tag = serviceBehaviorAction;

            serviceBehaviorAction(serviceTypeCell.Value);
        }

        /// <summary>
        ///     Creates the connection check node.
        /// </summary>
        /// <param name="collection">The current node.</param>
        /// <returns></returns>
        private DataGridTreeViewNode CreateConnectionCheckNode(DataGridTreeViewNodeCollection collection)
        {
            // Category row for a link's connection check group; its value cell is locked because
            // it holds no setting, and it is reached through the node's cells rather than by row
            // number.
            var cccNode = collection.Add(
                ImageGraphics.PROPERTY_ACTIVE_LOGICAL_LINK_CONNECTION_CHECK_CATEGORY, string.Empty);
            cccNode.Cells[DescriptionColumnIndex].Tag =
                ImageGraphics.PROPERTY_ACTIVE_LOGICAL_LINK_CONNECTION_CHECK_CATEGORY_DESCRIPTION;
            cccNode.Cells[ValueColumnIndex].ReadOnly = true;

            return cccNode;
        }

        /// <summary>
        /// Adds a checkbox row under the given node and swaps the value cell at the given row for a
        /// DataGridViewDisableCheckboxCell, which can carry warnings and information markers. It
        /// serves both the tester present and the cyclic check rows; the row passed in has to be
        /// the one the new node lands on.
        /// </summary>
        private DataGridTreeViewNode CreateExecuteTesterPresentForLLNode(DataGridTreeViewNode logicalLinkNode, int row, string title, string description, bool cellValue)
        {
            var node = logicalLinkNode.Nodes.Add(title, cellValue);
            var cell = new DataGridViewDisableCheckboxCell();
            connectionCheckTreeView[ValueColumnIndex, row] = cell;
            cell.Value = cellValue;
            connectionCheckTreeView[DescriptionColumnIndex, row].Tag = description;

            return node;
        }

        /// <summary>
        /// Adds the global connection check category at the fixed row 1; it has to follow
        /// CreateGlobalNode directly so the fixed numbering holds.
        /// </summary>
        private DataGridTreeViewNode CreateGlobalConnectionCheckNode(DataGridTreeViewNodeCollection collection)
        {
            var globalCccNode = collection.Add(
                ImageGraphics.PROPERTY_DIAGNOSTIC_SETTINGS_CONNECTION_CHECK_CATEGORY, string.Empty);
            this.connectionCheckTreeView[DescriptionColumnIndex, GlobalConnectionCheckRow].Tag =
                ImageGraphics.PROPERTY_DIAGNOSTIC_SETTINGS_CONNECTION_CHECK_CATEGORY_DESCRIPTION;
            this.connectionCheckTreeView[ValueColumnIndex, GlobalConnectionCheckRow].ReadOnly = true;

            return globalCccNode;
        }

        /// <summary>
        /// Adds the global cyclic check checkbox at row 4 under the global category, after the two
        /// connection check children on rows 2 and 3. The handler receives the shared lists, which
        /// are still empty here and are filled later by the link sections. The global start
        /// unplugged cell is null when start unplugged is disabled.
        /// </summary>
        private Action<object> CreateGlobalCyclicConnectionCheckNode(DataGridTreeViewNodeCollection collection, DataGridViewDisableCheckboxCell globalStartUnpluggedCell)
        {
            collection.Add(
                ImageGraphics.PROPERTY_DIAGNOSTICS_SETTINGS_CYCLIC_CONNECTION_CHECK_DISPLAY_NAME, string.Empty);
            var globalCylicCell = new DataGridViewDisableCheckboxCell();
            connectionCheckTreeView[ValueColumnIndex, GlobalCyclicRow] = globalCylicCell;
            connectionCheckTreeView[ValueColumnIndex, GlobalCyclicRow].Value =
                globalConnectionCheckSettings.CyclicConnectionStateCheckEnabled;
            connectionCheckTreeView[DescriptionColumnIndex, GlobalCyclicRow].Tag =
                ImageGraphics.PROPERTY_DIAGNOSTICS_SETTINGS_CYCLIC_CONNECTION_CHECK_DESCRIPTION;

            var action = CreateActionForGlobalCyclicConnectionCheck(globalConnectionCheckSettings, cyclicConnectionCheckDependentCells, globalStartUnpluggedCell, startUnpluggedDependentCells, StartUnpluggedEnabled());
            connectionCheckTreeView[ValueColumnIndex, GlobalCyclicRow].Tag = action;

            return action;
        }

        /// <summary>
        /// Adds the top global category at row 0 with a locked value cell, since it holds no
        /// setting.
        /// </summary>
        private DataGridTreeViewNode CreateGlobalNode(DataGridTreeViewNodeCollection collection)
        {
            var globalFnNode = collection.Add(
                ImageGraphics.PROPERTY_DIAGNOSTIC_SETTINGS_GLOBAL_CATEGORY, string.Empty);
            this.connectionCheckTreeView[DescriptionColumnIndex, 0].Tag =
                ImageGraphics.PROPERTY_DIAGNOSTIC_SETTINGS_GLOBAL_CATEGORY_DESCRIPTION;
            this.connectionCheckTreeView[ValueColumnIndex, 0].ReadOnly = true;

            return globalFnNode;
        }

        /// <summary>
        /// Builds the global rows in row order and wires createInitialState. The global start
        /// unplugged cell is created up front because the cyclic handler, built before the start
        /// unplugged row, needs a reference to it; when start unplugged is disabled it stays null
        /// and no row 5 is made.
        /// </summary>
        private int CreateGlobalSection(DataGridTreeViewNodeCollection collection)
        {
            DataGridViewDisableCheckboxCell globalStartUnpluggedCell = null;
            if (StartUnpluggedEnabled())
            {
                globalStartUnpluggedCell = new DataGridViewDisableCheckboxCell();
            }

            var globalFnNode = CreateGlobalNode(collection);

            var globalCccNode = CreateGlobalConnectionCheckNode(globalFnNode.Nodes);

            var globalStartCommAction = CreateGlobalStartCommNode(globalCccNode.Nodes);
            var globalTesterPresentAction = CreateGlobalTesterPresentNode(globalCccNode.Nodes);
            var globalCyclicConnectionStateCheckAction = CreateGlobalCyclicConnectionCheckNode(globalFnNode.Nodes, globalStartUnpluggedCell);
            var globalStartUnpluggedAction = CreateGlobalStartUnpluggedNode(globalFnNode.Nodes, globalStartUnpluggedCell);

            CreateActionForInitialState(globalStartCommAction, globalTesterPresentAction, globalCyclicConnectionStateCheckAction, globalStartUnpluggedAction);

            // Example: with start unplugged enabled the last global row is 5, otherwise 4; link
            // numbering starts right after it.
            return StartUnpluggedEnabled() ? GlobalStartUnpluggedRow : GlobalCyclicRow;
        }

        /// <summary>
        /// Adds the global start comm checkbox at row 2 and works out once, across all active
        /// links, whether any has a StartComm with an operation. That flag is fixed inside the
        /// handler and decides whether the global warning is ever shown.
        /// </summary>
        private Action<object> CreateGlobalStartCommNode(DataGridTreeViewNodeCollection collection)
        {
            collection.Add(
                ImageGraphics.PROPERTY_DIAGNOSTICS_SETTINGS_EXECUTE_STARTCOMM_DURING_CONNECTION_CHECK_DISPLAY_NAME,
                string.Empty);
            var globalStartCommCell = new DataGridViewDisableCheckboxCell();
            this.connectionCheckTreeView[ValueColumnIndex, GlobalStartCommRow] = globalStartCommCell;
            this.connectionCheckTreeView[ValueColumnIndex, GlobalStartCommRow].Value =
                globalConnectionCheckSettings.ExecuteStartCommEnabled;
            this.connectionCheckTreeView[DescriptionColumnIndex, GlobalStartCommRow].Tag =
                ImageGraphics.PROPERTY_DIAGNOSTICS_SETTINGS_EXECUTE_STARTCOMM_DURING_CONNECTION_CHECK_DESCRIPTION;

            var logicalLinkWithStartCommHasOperation = false;
            // Once the flag is true, || skips the right-hand test for the remaining links; a link
            // without a StartComm never sets it.
            foreach (var logicalLink in this.logicalLinksList)
            {
                logicalLinkWithStartCommHasOperation = logicalLinkWithStartCommHasOperation ||
                                                       logicalLink.StartComm != null &&
                                                       logicalLink.StartComm.HasOperation;
            }

            var globalStartCommAction = CreateActionForGlobalStartcommBehavior(globalConnectionCheckSettings, globalStartCommCell, this.startCommCellsList, logicalLinkWithStartCommHasOperation);
            this.connectionCheckTreeView[ValueColumnIndex, GlobalStartCommRow].Tag = globalStartCommAction;

            return globalStartCommAction;
        }

        /// <summary>
        /// Adds row 5 only when start unplugged is enabled; otherwise it returns a handler that
        /// does nothing, so createInitialState can call it without a check.
        /// </summary>
        private Action<object> CreateGlobalStartUnpluggedNode(DataGridTreeViewNodeCollection collection, DataGridViewDisableCheckboxCell globalStartUnpluggedCell)
        {
            //global start unplugged
            if (StartUnpluggedEnabled())
            {
                collection.Add(
                    ImageGraphics.PROPERTY_GENERAL_SETTINGS_START_UNPLUGGED_DISPLAY_NAME,
                    string.Empty);

                connectionCheckTreeView[ValueColumnIndex, GlobalStartUnpluggedRow] = globalStartUnpluggedCell;
                connectionCheckTreeView[ValueColumnIndex, GlobalStartUnpluggedRow].Value = globalConnectionCheckSettings.StartUnpluggedEnabled;
                connectionCheckTreeView[DescriptionColumnIndex, GlobalStartUnpluggedRow].Tag =
                    ImageGraphics.PROPERTY_GENERAL_SETTINGS_START_UNPLUGGED_DESCRIPTION;

                var action = CreateActionForGlobalStartUnplugged(globalConnectionCheckSettings, startUnpluggedDependentCells);
                connectionCheckTreeView[ValueColumnIndex, GlobalStartUnpluggedRow].Tag = action;

                return action;
            }

            return o => {};
        }

        /// <summary>
        /// Adds the global tester present checkbox at GlobalTpRow. It is a plain
        /// DataGridViewCheckBoxCell, so unlike the other global options it never shows markers.
        /// </summary>
        private Action<object> CreateGlobalTesterPresentNode(DataGridTreeViewNodeCollection collection)
        {
            collection.Add(
                ImageGraphics.PROPERTY_DIAGNOSTICS_SETTINGS_EXECUTE_TESTERPRESENT_DURING_CONNECTION_CHECK_DISPLAY_NAME, string.Empty);
            var globalTesterPresentCell = new DataGridViewCheckBoxCell();
            this.connectionCheckTreeView[ValueColumnIndex, GlobalTpRow] = globalTesterPresentCell;
            this.connectionCheckTreeView[ValueColumnIndex, GlobalTpRow].Value =
                globalConnectionCheckSettings.ExecuteTesterPresentEnabled;
            this.connectionCheckTreeView[DescriptionColumnIndex, GlobalTpRow].Tag =
                ImageGraphics.PROPERTY_DIAGNOSTICS_SETTINGS_EXECUTE_TESTERPRESENT_DURING_CONNECTION_CHECK_DESCRIPTION;

            var globalTesterPresentAction = CreateActionForGlobalTesterPresentBehavior(this.testerPresentDependentCells);
            this.connectionCheckTreeView[ValueColumnIndex, GlobalTpRow].Tag = globalTesterPresentAction;

            return globalTesterPresentAction;
        }

        /// <summary>
        /// Adds a link's connection check category and its start comm and tester present rows.
        /// Trace for a link node on row 5 (row argument 4): the category lands on 6, ++row passes
        /// 5, start comm adds 2 to reach 7, tester present takes 8, and 8 is returned.
        /// </summary>
        private int CreateLogicalLinkConnectionCheckSettings(DataGridTreeViewNodeCollection collection,
            IConnectionCheckSettings connectionCheck, int row, List<System.Action> resetActions,
            PmECUDiagnostics2ActiveLogicalLink logicalLink)
        {
            var connectionCheckNode = CreateConnectionCheckNode(collection);

            row = CreateLogicallinkExecuteStartcommNode(connectionCheckNode, connectionCheck, ++row, resetActions,
                logicalLink);
            row = CreateLogicalLinkExecuteTesterPresentNode(connectionCheckNode, connectionCheck, row, resetActions);

            return row;
        }

        /// <summary>
        /// Adds a link's cyclic check row directly under the link node and registers it for the
        /// global cyclic handler and the link's reset. Its handler treats start unplugged as active
        /// only when both configuration checks pass, which is also when the link's start unplugged
        /// row exists.
        /// </summary>
        private int CreateLogicalLinkCyclicCheckNode(
            DataGridTreeViewNode node, IConnectionCheckSettings connectionCheck, int row,
            List<System.Action> resetActions,
            DataGridViewDisableCheckboxCell logicalLinkStartUnpluggedCell)
        {
            var testerCyclicNoode = CreateExecuteTesterPresentForLLNode(
                node, ++row,
                ImageGraphics.PROPERTY_ACTIVE_LOGICAL_LINK_CYCLIC_CONNECTION_STATE_CHECK_DISPLAY_NAME,
                ImageGraphics.PROPERTY_ACTIVE_LOGICAL_LINK_CYCLIC_CONNECTION_STATE_CHECK_DESCRIPTION,
                connectionCheck.ExecuteCyclicConnectionStateCheck);

            var logicalLinkExecuteTesterPresentCell = testerCyclicNoode.Cells[ValueColumnIndex] as DataGridViewDisableCheckboxCell;
            cyclicConnectionCheckDependentCells.Add(
                new Tuple<IConnectionCheckSettings, DataGridViewCell>(connectionCheck,
                    logicalLinkExecuteTesterPresentCell));

            var execCyclicAction = CreateActionForExecuteCyclicCheck(connectionCheck, globalConnectionCheckSettings, logicalLinkStartUnpluggedCell, StartUnpluggedEnabled() && StartUnpluggedLogicalLinksEnabled());
            logicalLinkExecuteTesterPresentCell.Tag = execCyclicAction;

            resetActions.Add(CreateResetActionForExecuteCylic(logicalLinkExecuteTesterPresentCell, connectionCheck, globalConnectionCheckSettings));
            return row;
        }

        /// <summary>
        /// latestEntry is the link node's row, so newRow skips that row and the connection check
        /// category row in between. A StartComm without an operation gets a custom image and text
        /// on the cell. The cell is registered in startCommCellsList for the global start comm and
        /// tester present handlers.
        /// </summary>
        private int CreateLogicallinkExecuteStartcommNode(DataGridTreeViewNode llNode,
            IConnectionCheckSettings connectionCheck, int latestEntry, List<System.Action> resetActions,
            PmECUDiagnostics2ActiveLogicalLink logicalLink)
        {
            var newRow = latestEntry + 2;
            llNode.Nodes.Add(
                ImageGraphics.PROPERTY_ACTIVE_LOGICAL_LINK_CONNECTION_CHECK_EXECUTE_START_COMM_DISPLAY_NAME, string.Empty);

            var executeStartCommCell = new DataGridViewDisableCheckboxCell();

            // A missing StartComm counts as having no operation, so it gets the same no-operation
            // image and text.
            var hasOperation = logicalLink.StartComm != null && logicalLink.StartComm.HasOperation;
            executeStartCommCell.CustomImage = hasOperation ? null : ImageGraphics.noOperation;
            executeStartCommCell.CustomText = hasOperation ? null : ImageGraphics.CONNECTION_CHECK_CONTROL_PRIMITIVE_HAS_NO_OPERATION;

            connectionCheckTreeView[ValueColumnIndex, newRow] = executeStartCommCell;
            connectionCheckTreeView[ValueColumnIndex, newRow].Value = connectionCheck.ExecuteStartcomm;
            connectionCheckTreeView[DescriptionColumnIndex, newRow].Tag =
                ImageGraphics.PROPERTY_ACTIVE_LOGICAL_LINK_CONNECTION_CHECK_EXECUTE_START_COMM_DESCRIPTION;

            this.startCommCellsList.Add(new Tuple<IConnectionCheckSettings, DataGridViewCell>(connectionCheck,
                executeStartCommCell));

            executeStartCommCell.Tag = CreateActionForStartcommBehavior(connectionCheck, executeStartCommCell);

            var resetAction = CreateResetStartcommAction(connectionCheck, executeStartCommCell);
            resetActions.Add(resetAction);

            return newRow;
        }

        /// <summary>
        /// Adds a link's execute tester present row under the connection check category on the row
        /// after start comm, registers it for the global tester present handler, and adds its reset
        /// action.
        /// </summary>
        private int CreateLogicalLinkExecuteTesterPresentNode(DataGridTreeViewNode connectionCheckNode,
            IConnectionCheckSettings connectionCheck, int row, List<System.Action> resetActions)
        {
            var testerPresentnode = CreateExecuteTesterPresentForLLNode(
                connectionCheckNode, ++row,
                ImageGraphics.PROPERTY_ACTIVE_LOGICAL_LINK_CONNECTION_CHECK_EXECUTE_SERVICE_CONNECTION_CHECK_DISPLAY_NAME,
                ImageGraphics.PROPERTY_ACTIVE_LOGICAL_LINK_CONNECTION_CHECK_EXECUTE_SERVICE_CONNECTION_CHECK_DESCRIPTION,
                connectionCheck.ExecuteTesterPresent);

            var logicalLinkExecuteTesterPresentCell = testerPresentnode.Cells[ValueColumnIndex];
            this.testerPresentDependentCells.Add(
                new Tuple<IConnectionCheckSettings, DataGridViewCell>(connectionCheck,
                    logicalLinkExecuteTesterPresentCell));

            logicalLinkExecuteTesterPresentCell.Tag = CreateActionForExecuteTesterPresent(connectionCheck);

            resetActions.Add(CreateResetActionForExecuteTesterPresent(logicalLinkExecuteTesterPresentCell, connectionCheck, globalConnectionCheckSettings));

            return row;
        }

        /// <summary>
        /// Adds a link's node with its display name, showing the protocol's display name in the
        /// value column. The help text is formatted from the short name, long name and display
        /// description, and both the row and its value cell are locked.
        /// </summary>
        private DataGridTreeViewNode CreateLogicalLinkNode(DataGridTreeViewNodeCollection collection,
            int logicalLinkRow, PmECUDiagnostics2ActiveLogicalLink logicalLink)
        {
            var llNode = collection.Add(
                logicalLink.DisplayName, logicalLink.Protocol.GetDisplayNameForEnumValue());

            var description = string.Format(ImageGraphics.CONNECTION_CHECK_LOGICAL_LINK_DESCRIPTION,
                logicalLink.ShortName,
                logicalLink.LongName,
                logicalLink.DisplayDescription
            );

            connectionCheckTreeView[DescriptionColumnIndex, logicalLinkRow].Tag = description;
            connectionCheckTreeView[ValueColumnIndex, logicalLinkRow].ReadOnly = true;
            llNode.ReadOnly = true;

            SetImageForLogicalLinkNode(llNode, logicalLink);

            return llNode;
        }

        /// <summary>
        /// Adds one section per active link in enumeration order. Each link node goes on the row
        /// after the previous section's last row, and that last row is passed on so the sub-entries
        /// continue the count. With no links only the global section remains.
        /// </summary>
        private void CreateLogicalLinkSections(DataGridTreeViewNodeCollection collection, int latestEntry)
        {
            var index = latestEntry;
            foreach (var logicalLink in this.logicalLinksList)
            {
                // The link node has to be added before its sub-entries so it takes the row index +
                // 1 that the sub-entries count past.
                var llNode = CreateLogicalLinkNode(collection, index + 1, logicalLink);
                index = CreateSubEntriesForLogicalLinkNode(
                    llNode, logicalLink, index);
            }
        }

        /// <summary>
        /// Adds a security access behavior combo box on the next row under the link node. It lists
        /// every SecurityAccessExecutionBehavior display name; its handler maps the picked name
        /// back to the enum value, and its reset action shows the stored value and re-runs that
        /// handler.
        /// </summary>
        private int CreateLogicalLinkSecurityAccessHandlingNode(DataGridTreeViewNode logicalLinkNode,
            IConnectionCheckSettings connectionCheck, int newRow, List<System.Action> resetActions)
        {
            var cellRowIndex = newRow;
            ++cellRowIndex;
            logicalLinkNode.Nodes.Add(
                ImageGraphics.ConnectionCheckGridViewHelper_CreateLogicalLinkSecurityAccessHandlingNode_Security_access_execution_handling,
                connectionCheck.SecurityAccessExecutionBehavior.GetDisplayNameForEnumValue());

            // Create new DataGridView cell type allocated to an object
            var comboboxCell = new DataGridViewComboBoxCell {FlatStyle = FlatStyle.Flat};

            FillComboboxCell<SecurityAccessExecutionBehavior>(comboboxCell);

            //Set to DataGridView cell
            connectionCheckTreeView[ValueColumnIndex, cellRowIndex] = comboboxCell;
            comboboxCell.Value = connectionCheck.SecurityAccessExecutionBehavior.GetDisplayNameForEnumValue();
            connectionCheckTreeView[DescriptionColumnIndex, cellRowIndex].Tag =
                ImageGraphics
                    .ConnectionCheckGridViewHelper_CreateLogicalLinkSecurityAccessHandlingNode_Lets_you_configure_when_the_security_access_will_be_executed_;

            var comboBoxCellChangedAction = (Action<object>) (o =>
            {
                connectionCheck.SecurityAccessExecutionBehavior =
                    o.ToString().GetEnumValueForDisplayName<SecurityAccessExecutionBehavior>();
            });
            comboboxCell.Tag = comboBoxCellChangedAction;

            resetActions.Add(() =>
            {
                comboboxCell.Value = connectionCheck.SecurityAccessExecutionBehavior.GetDisplayNameForEnumValue();
                CreateActionForCommonResetActions(comboboxCell)();
            });

            return cellRowIndex;
        }

        /// <summary>
        /// Adds a link's start unplugged row only when start unplugged for links is enabled,
        /// placing the cell that was created earlier and already handed to the link's cyclic
        /// handler. The reset action is run once right away to set the starting value; since the
        /// cell's handler stores whatever it receives, while the global option is off this also
        /// stores false in the link's StartUnplugged flag. The row is returned unchanged when none
        /// is added.
        /// </summary>
        private int CreateLogicalLinkStartUnpluggedNode(DataGridTreeViewNode logicalLinkNode, DataGridViewDisableCheckboxCell logicalLinkStartUnpluggedCell, IConnectionCheckSettings connectionCheck, int newRow, List<System.Action> resetActions)
        {
            var nextRow = newRow;
            //start unplugged
            if (StartUnpluggedLogicalLinksEnabled())
            {
                ++nextRow;
                logicalLinkNode.Nodes.Add(
                    ImageGraphics.PROPERTY_ACTIVE_LOGICAL_LINK_CONNECTION_CHECK_START_UNPLUGGED_DISPLAY_NAME,
                    string.Empty);

                connectionCheckTreeView[ValueColumnIndex, nextRow] = logicalLinkStartUnpluggedCell;
                connectionCheckTreeView[ValueColumnIndex, nextRow].Value = connectionCheck.StartUnplugged;
                connectionCheckTreeView[DescriptionColumnIndex, nextRow].Tag =
                    ImageGraphics.PROPERTY_ACTIVE_LOGICAL_LINK_CONNECTION_CHECK_START_UNPLUGGED_DESCRIPTION;

                startUnpluggedDependentCells.Add(new Tuple<IConnectionCheckSettings, DataGridViewCell>(connectionCheck, logicalLinkStartUnpluggedCell));

                // The per-link handler only stores the flag; this cell's lock and markers are
                // driven through startUnpluggedDependentCells and the cyclic handler.
                connectionCheckTreeView[ValueColumnIndex, nextRow].Tag = CreateActionForStartUnpluggedBehavior(connectionCheck);

                var resetAction = CreateResetStartUnpluggedAction(connectionCheck, logicalLinkStartUnpluggedCell,
                    globalConnectionCheckSettings);
                resetAction();

                resetActions.Add(resetAction);
            }

            return nextRow;
        }

        /// <summary>
        /// Adds the request PDU row and keeps the value cell the tree created, filling it with the
        /// formatted stored bytes; its handler is attached later, once all four settings cells
        /// exist.
        /// </summary>
        private DataGridViewCell CreateRequestPDUCell(DataGridTreeViewNodeCollection collection, int row,
            IConnectionCheckSettings connectionCheck)
        {
            collection.Add(
                ImageGraphics.PROPERTY_ACTIVE_LOGICAL_LINK_CONNECTION_CHECK_SERVICE_CONNECTION_CHECK_REQUEST_PDU_DISPLAY_NAME,
                string.Empty);
            var requesPDUCell = this.connectionCheckTreeView[ValueColumnIndex, row];
            requesPDUCell.Value =
                Common.ECUDiagnostics.Base.ValuesFormater.FormatBytefieldAsString(connectionCheck.RequestPDU);
            this.connectionCheckTreeView[DescriptionColumnIndex, row].Tag =
                ImageGraphics.PROPERTY_ACTIVE_LOGICAL_LINK_CONNECTION_CHECK_SERVICE_CONNECTION_CHECK_REQUEST_PDU_DESCRIPTION;

            return requesPDUCell;
        }

        /// <summary>
        /// Reset action for the request PDU cell: shows the stored bytes and re-runs the cell's
        /// handler, which parses and stores them again.
        /// </summary>
        private Action CreateRequestPDUResetAction(DataGridViewCell requesPDUCell,
            IConnectionCheckSettings connectionCheck)
        {
            return () =>
            {
                requesPDUCell.Value =
                    Common.ECUDiagnostics.Base.ValuesFormater.FormatBytefieldAsString(connectionCheck.RequestPDU);
                CreateActionForCommonResetActions(requesPDUCell)();
            };
        }

        /// <summary>
        /// The behavior reset is added last: its handler rewrites the lock state and placeholders
        /// of the semantic and PDU cells, so running it after the other three leaves the display
        /// matching the restored behavior.
        /// </summary>
        private List<System.Action> CreateResetActionsForTesterPresentSettings(DataGridViewCell serviceTypeCell,
            DataGridViewCell semanticCell, DataGridViewCell requesPDUCell, DataGridViewCell responsePDUCell,
            IConnectionCheckSettings connectionCheck)
        {
            var resetActions = new List<System.Action>();

            var serviceBehaviorAction = CreateServiceBehaviorResetAction(serviceTypeCell, connectionCheck);
            var semanticAction = CreateSemanticResetAction(semanticCell, connectionCheck);
            var requestPDUAction = CreateRequestPDUResetAction(requesPDUCell, connectionCheck);
            var responsePDUAction = CreateResponsePDUResetAction(responsePDUCell, connectionCheck);

            resetActions.Add(requestPDUAction);
            resetActions.Add(responsePDUAction);
            resetActions.Add(semanticAction);
            resetActions.Add(serviceBehaviorAction);

            return resetActions;
        }

        /// <summary>
        /// Reset action for a link's start comm cell: shows the stored flag while global start comm
        /// is on and false otherwise, refreshes its warnings, then runs the cell's handler, which
        /// stores the shown value in the link's ExecuteStartcomm flag.
        /// </summary>
        private Action CreateResetStartcommAction(IConnectionCheckSettings connectionCheck,
            DataGridViewCell executeStartCommCell)
        {
            return () =>
            {
                if (globalConnectionCheckSettings.ExecuteStartCommEnabled)
                {
                    executeStartCommCell.Value = connectionCheck.ExecuteStartcomm;
                }
                else
                {
                    executeStartCommCell.Value = false;
                }

                UpdateStartCommWarnings(executeStartCommCell as DataGridViewDisableCheckboxCell, connectionCheck);
                CreateActionForCommonResetActions(executeStartCommCell)();
            };
        }

        /// <summary>
        /// Adds the response PDU row, keeping the tree's value cell and filling it with the
        /// formatted stored bytes; its handler is attached later with the other settings cells.
        /// </summary>
        private DataGridViewCell CreateResponsePDUCell(DataGridTreeViewNodeCollection collection, int row,
            IConnectionCheckSettings connectionCheck)
        {
            collection.Add(
                ImageGraphics.PROPERTY_ACTIVE_LOGICAL_LINK_CONNECTION_CHECK_SERVICE_CONNECTION_CHECK_RESPONSE_PDU_DISPLAY_NAME,
                string.Empty);
            var responsePDUCell = this.connectionCheckTreeView[ValueColumnIndex, row];
            responsePDUCell.Value =
                Common.ECUDiagnostics.Base.ValuesFormater.FormatBytefieldAsString(connectionCheck.ResponsePDU);
            this.connectionCheckTreeView[DescriptionColumnIndex, row].Tag =
                ImageGraphics.PROPERTY_ACTIVE_LOGICAL_LINK_CONNECTION_CHECK_SERVICE_CONNECTION_CHECK_RESPONSE_PDU_DESCRIPTION;

            return responsePDUCell;
        }

        /// <summary>
        /// Reset action for the response PDU cell, following the request PDU one.
        /// </summary>
        private Action CreateResponsePDUResetAction(DataGridViewCell responsePDUCell,
            IConnectionCheckSettings connectionCheck)
        {
            return () =>
            {
                responsePDUCell.Value =
                    Common.ECUDiagnostics.Base.ValuesFormater.FormatBytefieldAsString(connectionCheck.ResponsePDU);
                CreateActionForCommonResetActions(responsePDUCell)();
            };
        }

        /// <summary>
        /// Builds the semantic combo box from the link's supported semantics, sorted. A stored
        /// semantic outside that set is still added as an item so the cell can show it, and the
        /// cell gets an error text.
        /// </summary>
        private DataGridViewCell CreateSemanticCell(DataGridTreeViewNodeCollection collection, int row,
            IConnectionCheckSettings connectionCheck, HashSet<string> semantics)
        {
            var semanticNotInList = !semantics.Contains(connectionCheck.ServiceSemantic);

            var strippedSemantic = connectionCheck.ServiceSemantic;

            collection.Add(ImageGraphics.PROPERTY_ACTIVE_LOGICAL_LINK_CONNECTION_CHECK_SERVICE_CONNECTION_CHECK_SEMANTIC_DISPLAY_NAME,
                strippedSemantic);

            var semanticCell = new DataGridViewComboBoxCell();
            connectionCheckTreeView[ValueColumnIndex, row] = semanticCell;
            semanticCell.FlatStyle = FlatStyle.Flat;
            semanticCell.Sorted = true;

            var boxFont = semanticCell.Style.Font ?? Control.DefaultFont;
            var max = 0;

            // The extra item is added after the supported ones, and sorting places it among them.
            semanticCell.Items.AddRange(semantics.ToArray());
            if (semanticNotInList)
            {
                semanticCell.Items.Add(strippedSemantic);
                max = TextRenderer.MeasureText(strippedSemantic, boxFont).Width;
            }

            semanticCell.ErrorText = semanticNotInList
                ? ImageGraphics.CONNECTION_CHECK_NOT_AVAILABLE_SEMANTIC
                : string.Empty;

            // Concat adds the width of the extra item, 0 when there is none, so Max never runs on
            // an empty sequence and the width covers every item.
            max = semantics.Select(semantic => TextRenderer.MeasureText(semantic, boxFont).Width).Concat(new[] { max }).Max();

            semanticCell.DropDownWidth = max;

            semanticCell.Value = strippedSemantic;
            connectionCheckTreeView[DescriptionColumnIndex, row].Tag =
                ImageGraphics.PROPERTY_ACTIVE_LOGICAL_LINK_CONNECTION_CHECK_SERVICE_CONNECTION_CHECK_SEMANTIC_DESCRIPTION;

            return semanticCell;
        }

        /// <summary>
        /// Reset action for the semantic cell: shows the stored semantic and re-runs the cell's
        /// handler, which stores it again and updates the error text.
        /// </summary>
        private Action CreateSemanticResetAction(DataGridViewCell semanticCell, IConnectionCheckSettings connectionCheck)
        {
            return () =>
            {
                var resetValue = connectionCheck.ServiceSemantic;
                semanticCell.Value = resetValue;
                CreateActionForCommonResetActions(semanticCell)();
            };
        }

        /// <summary>
        /// Reset action for the behavior cell: shows the stored behavior's display name and re-runs
        /// its handler, which resets the lock state and contents of the semantic and PDU cells.
        /// </summary>
        private Action CreateServiceBehaviorResetAction(DataGridViewCell serviceTypeComboBoxCell,
            IConnectionCheckSettings connectionCheck)
        {
            return () =>
            {
                serviceTypeComboBoxCell.Value = connectionCheck.ServiceConnectionCheckBehavior.GetDisplayNameForEnumValue();
                CreateActionForCommonResetActions(serviceTypeComboBoxCell)();
            };
        }

        /// <summary>
        /// Builds every row of one link in fixed order: connection check group, cyclic check,
        /// optional start unplugged, tester present settings group, security access and reset
        /// button. Each step takes the last used row and returns its own last row, and the reset
        /// actions collected along the way go into the one list given to the reset button. Trace
        /// for a link on row 5 with start unplugged off: start comm 7, tester present 8, cyclic 9,
        /// settings group 10 with rows 11 to 14, security access 15, reset 16.
        /// </summary>
        private int CreateSubEntriesForLogicalLinkNode(DataGridTreeViewNode logicalLinkNode,
            PmECUDiagnostics2ActiveLogicalLink logicalLink, int row)
        {
            var actions = new List<System.Action>();
            var connectionCheckSettings = logicalLink.ConnectionCheckSettingsInternal;
            // Copied once, so the semantic items and the behavior handler's check use the
            // supported values as they were when the section was built.
            var semantics = new HashSet<string>(connectionCheckSettings.SupportedSemanticValues);

            row = CreateLogicalLinkConnectionCheckSettings(logicalLinkNode.Nodes, connectionCheckSettings, row,
                actions, logicalLink);

            // Created before its row because the cyclic handler built next needs it; it is placed
            // in the grid only if the start unplugged row is added.
            var logicalLinkStartUnpluggedCell = new DataGridViewDisableCheckboxCell();
            row = CreateLogicalLinkCyclicCheckNode(logicalLinkNode, connectionCheckSettings, row, actions, logicalLinkStartUnpluggedCell);
            row = CreateLogicalLinkStartUnpluggedNode(logicalLinkNode, logicalLinkStartUnpluggedCell,
                connectionCheckSettings, row, actions);

            row = CreateTesterPresentSettings(logicalLinkNode, connectionCheckSettings, row, actions, semantics);
            row = CreateLogicalLinkSecurityAccessHandlingNode(logicalLinkNode,
                logicalLink.ConnectionCheckSettingsInternal, row, actions);
            row = AddResetToLLNode(logicalLinkNode, row, connectionCheckSettings, actions);
            return row;
        }

        /// <summary>
        /// Adds the service behavior row with a combo box listing every
        /// ServiceConnectionCheckBehavior display name and showing the stored one; its handler is
        /// attached once the other settings cells exist.
        /// </summary>
        private DataGridViewCell CreateTesterPresentBehaviorCell(DataGridTreeViewNodeCollection collection, int row, IConnectionCheckSettings connectionCheck)
        {
            // create cells, column by column
            collection.Add(
                ImageGraphics.PROPERTY_ACTIVE_LOGICAL_LINK_CONNECTION_CHECK_SERVICE_CONNECTION_CHECK_BEHAVIOR_DISPLAY_NAME,
                connectionCheck.ServiceConnectionCheckBehavior.GetDisplayNameForEnumValue());

            var serviceTypeCell = new DataGridViewComboBoxCell();
            FillComboboxCell<ServiceConnectionCheckBehavior>(serviceTypeCell);
            serviceTypeCell.FlatStyle = FlatStyle.Flat;
            connectionCheckTreeView[ValueColumnIndex, row] = serviceTypeCell;
            serviceTypeCell.Value = connectionCheck.ServiceConnectionCheckBehavior.GetDisplayNameForEnumValue();
            connectionCheckTreeView[DescriptionColumnIndex, row].Tag =
                ImageGraphics.PROPERTY_ACTIVE_LOGICAL_LINK_CONNECTION_CHECK_SERVICE_CONNECTION_CHECK_BEHAVIOR_DESCRIPTION;

            return serviceTypeCell;
        }

        /// <summary>
        /// The settings category takes row + 1, so its four rows start at row + 2, which
        /// AddServiceSettings reaches by pre-incrementing the value passed to it.
        /// </summary>
        private int CreateTesterPresentSettings(DataGridTreeViewNode logicalLinkNode, IConnectionCheckSettings connectionCheck, int row, List<System.Action> resetActions, HashSet<string> semantics)
        {
            var testerPresentSettingsNode = this.CreateTesterPresentSettingsNode(logicalLinkNode.Nodes);
            row = AddServiceSettings(testerPresentSettingsNode, ++row, connectionCheck, resetActions, semantics);
            return row;
        }

        /// <summary>
        /// Category row for a link's tester present settings; its value cell is locked because it
        /// holds no setting.
        /// </summary>
        private DataGridTreeViewNode CreateTesterPresentSettingsNode(DataGridTreeViewNodeCollection colleciton)
        {
            var testerPresentNode = colleciton.Add(
                ImageGraphics.PROPERTY_ACTIVE_LOGICAL_LINK_TESTER_PRESENT_SETTINGS_CATEGORY, string.Empty);
            testerPresentNode.Cells[DescriptionColumnIndex].Tag =
                ImageGraphics.PROPERTY_ACTIVE_LOGICAL_LINK_TESTER_PRESENT_SETTINGS_CATEGORY_DESCRIPTION;
            testerPresentNode.Cells[ValueColumnIndex].ReadOnly = true;
            return testerPresentNode;
        }

        /// <summary>
        /// Expands each top-level node and adjusts its height, then replays the global handlers so
        /// that every dependent cell's lock state, markers and value follow the global settings.
        /// </summary>
        private void SetInitialState()
        {
            foreach (DataGridTreeViewNode node in this.connectionCheckTreeView.Nodes)
            {
                node.Expand();

                WorkaroundDataGridViewImageSizeBug(node);
            }

            this.createInitialState();
        }

        /// <summary>
        /// Start unplugged counts as enabled when the configured EnableStartUnplugged value is
        /// positive; a new adapter is created on each call.
        /// </summary>
        private bool StartUnpluggedEnabled()
        {
            var adapter = new Common.ECUDiagnostics.Base.UCDAccess.CmnDSConfigurationAdapter();
            return adapter.EnableStartUnplugged > 0;
        }

        /// <summary>
        /// Enabled only when the link-level value is positive and the general start unplugged
        /// option is enabled as well.
        /// </summary>
        private bool StartUnpluggedLogicalLinksEnabled()
        {
            var adapter = new Common.ECUDiagnostics.Base.UCDAccess.CmnDSConfigurationAdapter();
            return (adapter.EnableStartUnpluggedForLogicalLinks > 0) && StartUnpluggedEnabled();
        }

        /// <summary>
        /// Recomputes three markers on a link's start comm cell from the link's StartComm and the
        /// tester present flags. The first warning shows when start comm execution is off but the
        /// StartComm has an operation. The second shows when StartComm suppresses the positive
        /// response and tester present is off globally or for this link. The information marker
        /// shows whenever StartComm suppresses the positive response. Example: suppression on,
        /// global tester present on, link tester present off gives the second warning and the
        /// information. A link without a StartComm gets none of them.
        /// </summary>
        private void UpdateStartCommWarnings(DataGridViewDisableCheckboxCell logicalLinkExecuteStartCommcheckBoxCell,
            IConnectionCheckSettings connectionCheck)
        {
            var logicalLink = connectionCheck.LogicalLink;
            var suppressPositiveResponse = logicalLink.StartComm != null && logicalLink.StartComm.SuppressPositiveResponse;

            if (!connectionCheck.ExecuteStartcomm && logicalLink.StartComm != null && logicalLink.StartComm.HasOperation)
            {
                logicalLinkExecuteStartCommcheckBoxCell.AddWarning(
                    ImageGraphics.CONNECTION_CHECK_CONTROL_HAS_OPERATION_LOGICAL_LINK_WARNING_TEXT);
            }
            else
            {
                logicalLinkExecuteStartCommcheckBoxCell.RemoveWarnings(
                    ImageGraphics.CONNECTION_CHECK_CONTROL_HAS_OPERATION_LOGICAL_LINK_WARNING_TEXT);
            }

            if (suppressPositiveResponse && (!globalConnectionCheckSettings.ExecuteTesterPresentEnabled ||
                                             !connectionCheck.ExecuteTesterPresent))
            {
                logicalLinkExecuteStartCommcheckBoxCell.AddWarning(
                    ImageGraphics.CONNECTION_CHECK_CONTROL_SUPPRESS_POSITIVE_RESPONSE_WARNING_TEXT);
            }
            else
            {
                logicalLinkExecuteStartCommcheckBoxCell.RemoveWarnings(
                    ImageGraphics.CONNECTION_CHECK_CONTROL_SUPPRESS_POSITIVE_RESPONSE_WARNING_TEXT);
            }

            if (suppressPositiveResponse)
            {
                logicalLinkExecuteStartCommcheckBoxCell.AddInformation(
                    ImageGraphics.CONNECTION_CHECK_CONTROL_SUPPRESS_POSITIVE_RESPONE_INFO_TEXT);
            }
            else
            {
                logicalLinkExecuteStartCommcheckBoxCell.RemoveInformation(
                    ImageGraphics.CONNECTION_CHECK_CONTROL_SUPPRESS_POSITIVE_RESPONE_INFO_TEXT);
            }

            logicalLinkExecuteStartCommcheckBoxCell.DataGridView.InvalidateRow(logicalLinkExecuteStartCommcheckBoxCell.RowIndex);
        }

        /// <summary>
        /// Grows the node's row one pixel at a time, at most ten times, while the first cell's
        /// content bounds are lower than the base variant icon, so that the node image fits. A node
        /// without cells is left as it is.
        /// </summary>
        private void WorkaroundDataGridViewImageSizeBug(DataGridTreeViewNode node)
        {
            var max = 10;

            while (max > 0 && node.Cells.Count > 0 && node.Cells[0].GetContentBounds(node.Index).Height < ImageGraphics.ECUBaseVariant.Height)
            {
                node.Height += 1;
                max--;
            }
        }
    }
}
