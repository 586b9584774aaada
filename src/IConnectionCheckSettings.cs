using System.Collections.Generic;
using torneTec.Common.InterfaceDefinitions.DiagnosticInterfacesLib;

namespace torneTec.PlatformObjects.ECUDiagnostics2
{
    /// <summary>
    /// Interface for connection check settings
    /// </summary>
    public interface IConnectionCheckSettings
    {
        /// <summary>
        /// Occurs when the cyclic connection state check behavior changes.
        /// </summary>
        event OnConnectionCheckChanged CyclicStateCheckChanged;

        /// <summary>
        /// Occurs when the service connection check behavior changes.
        /// </summary>
        event OnConnectionCheckChanged ServiceConnectionCheckChanged;

        /// <summary>
        /// Occurs when the start comm behavior changes.
        /// </summary>
        event OnConnectionCheckChanged StartCommConnectionCheckChanged;

        /// <summary>
        /// Occurs when the start unplugged behavior changes.
        /// </summary>
        event OnConnectionCheckChanged StartUnpluggedChanged;

        /// <summary>
        /// Gets or sets a value indicating whether to execute a cyclic connection state check.
        /// </summary>
        /// <value>
        ///   <c>true</c> if cyclic state check should perform connection check; otherwise, <c>false</c>.
        /// </value>
        bool ExecuteCyclicConnectionStateCheck { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to execute start comm.
        /// </summary>
        /// <value>
        /// <c>true</c> if start comm should be performed before service check; otherwise, <c>false</c>.
        /// </value>
        bool ExecuteStartcomm { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether connection test should be executed by tester present.
        /// </summary>
        /// <value>
        /// <c>true</c> if tester present should be used to execute connection test; otherwise, <c>false</c>.
        /// </value>
        bool ExecuteTesterPresent { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="PmECUDiagnostics2ActiveLogicalLink"/> used to determine the DiagComm.
        /// </summary>
        /// <value>
        /// The <see cref="PmECUDiagnostics2ActiveLogicalLink"/> to determine the DiagComm to use.
        /// </value>
        PmECUDiagnostics2ActiveLogicalLink LogicalLink { get; set; }

        /// <summary>
        /// Gets or sets the request PDU used for service connection check.
        /// </summary>
        /// <value>
        /// The request PDU.
        /// </value>
        int[] RequestPDU { get; set; }

        /// <summary>
        /// Gets or sets the response PDU used for service connection check.
        /// </summary>
        /// <value>
        /// The response PDU.
        /// </value>
        int[] ResponsePDU { get; set; }

        /// <summary>
        /// Gets or sets the security access execution behavior.
        /// </summary>
        /// <value>
        /// The security access execution behavior.
        /// </value>
        SecurityAccessExecutionBehavior SecurityAccessExecutionBehavior { get; set; }

        /// <summary>
        /// Gets or sets the service connection check behavior.
        /// </summary>
        /// <value>
        /// The service connection check behavior.
        /// </value>
        ServiceConnectionCheckBehavior ServiceConnectionCheckBehavior { get; set; }

        /// <summary>
        /// Gets or sets the service semantic.
        /// </summary>
        /// <value>
        /// The service semantic.
        /// </value>
        string ServiceSemantic { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance should start unplugged.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance should start unplugged; otherwise, <c>false</c>.
        /// </value>
        bool StartUnplugged { get; set; }

        /// <summary>
        /// Gets the supported semantics, which can be used in connection with an ODX MST diagnostics service.
        /// </summary>
        IEnumerable<string> SupportedSemanticValues { get; }

        /// <summary>
        /// Returns the settings as an IConnectionCheckData, the same type SetValuesFromData
        /// accepts, so a returned object can be handed back to it.
        /// </summary>
        IConnectionCheckData GetConnectionCheckData();

        /// <summary>
        /// Returns nothing, so any values it obtains must be kept on the instance rather than given
        /// to the caller.
        /// </summary>
        void GetSerializedValues();

        /// <summary>
        /// Takes no arguments, so the values it applies come from the instance itself.
        /// </summary>
        void ResetToDefault();

        /// <summary>
        /// Takes an IConnectionCheckData such as one returned by GetConnectionCheckData.
        /// </summary>
        void SetValuesFromData(IConnectionCheckData connectionCheckData);
    }
}
