/*
 * Runs a transformer through java.exe as a separate, windowless process, with the ODX_DB folder as
 * input and BIN_DB as the output name. StartTransformator deletes old output, builds the java
 * command line from configuration, starts the process and hooks its stdout, stderr and exit. The
 * handlers append lines to OutputText, set the success flag when a marker line appears, and raise
 * OutputHandler and Exited on the process's threads. StartTransformatorWithoutEvenets wraps this
 * in a blocking wait on the flags, KillProcess stops the last started process, and the static
 * RemoveBinaryFolder deletes the output of a configured project.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using torneTec.Common.ECUDiagnostics.Base;
using torneTec.Common.ECUDiagnostics.Base.UCDAccess;
using torneTec.MessageHandlerWrapper.Interfaces;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Messages;

namespace torneTec.PlatformObjects.ECUDiagnostics2.Controls.DatabaseFilesControl
{
    public class TransformatorAdapter
    {
        /// <summary>
        /// Poll interval, in milliseconds, used while waiting for the process to exit.
        /// </summary>
        private const int Timeout = 10;
        /// <summary>
        /// The last started process; KillProcess acts on it, and each StartTransformator call
        /// replaces it.
        /// </summary>
        private Process process;
        /// <summary>
        /// Set by OnOutputHandler on a process output thread when the success marker appears; read
        /// by StartTransformatorWithoutEvenets and by the public property.
        /// </summary>
        private bool transformationSuccessful;
        /// <summary>
        /// Set by OnProcessExited; the blocking start polls it.
        /// </summary>
        private bool transformatorExited;
        /// <summary>
        /// All output lines joined, each prefixed by "\n", so non-empty text starts with a newline;
        /// it is never cleared between runs.
        /// </summary>
        private string outputText = string.Empty;

        public TransformatorAdapter(IMessageHandlerWrapper messagesHandler)
        {
            // Used to log folder deletion errors and to display start failures.
            DiagnosticsMessageHandler = messagesHandler;
        }

        public event EventHandler Exited;
        /// <summary>
        /// Receives every stdout and stderr line, including the null Data that marks the end of a
        /// stream.
        /// </summary>
        public event DataReceivedEventHandler OutputHandler;

        public string OutputText
        {
            get
            {
                return this.outputText;
            }
        }

        public bool TransformationSuccessful
        {
            get { return this.transformationSuccessful; }
            // The public setter lets callers reset the flag between runs of StartTransformator;
            // only the blocking variant resets it itself.
            set { this.transformationSuccessful = value; }
        }

        protected IMessageHandlerWrapper DiagnosticsMessageHandler
        {
            get;
            set;
        }

        /// <summary>
        /// Deletes BIN_DB in the configured database project folder. Returns true when the folder
        /// was deleted or when no project folder is configured (null or empty). Returns false after
        /// logging a message when the folder is missing or an I/O error occurs.
        /// </summary>
        public static bool RemoveBinaryFolder(IDeviceConfigurationAccess deviceConfigurationAccess, IMessageHandlerWrapper messageHandlerWrapper)
        {
            string linkedDBFolder;
            deviceConfigurationAccess.GetDBProjectFolder(out linkedDBFolder);
            if (!string.IsNullOrEmpty(linkedDBFolder))
            {
                try
                {
                    Directory.Delete(Path.Combine(linkedDBFolder, "BIN_DB"), true);
                    return true;
                }
                catch (DirectoryNotFoundException)
                {
                   // DirectoryNotFoundException derives from IOException, so this catch must stay
                   // ahead of the IOException one, or a missing folder would be reported as a
                   // deletion error.
                   IDS_DB_FOLDER_NOT_FOUND message = new IDS_DB_FOLDER_NOT_FOUND();
                   messageHandlerWrapper.LogMessage(message);
                }
                catch (IOException ex)
                {
                    IDS_ERROR_BY_DELETING_BIN_FOLDER message = new IDS_ERROR_BY_DELETING_BIN_FOLDER(ex.Message);
                    messageHandlerWrapper.LogMessage(message);
                }

                return false;
            }

            return true;
        }

        public void KillProcess()
        {
            // Does nothing before the first start.
            if (this.process != null)
            {
                try
                {
                    // kill the process.
                    this.process.Kill();
                    // Waits up to 5 s for the kill to take effect; the catches below swallow cases
                    // such as a process that has already exited.
                    this.process.WaitForExit(5000);
                }
                catch (InvalidOperationException)
                {
                    //expected exception
                }
                catch (Win32Exception)
                {
                    //expected exception
                }
                catch (NotSupportedException)
                {
                    //expected exception
                }
            }
        }

        /// <summary>
        /// Starts the transformer asynchronously and returns once it is running: true on start,
        /// false after displaying a message. Completion is reported through Exited, output through
        /// OutputHandler and OutputText, and success through TransformationSuccessful.
        /// </summary>
        public bool StartTransformator(string databasePath, OdxVersionType odxVersion)
        {
            var binPath = Path.Combine(databasePath, "BIN_DB");
            var odxPath = Path.Combine(databasePath, "ODX_DB");

            string odxTransformatorPath = null;
            string odxTransformatorFile = null;

            // Only the two listed versions set a folder and a file name; for any other value both
            // stay null, and the Path.Combine calls below throw ArgumentNullException.
            switch (odxVersion)
            {
                case OdxVersionType.OdxVersion201:
                    odxTransformatorPath = "Transformator201";
                    odxTransformatorFile = "Trafo201.exe";
                    break;
                case OdxVersionType.OdxVersion220:
                    odxTransformatorPath = "Transformator220";
                    odxTransformatorFile = "Trafo220.exe";
                    break;
            }

            // Old binary output is removed first; failures are logged and the run continues
            // anyway.
            if (Directory.Exists(binPath))
            {
                try
                {
                    Directory.Delete(binPath, true);
                }
                catch (IOException exception)
                {
                    IDS_ERROR_BY_DELETING_THE_BIN_PROJECT message = new IDS_ERROR_BY_DELETING_THE_BIN_PROJECT(exception.Message);
                    this.DiagnosticsMessageHandler.LogMessage(message);
                }
                catch (UnauthorizedAccessException exception)
                {
                    IDS_ERROR_BY_DELETING_THE_BIN_PROJECT message = new IDS_ERROR_BY_DELETING_THE_BIN_PROJECT(exception.Message);
                    this.DiagnosticsMessageHandler.LogMessage(message);
                }
            }

            ICmnDSConfigurationAdapter cmnDSConfigurationAdapter = new CmnDSConfigurationAdapter();
            string transformatorPath = cmnDSConfigurationAdapter.ExecutablePath;
            // Example: with ExecutablePath C:\Tools and version 2.2.0 this gives
            // C:\Tools\Diagnostic202\Transformator220\Trafo220.exe, which is passed to java as the
            // -jar file.
            string command = Path.Combine(transformatorPath, "Diagnostic202", odxTransformatorPath, odxTransformatorFile);

            // add class path params
            string classPath = Path.Combine(transformatorPath, "Diagnostic202", odxTransformatorPath, "*");

            // get java version
            string version = cmnDSConfigurationAdapter.TransformatorJavaVersion64Bit;
            // Resolved against the current working directory of this process, not against
            // ExecutablePath, so Java\version\bin\java.exe must exist under whatever directory is
            // current.
            string javaCommand = Path.GetFullPath(Path.Combine("Java", version, "bin", "java.exe"));

            // empty the parameters
            var arguments = new List<string>();

            // select server version of java executable
            int useServerJVM = 0;
            // A 64-bit process always adds -server; a 32-bit one uses the configured value, and
            // only the value 1 adds it.
            if (!Helper.Is64BitProcess)
            {
                useServerJVM = cmnDSConfigurationAdapter.TransformatorUseServerJVM;
            }
            else
            {
                useServerJVM = 1;
            }

            if (useServerJVM == 1)
            {
                arguments.Add("-server");
            }

            // jar file param
            arguments.Add("-jar");
            // add java file
            arguments.Add(command);

            // class path param
            arguments.Add("-classpath");
            // add class path
            arguments.Add(classPath);
            // Everything after the jar path goes to the transformer: the output name BIN_DB,
            // ODX_DB as input path and databasePath as output path.
            arguments.Add("-c");
            arguments.Add("-name");
            arguments.Add("BIN_DB");
            arguments.Add("-inPath");
            arguments.Add(odxPath);
            arguments.Add("-outPath");
            arguments.Add(databasePath);
            arguments.Add("-genVIS");

            // transformator is caused to create internal settings file on some machines -> set launch directory
            string workingDirectory = Path.Combine(transformatorPath, "Diagnostic202", odxTransformatorPath);

            // execute transformator.
            this.process = new Process
            {
                StartInfo = 
                {
                    FileName = javaCommand,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    WorkingDirectory = workingDirectory,
                    UseShellExecute = false,
                    CreateNoWindow = true
                }
            };
            // Each argument is quoted and prefixed by a space, so paths with spaces stay single
            // arguments; for example "-jar" and C:\A B\t.exe become "-jar" "C:\A B\t.exe" with a
            // leading space.
            foreach (var argument in arguments)
            {
                this.process.StartInfo.Arguments += " \"" + argument + "\"";
            }
           
            // Both streams go to the same handler, so stdout and stderr lines mix in OutputText in
            // the order they arrive.
            this.process.OutputDataReceived += this.OnOutputHandler;
            this.process.ErrorDataReceived += this.OnOutputHandler;
            this.process.Exited += this.OnProcessExited;
            // Needed for Exited to be raised; the handlers are attached before Start so that no
            // event is missed.
            this.process.EnableRaisingEvents = true;

            try
            {
                // start logging
                if (!this.process.Start())
                {
                    IDS_TRANSFORMATOR_CAN_NOT_BE_STARTED message = new IDS_TRANSFORMATOR_CAN_NOT_BE_STARTED(string.Empty);
                    this.DiagnosticsMessageHandler.DisplayMessage(message);
                    return false;
                }
            }
            catch (InvalidOperationException ex)
            {
                IDS_TRANSFORMATOR_CAN_NOT_BE_STARTED message = new IDS_TRANSFORMATOR_CAN_NOT_BE_STARTED(ex.Message);
                this.DiagnosticsMessageHandler.DisplayMessage(message);
                return false;
            }
            catch (Win32Exception ex)
            {
                IDS_TRANSFORMATOR_CAN_NOT_BE_STARTED message = new IDS_TRANSFORMATOR_CAN_NOT_BE_STARTED(ex.Message);
                this.DiagnosticsMessageHandler.DisplayMessage(message);
                return false;
            }

            // Asynchronous reading can only begin after Start; until these calls run, no
            // OutputDataReceived or ErrorDataReceived events arrive.
            this.process.BeginOutputReadLine();
            this.process.BeginErrorReadLine();

            return true;
        }

        /// <summary>
        /// Runs the transformer and blocks the calling thread until it exits, then returns whether
        /// the success marker was seen. The flags are reset first because the handlers only ever
        /// set them to true.
        /// </summary>
        public bool StartTransformatorWithoutEvenets(string databasePath, OdxVersionType odxVersion)
        {
            this.transformatorExited = false;
            this.transformationSuccessful = false;
            if (!this.StartTransformator(databasePath, odxVersion))
            {
                return false;
            }

            // Loops until OnProcessExited has run, blocking for 10 ms per pass; it returns only
            // after the exit event.
            while (!this.transformatorExited)
            {
                // add some micro delay
                Thread.CurrentThread.Join(TransformatorAdapter.Timeout);
            }

            // The exit event can arrive before the last redirected lines are handled, so the
            // success flag gets up to 100 checks 100 ms apart, about 10 s, before false is
            // returned.
            for (int i = 0; i < 100; i++)
            {
                if (this.transformationSuccessful)
                {
                    break;
                }

                // add some delay to wait for process can handle this
                Thread.CurrentThread.Join(100);
            }

            return this.transformationSuccessful;
        }

        /// <summary>
        /// Handles an output line of the transformator process, collects it
        /// and forwards it to the OutputHandler event
        /// </summary>
        private void OnOutputHandler(object sendingProcess, DataReceivedEventArgs outLine)
        {
            // Null Data marks the end of a stream and empty lines carry nothing, so neither is
            // collected, but both are still passed on below.
            if (!string.IsNullOrEmpty(outLine.Data))
            {
                // The marker may appear on stdout or stderr; once set, the flag is not cleared
                // here.
                if (outLine.Data.Contains("Transformator successful!")) 
                {
                    transformationSuccessful = true;
                }

                this.outputText += "\n" + outLine.Data;
            }

            if (this.OutputHandler != null)
            {
                this.OutputHandler.Invoke(sendingProcess, outLine);
            }
        }

        private void OnProcessExited(object sender, EventArgs e)
        {
            if (this.Exited != null)
            {
                // Subscribers run before the flag is set, so a blocking
                // StartTransformatorWithoutEvenets resumes only after they return.
                this.Exited.Invoke(sender, e);
            }

            this.transformatorExited = true;
        }
    }
}
