// Stand-in for the host's diagnostics settings and ODX template catalogue (torneTec.Common.ECUDiagnostics.Base.UCDAccess,
// .OdxTemplates): settings are plain values kept for the session; templates are read from template folders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Linq;
using torneTec.Common.MessageHandler;
using torneTec.MessageHandlerWrapper.Interfaces;

namespace torneTec.Common.ECUDiagnostics.Base.UCDAccess
{
    /// <summary>The host's diagnostics settings.</summary>
    public interface ICmnDSConfigurationAdapter
    {
        int AllowPartialPDX { get; }

        int CheckComparamSpec { get; }

        int ShowEthernetInterfaces { get; }

        int EnableStartUnpluggedForLogicalLinks { get; }

        string ExecutablePath { get; }

        string OptionsString { get; }

        string TransformatorJavaVersion64Bit { get; }

        int TransformatorUseServerJVM { get; }

        int DatabaseFilesControlShowRemovedFiles { get; set; }

        int DatabaseFilesControlSortingColumnIndex { get; set; }

        int DatabaseFilesControlSortingType { get; set; }

        /// <summary>Protocols (their numbers, separated by commas) whose tester present follows KWP 2000.</summary>
        string KWPLikeProtocolsList { get; }

        string OBDLikeProtocolsList { get; }

        int ConnectionCheckKWPExecuteStartCommDefault { get; }

        int ConnectionCheckKWPExecuteTPDefault { get; }

        int OBDConnectionCheckExecuteStartCommDefault { get; }

        int OBDConnectionCheckExecuteTPDefault { get; }

        int ConnectionCheckConnectionCheckExecuteStartCommDefault { get; }

        int ConnectionCheckConnectionCheckExecuteTPDefault { get; }

        int ConnectionCheckExecuteCyclicCheckDefault { get; }

        int ConnectionCheckStartUnpluggedDefault { get; }

        int ConnectionCheckServiceBehaviorDefault { get; }

        string ConnectionCheckSemanticDefault { get; }

        /// <summary>Tester present request and response PDUs as decimal bytes separated by commas.</summary>
        string ConnectionCheckRequestPDUUDSDefault { get; }

        string ConnectionCheckResponsePDUUDSDefault { get; }

        string ConnectionCheckRequestPDUKWPDefault { get; }

        string ConnectionCheckResponsePDUKWPDefault { get; }

        /// <summary>Security access execution behaviour.</summary>
        int ExecutionType { get; }

        /// <summary>Splits a comma separated setting into its entries.</summary>
        List<string> ConvertStringToList(string value);
    }

    /// <summary>The settings; the values are shared by every instance for the session.</summary>
    public class CmnDSConfigurationAdapter : ICmnDSConfigurationAdapter
    {
        private static readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        private static readonly string SettingsFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "torneTec", "ECUDiagnostics");

        /// <summary>Folder of the built-in ODX templates, a folder per template.</summary>
        public string ODXTemplatePath { get => Get(Path.Combine(SettingsFolder, "ODXTemplates")); set => Set(value); }

        /// <summary>Folder of the user's ODX templates, a folder per template.</summary>
        public string CustomODXTemplatePath { get => Get(Path.Combine(SettingsFolder, "CustomODXTemplates")); set => Set(value); }

        /// <summary>Timeout of an automation diagnostics call in milliseconds.</summary>
        public int DefaultToolAutomationDiagComTimeout { get => Get(30000); set => Set(value); }

        public int EnableStartUnplugged { get => Get(1); set => Set(value); }

        public int EnableStartUnpluggedForLogicalLinks { get => Get(1); set => Set(value); }

        public int ShowEthernetInterfaces { get => Get(1); set => Set(value); }

        public int AllowPartialPDX { get => Get(0); set => Set(value); }

        public int CheckComparamSpec { get => Get(1); set => Set(value); }

        public string ExecutablePath { get => Get(AppDomain.CurrentDomain.BaseDirectory); set => Set(value); }

        public string OptionsString { get => Get(string.Empty); set => Set(value); }

        public string TransformatorJavaVersion64Bit { get => Get("jre"); set => Set(value); }

        public int TransformatorUseServerJVM { get => Get(0); set => Set(value); }

        public int DatabaseFilesControlShowRemovedFiles { get => Get(0); set => Set(value); }

        public int DatabaseFilesControlSortingColumnIndex { get => Get(0); set => Set(value); }

        public int DatabaseFilesControlSortingType { get => Get(0); set => Set(value); }

        public string KWPLikeProtocolsList { get => Get(string.Empty); set => Set(value); }

        public string OBDLikeProtocolsList { get => Get(string.Empty); set => Set(value); }

        public int ConnectionCheckKWPExecuteStartCommDefault { get => Get(1); set => Set(value); }

        public int ConnectionCheckKWPExecuteTPDefault { get => Get(1); set => Set(value); }

        public int OBDConnectionCheckExecuteStartCommDefault { get => Get(1); set => Set(value); }

        public int OBDConnectionCheckExecuteTPDefault { get => Get(0); set => Set(value); }

        public int ConnectionCheckConnectionCheckExecuteStartCommDefault { get => Get(1); set => Set(value); }

        public int ConnectionCheckConnectionCheckExecuteTPDefault { get => Get(1); set => Set(value); }

        public int ConnectionCheckExecuteCyclicCheckDefault { get => Get(1); set => Set(value); }

        public int ConnectionCheckStartUnpluggedDefault { get => Get(0); set => Set(value); }

        public int ConnectionCheckServiceBehaviorDefault { get => Get(0); set => Set(value); }

        public string ConnectionCheckSemanticDefault { get => Get("TESTERPRESENT"); set => Set(value); }

        public string ConnectionCheckRequestPDUUDSDefault { get => Get("62,0"); set => Set(value); }

        public string ConnectionCheckResponsePDUUDSDefault { get => Get("126,0"); set => Set(value); }

        public string ConnectionCheckRequestPDUKWPDefault { get => Get("62,1"); set => Set(value); }

        public string ConnectionCheckResponsePDUKWPDefault { get => Get("126"); set => Set(value); }

        public int ExecutionType { get => Get(0); set => Set(value); }

        public List<string> ConvertStringToList(string value) =>
            (value ?? string.Empty).Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(entry => entry.Trim()).ToList();

        private static T Get<T>(T defaultValue, [CallerMemberName] string name = null)
        {
            lock (Values)
            {
                return Values.TryGetValue(name, out object value) ? (T)value : defaultValue;
            }
        }

        private static void Set(object value, [CallerMemberName] string name = null)
        {
            lock (Values)
            {
                Values[name] = value;
            }
        }
    }
}

namespace torneTec.Common.ECUDiagnostics.Base.OdxTemplates
{
    using torneTec.Common.ECUDiagnostics.Base.UCDAccess;

    /// <summary>What the automation shows of an ODX template.</summary>
    public interface IOdxTemplateInernal
    {
        string Name { get; }

        string Version { get; }

        string OdxVersion { get; }

        string Description { get; }

        string FullPath { get; }

        bool IsCustom { get; }
    }

    /// <summary>An ODX template: a folder with the ODX files a new database starts from.</summary>
    public class OdxTemplate : IOdxTemplateInernal
    {
        public string Name { get; set; }

        /// <summary>Template version "major.minor".</summary>
        public string Version { get; set; }

        public string OdxVersion { get; set; }

        public string Description { get; set; }

        public string FullPath { get; set; }

        public bool IsCustom { get; set; }

        public bool IsBinary { get; set; }

        public List<string> Files { get; set; } = new List<string>();

        /// <summary>Gets whether both are the same template (name, source and major version).</summary>
        public bool IsEqual(OdxTemplate other) =>
            other != null && other.Name == Name && other.IsCustom == IsCustom && Part(other.Version, true) == Part(Version, true);

        /// <summary>Gets whether the versions differ.</summary>
        public bool CompareVersion(OdxTemplate other) => other != null && other.Version != Version;

        /// <summary>Gets whether the minor versions differ.</summary>
        public bool CompareMinorVersion(OdxTemplate other) => other != null && Part(other.Version, false) != Part(Version, false);

        private static string Part(string version, bool major)
        {
            int dot = (version ?? string.Empty).IndexOf('.');
            return dot < 0 ? (major ? version ?? string.Empty : string.Empty) : (major ? version.Substring(0, dot) : version.Substring(dot + 1));
        }
    }

    /// <summary>The template catalogue: the built-in templates and the user's (CustomODXTemplatePath), a folder each.</summary>
    public class OdxTemplatesHelper
    {
        private readonly IMessageHandlerWrapper messagesHandlerWrapper;

        public OdxTemplatesHelper(IMessageHandlerWrapper messagesHandlerWrapper)
        {
            this.messagesHandlerWrapper = messagesHandlerWrapper;
            var settings = new CmnDSConfigurationAdapter();
            OdxTemplates = ReadTemplates(settings.ODXTemplatePath, false);
            CustomOdxTemplates = ReadTemplates(settings.CustomODXTemplatePath, true);
        }

        public List<OdxTemplate> OdxTemplates { get; }

        public List<OdxTemplate> CustomOdxTemplates { get; }

        /// <summary>Points the template's files at their copies in <paramref name="templatePath"/> and completes it from the catalogue.</summary>
        public void UpdateOdxTemplate(OdxTemplate odxTemplate, string templatePath)
        {
            var source = (odxTemplate.IsCustom ? CustomOdxTemplates : OdxTemplates).FirstOrDefault(template => template.IsEqual(odxTemplate));
            var names = source?.Files.Select(Path.GetFileName).ToList();
            odxTemplate.Files = OdxFiles(templatePath)
                .Where(file => names == null || names.Contains(Path.GetFileName(file), StringComparer.OrdinalIgnoreCase)).ToList();
            if (source != null)
            {
                odxTemplate.Description = string.IsNullOrEmpty(odxTemplate.Description) ? source.Description : odxTemplate.Description;
                odxTemplate.OdxVersion = string.IsNullOrEmpty(odxTemplate.OdxVersion) ? source.OdxVersion : odxTemplate.OdxVersion;
                odxTemplate.FullPath = source.FullPath;
                odxTemplate.IsBinary = source.IsBinary;
            }
        }

        private static List<string> OdxFiles(string folder) =>
            Directory.Exists(folder)
                ? Directory.GetFiles(folder).Where(file => OdxFileHelper.IsPdxOdxFile(file, Path.GetExtension(file))).OrderBy(file => file).ToList()
                : new List<string>();

        private List<OdxTemplate> ReadTemplates(string root, bool isCustom)
        {
            var templates = new List<OdxTemplate>();
            if (!Directory.Exists(root))
            {
                return templates;
            }

            foreach (string folder in Directory.GetDirectories(root).OrderBy(folder => folder))
            {
                var template = new OdxTemplate
                {
                    Name = Path.GetFileName(folder),
                    Version = string.Empty,
                    OdxVersion = string.Empty,
                    Description = string.Empty,
                    FullPath = folder,
                    IsCustom = isCustom,
                    IsBinary = Directory.Exists(Path.Combine(folder, "BIN_DB")),
                    Files = OdxFiles(folder),
                };
                if (template.Files.Count == 0)
                {
                    continue;
                }

                try
                {
                    ReadHeader(template);
                }
                catch (Exception e) when (e is XmlException || e is IOException || e is UnauthorizedAccessException)
                {
                    messagesHandlerWrapper?.LogMessage(new StackMessage(template.Name + ": " + e.Message));
                }

                templates.Add(template);
            }

            return templates;
        }

        /// <summary>Takes ODX version, revision label and description from the template's first ODX file.</summary>
        private static void ReadHeader(OdxTemplate template)
        {
            string file = template.Files.FirstOrDefault(f => OdxFileHelper.IsOdxFile(f, Path.GetExtension(f)));
            if (file == null)
            {
                return;
            }

            using (var reader = XmlReader.Create(file, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
            {
                XElement root = XDocument.Load(reader).Root;
                template.OdxVersion = (string)root.Attribute("MODEL-VERSION") ?? string.Empty;
                template.Version = root.Descendants("REVISION-LABEL").FirstOrDefault()?.Value.Trim() ?? string.Empty;
                string description = root.Descendants("DESC").FirstOrDefault()?.Value ?? string.Empty;
                template.Description = string.Join(" ", description.Split(new[] { ' ', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries));
            }
        }
    }
}
