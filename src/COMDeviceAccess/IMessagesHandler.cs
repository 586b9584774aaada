using System.Collections.Generic;
using torneTec.Common.MessageHandler;
using System.Runtime.InteropServices;

namespace torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess
{
    /// <summary>
    /// Handler for messages. Layer between *Message class and torneTec.Common.MessageHandler message classes.
    /// </summary>
    public interface IMessagesHandler
    {
        /// <summary>
        /// Gets a value indicating whether error messages should be suppressed.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if error messages should be suppressed; otherwise, <c>false</c>.
        /// </value>
        bool SuppressErrorMessages { get; }

        /// <summary>
        /// Shows error messages sent by the Device.
        /// </summary>
        void ShowDeviceErrorMessages();

        /// <summary>
        /// Suppresses the error messages sent by the Device.
        /// </summary>
        void SuppressDeviceErrorMessages();

        /// <summary>
        /// Use this function to show a message dialog using the torneTec MessageHandler.
        /// </summary>
        /// <param name="message">Instance of the IMessage class containing the detailed information needed.</param>
        /// <returns>The message data.</returns>
        IMessage ShowMessageHandlerMessage(BaseMessage message);

        /// <summary>
        /// Use this function to show a message dialog using the torneTec MessageHandler.
        /// </summary>
        /// <param name="messageCode">The message code.</param>
        /// <param name="severity">The severity.</param>
        /// <param name="dialogFormat">The dialog format.</param>
        /// <param name="parameterListItems">The parameter list items.</param>
        /// <param name="parent">The parent.</param>
        /// <returns>
        /// The returned IMessage instance.
        /// </returns>
        IMessage ShowMessageHandlerMessage(int messageCode, Severity severity, DialogFormat dialogFormat, IList<IParameterListItem> parameterListItems, IMessage parent);

        /// <summary>
        /// Use this function to log a message via torneTec MessageHandler functionality ( <see cref="IMessage"/>).
        /// </summary>
        /// <param name="message">Instance of the <see cref="IMessage"/> object containing the detailed message information..</param>
        /// <returns>
        /// The returned <see cref="IMessage"/> object.
        /// </returns>
        IMessage LogMessageHandlerMessage(BaseMessage message);

        /// <summary>
        /// Use this function to log a message via torneTec MessageHandler functionality ( <see cref="IMessage"/>).
        /// </summary>
        /// <param name="message">Instance of the <see cref="IMessage"/> object containing the detailed message information..</param>
        /// <param name="severity">severity</param>
        /// <returns>
        /// The returned <see cref="IMessage"/> object.
        /// </returns>
        IMessage LogMessageHandlerMessage(BaseMessage message, Severity severity);

        /// <summary>
        /// Use this function to log a message via torneTec MessageHandler functionality ( <see cref="IMessage"/>) with parameters)
        /// and retrieve the string of the message generated.
        /// </summary>
        /// <param name="message">Instance of the <see cref="IMessage"/> object containing the detailed message information..</param>
        /// <returns>
        /// The message text.
        /// </returns>
        string LogMessageHandlerMessageAndGetText(BaseMessage message);

        /// <summary>
        /// Use this function to log a message via torneTec MessageHandler functionality ( <see cref="IMessage"/>) and severity
        /// and retrieve the string of the message generated.
        /// </summary>
        /// <param name="message">Instance of the <see cref="IMessage"/> object containing the detailed message information..</param>
        /// <param name="severity">severity</param>
        /// <returns>
        /// The message text.
        /// </returns>
        string LogMessageHandlerMessageAndGetText(BaseMessage message, Severity severity);

        /// <summary>
        /// Use this function to handle COM exceptions.
        /// </summary>
        /// <param name="ex">The exc.</param>
        /// <param name="functionName">Name of the function.</param>
        void HandleCOMException(System.Runtime.InteropServices.COMException ex, string functionName);
    }
}
