// Stand-in for the host's message handler (torneTec.Common.MessageHandler) and its wrapper
// (torneTec.MessageHandlerWrapper): messages format their text from their parameters, and the wrapper
// records every message it displays or logs instead of showing a dialog.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using torneTec.MessageHandlerWrapper.Interfaces;

namespace torneTec.Common.MessageHandler
{
    public enum Severity { Debug, Info, Information, Warning, Error, Critical, Technical, Nontechnical }

    public enum DialogFormat { None, CarriageReturns, MessageBox, OkCancel, YesNo, ResourceLookupMessage, ShowModeless, Suppress, System, SystemExtended }

    public enum DialogResultCode { OK, Cancel, Yes, No, DrcCanceled }

    public interface IMessage
    {
        string GetMessageText();
    }

    /// <summary>A parameter of a message given by its code.</summary>
    public interface IParameterListItem { }

    /// <summary>A message of the catalogue: its text is its name in words followed by its parameters.</summary>
    public class BaseMessage : IMessage
    {
        private readonly List<object> parameters = new List<object>();

        public BaseMessage(Severity severity)
        {
            Severity = severity;
        }

        public Severity Severity { get; set; }

        public string ModuleName { get; set; }

        public int MainModuleNumber { get; set; }

        public int SubModuleNumber { get; set; }

        public int MessageCode { get; set; }

        public DialogFormat DialogFormat { get; set; }

        public IList<object> Parameters => parameters;

        public List<BaseMessage> ChildMessages { get; } = new List<BaseMessage>();

        public void AddParameter(object parameter)
        {
            parameters.Add(parameter);
        }

        public virtual string GetMessageText()
        {
            string name = GetType().Name;
            if (name.StartsWith("IDS_", StringComparison.Ordinal))
            {
                name = name.Substring(4);
            }

            string words = CultureInfo.InvariantCulture.TextInfo.ToTitleCase(name.Replace('_', ' ').ToLowerInvariant());
            return parameters.Count == 0 ? words : words + ": " + string.Join(", ", parameters.Select(p => Convert.ToString(p, CultureInfo.InvariantCulture)));
        }

        public override string ToString() => GetMessageText();
    }

    /// <summary>A message built from a device error that stands on the host's message stack.</summary>
    public class StackMessage : BaseMessage
    {
        private readonly string text;

        public StackMessage(string text) : base(Severity.Error)
        {
            this.text = text;
        }

        public override string GetMessageText() => text;
    }
}

namespace torneTec.MessageHandlerWrapper.Interfaces
{
    using torneTec.Common.MessageHandler;

    /// <summary>What the wrapper did with a message.</summary>
    public class MessageResult
    {
        public MessageResult(IMessage message, DialogResultCode dialogResultCode)
        {
            Message = message;
            DialogResultCode = dialogResultCode;
        }

        public IMessage Message { get; }

        public string Text => Message.GetMessageText();

        public DialogResultCode DialogResultCode { get; }
    }

    public interface IMessageStackHandler
    {
        void HandleCOMException(COMException exception, string functionName);

        int GetMessageStackIdFromCustomHresult(int hresult);

        IMessage GetMessageFromStack(int messageStackId);

        IMessage GetMessageFromCOMException(COMException exception);
    }

    public interface IMessageHandlerWrapper
    {
        IMessageStackHandler MessageStackHandler { get; }

        bool ContainsChildMessages { get; }

        MessageResult DisplayMessage(BaseMessage message);

        MessageResult LogMessage(BaseMessage message);

        MessageResult LogMessage(BaseMessage message, IMessage innerMessage);

        void AddChildMessage(BaseMessage message);

        MessageResult DisplayMessageTree(BaseMessage message);

        MessageResult LogMessageTree(BaseMessage message);

        IDisposable CreateContext(BaseMessage message);
    }
}

namespace torneTec.MessageHandlerWrapper
{
    using torneTec.Common.MessageHandler;

    public class MessageHandlerWrapperFactory
    {
        public IMessageHandlerWrapper Create(int mainModuleNumber, int subModuleNumber, Func<string> sourceName)
        {
            return new RecordingMessageHandlerWrapper(sourceName);
        }
    }

    /// <summary>
    /// Records the messages instead of showing them. A displayed message that asks the user is answered with
    /// <see cref="Answer"/>.
    /// </summary>
    public class RecordingMessageHandlerWrapper : IMessageHandlerWrapper, IMessageStackHandler
    {
        private readonly Func<string> sourceName;
        private readonly List<BaseMessage> children = new List<BaseMessage>();
        private readonly Stack<BaseMessage> contexts = new Stack<BaseMessage>();

        public RecordingMessageHandlerWrapper(Func<string> sourceName)
        {
            this.sourceName = sourceName;
        }

        /// <summary>The answer to a displayed message; the host's default button.</summary>
        public static DialogResultCode Answer { get; set; } = DialogResultCode.OK;

        /// <summary>Every message displayed or logged, across all wrappers, oldest first.</summary>
        public static List<BaseMessage> Recorded { get; } = new List<BaseMessage>();

        public IMessageStackHandler MessageStackHandler => this;

        public bool ContainsChildMessages => children.Count > 0;

        public MessageResult DisplayMessage(BaseMessage message) => Record(message, AnswerTo(message));

        public MessageResult LogMessage(BaseMessage message) => Record(message, DialogResultCode.OK);

        public MessageResult LogMessage(BaseMessage message, IMessage innerMessage)
        {
            if (innerMessage is BaseMessage inner)
            {
                message.ChildMessages.Add(inner);
            }

            return Record(message, DialogResultCode.OK);
        }

        public void AddChildMessage(BaseMessage message) => children.Add(message);

        public MessageResult DisplayMessageTree(BaseMessage message) => Record(TakeChildren(message), AnswerTo(message));

        public MessageResult LogMessageTree(BaseMessage message) => Record(TakeChildren(message), DialogResultCode.OK);

        public IDisposable CreateContext(BaseMessage message)
        {
            contexts.Push(message);
            return new Context(this);
        }

        public void HandleCOMException(COMException exception, string functionName)
        {
            var message = new StackMessage(functionName + ": " + exception.Message);
            Record(message, DialogResultCode.OK);
        }

        public int GetMessageStackIdFromCustomHresult(int hresult) => hresult;

        public IMessage GetMessageFromStack(int messageStackId) => new StackMessage(string.Format(CultureInfo.InvariantCulture, "Device error 0x{0:X8}", messageStackId));

        public IMessage GetMessageFromCOMException(COMException exception) => exception == null ? null : new StackMessage(exception.Message);

        /// <summary>Gets <see cref="Answer"/> as the message's buttons give it: a yes/no question takes OK as yes, Cancel as no.</summary>
        private static DialogResultCode AnswerTo(BaseMessage message) => message.DialogFormat != DialogFormat.YesNo ? Answer
            : Answer == DialogResultCode.OK ? DialogResultCode.Yes : Answer == DialogResultCode.Cancel ? DialogResultCode.No : Answer;

        private BaseMessage TakeChildren(BaseMessage message)
        {
            message.ChildMessages.AddRange(children);
            children.Clear();
            return message;
        }

        private MessageResult Record(BaseMessage message, DialogResultCode answer)
        {
            if (contexts.Count > 0)
            {
                contexts.Peek().ChildMessages.Add(message);
            }
            else
            {
                lock (Recorded)
                {
                    Recorded.Add(message);
                }
            }

            Console.Error.WriteLine("[{0}] {1}: {2}", sourceName?.Invoke(), message.Severity, message.GetMessageText());
            return new MessageResult(message, answer);
        }

        private sealed class Context : IDisposable
        {
            private readonly RecordingMessageHandlerWrapper owner;

            public Context(RecordingMessageHandlerWrapper owner)
            {
                this.owner = owner;
            }

            public void Dispose()
            {
                BaseMessage message = owner.contexts.Pop();
                if (message.ChildMessages.Count > 0)
                {
                    owner.Record(message, DialogResultCode.OK);
                }
            }
        }
    }
}
