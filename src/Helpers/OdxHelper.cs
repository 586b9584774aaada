/*
 * Reads ODX files, and PDX archives extracted into a temporary folder, to learn their ODX model
 * version and counts of communication parameters. The single-file readers stream the XML forward
 * with the resolver switched off and return whatever they gathered. File-access and XML errors are
 * added as child messages to the device adapter's message handler instead of being thrown. The
 * archive methods run a single-file reader on every matching file in all extracted subfolders
 * through DoWithEachOdxInPdx, and the version reader merges the per-file results into one version.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Xml;
using torneTec.PlatformManagement.Automation;
using IO = System.IO;
using torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess;
using torneTec.PlatformObjects.ECUDiagnostics2.Messages;
using torneTec.Common.ECUDiagnostics.Base;
using torneTec.Common.ECUDiagnostics.Base.ComParams;
using torneTec.Common.MessageHandler;
using System.IO;



namespace torneTec.PlatformObjects.ECUDiagnostics2.Helpers
{
    public class OdxHelper
    {
        readonly ICOMDeviceAdapter deviceAdapter;

        public OdxHelper(ICOMDeviceAdapter deviceAdapter)
        {
            this.deviceAdapter = deviceAdapter;
        }

        /// <summary>
        /// Only the exact strings "2.0.1" and "2.2.0" are recognised; anything else, null included,
        /// gives Version_Undefined.
        /// </summary>
        public static OdxVersionType ODXVersionFromString(string odxVersion)
        {
            if (odxVersion == "2.0.1")
            {
                return OdxVersionType.Version_2_0_1;
            }
            else if (odxVersion == "2.2.0")
            {
                return OdxVersionType.Version_2_2_0;
            }
            return OdxVersionType.Version_Undefined;
        }

        /// <summary>
        /// Scans every element in document order. COMPARAM elements count only after a
        /// COMPARAM-SPEC element has been seen, and each repeated COMPARAM-SPEC-REF overwrites the
        /// referenced ID, so the last one wins. A spec with three COMPARAMs, two carrying
        /// PDU-API-INDEX and one with a known name, gives Comparams 3, ComparamsWithPduApiIndex 2
        /// and ComparamsWithIsoNames 1.
        /// </summary>
        public ComparamSpecInfos GetComparamSpecInfosFromOdxFile(string path)
        {
            var result = new ComparamSpecInfos
            {
                FileName = IO.Path.GetFileName(path)
            };
            var odxDocument = new XmlTextReader(path);
            // With no resolver, external DTDs and entities referenced by the file are not fetched.
            odxDocument.XmlResolver = null;
            try
            {
                while (odxDocument.Read())
                {
                    if (odxDocument.NodeType == XmlNodeType.Element)
                    {
                        if (odxDocument.Name == "COMPARAM-SPEC")
                        {
                            result.IsComparamSpec = true;
                            result.ComparamSpecId = odxDocument.GetAttribute("ID");
                        }
                        if (odxDocument.Name == "COMPARAM-SPEC-REF")
                        {
                            result.ReferencedComparamSpecId = odxDocument.GetAttribute("ID-REF");
                        }
                        if (result.IsComparamSpec && odxDocument.Name == "COMPARAM")
                        {
                            result.Comparams++;
                            result.ComparamsWithPduApiIndex += odxDocument.GetAttribute("PDU-API-INDEX") != null ? 1 : 0;
                            // ReadToFollowing moves forward to the next SHORT-NAME element
                            // anywhere in the document, and the reader continues scanning from
                            // there afterwards.
                            if (odxDocument.ReadToFollowing("SHORT-NAME"))
                            {
                                var comparamName = odxDocument.ReadElementContentAsString();
                                // A name counts as known if the supported-parameter list
                                // recognises it or it is on the checker's ignore list.
                                if (SupportedComParams.GetInstance(deviceAdapter.MessagesHandlerWrapper, new DiagnosticRuntimePath()).IsComParamKnown(comparamName) ||
                                    ComparamValuesChecker.ComparamsToIgnore.Contains(comparamName))
                                {
                                    result.ComparamsWithIsoNames++;
                                }
                            }
                        }
                    }
                }
            }
            catch (System.IO.IOException e)
            {
                var msgFileOperation = new IDS_FILE_OPERATION(e.Message);
                deviceAdapter.MessagesHandlerWrapper.AddChildMessage(msgFileOperation);
            }
            catch (UnauthorizedAccessException e)
            {
                var msgFileOperation = new IDS_FILE_OPERATION(e.Message);
                deviceAdapter.MessagesHandlerWrapper.AddChildMessage(msgFileOperation);
            }
            catch (XmlException e)
            {
                var msgFileOperation = new IDS_FILE_OPERATION(e.Message);
                deviceAdapter.MessagesHandlerWrapper.AddChildMessage(msgFileOperation);
            }
            finally
            {
                // The reader is closed on success and on every caught or uncaught exception.
                odxDocument.Close();
            }
            return result;
        }

        public ComparamSpecInfos GetComparamSpecInfosFromOdx(string path )
        {
            var result = GetComparamSpecInfosFromOdxFile(path);
            // Any child messages present after the scan are logged as one tree under a
            // comparam-spec error headline.
            if (deviceAdapter.MessagesHandlerWrapper.ContainsChildMessages)
            {
                deviceAdapter.MessagesHandlerWrapper.LogMessageTree(new IDS_ERROR_COMPARAM_SEC_INFO());
            }
            return result;
        }

        public IEnumerable<ComparamSpecInfos> GetComparamSpecInfosFromPdx(string path)
        {
            // Each extracted file goes through GetComparamSpecInfosFromOdx, and this check also
            // covers messages added by the extraction itself.
            var result = DoWithEachOdxInPdx(path, GetComparamSpecInfosFromOdx);
            if (deviceAdapter.MessagesHandlerWrapper.ContainsChildMessages)
            {
                deviceAdapter.MessagesHandlerWrapper.LogMessageTree(new IDS_ERROR_COMPARAM_SEC_INFO());
            }
            return result;
        }

        /// <summary>
        /// Stops at the first ODX element. A known MODEL-VERSION ends the loop through the found
        /// flag, and an unknown value adds a warning and ends it through odxNodeMissing. A file
        /// with no ODX element is read to the end and returns Version_Undefined without a warning.
        /// </summary>
        public OdxVersionType GetOdxVersionFromOdxFile(string fullPath)
        {
            bool foundODXVersion = false;
            bool odxNodeMissing = false;
            OdxVersionType odxVersion = OdxVersionType.Version_Undefined;
            var odxDocument = new XmlTextReader(fullPath);
            odxDocument.XmlResolver = null;
            try
            {
                while (!odxNodeMissing && !foundODXVersion && odxDocument.Read())
                {
                    if (odxDocument.NodeType == XmlNodeType.Element && odxDocument.Name == "ODX")
                    {
                        var modelVersionAttribute = odxDocument.GetAttribute("MODEL-VERSION");
                        switch (modelVersionAttribute)
                        {
                            case"2.0.1" :
                                odxVersion = OdxVersionType.Version_2_0_1;
                                foundODXVersion = true;
                                // continue goes back to the while condition, which now fails
                                // because foundODXVersion is set.
                                continue;
                            case"2.2.0":
                                odxVersion = OdxVersionType.Version_2_2_0;
                                foundODXVersion = true;
                                continue;
                            default:
                                var warning = new IDS_WRONG_ODX_VERSION_FOUND(modelVersionAttribute);
                                deviceAdapter.MessagesHandlerWrapper.AddChildMessage(warning);
                                odxNodeMissing = true;
                                break;
                        }
                    }
                }
            }
            catch (System.IO.IOException e)
            {
                var msgFileOperation = new IDS_FILE_OPERATION(e.Message);
                deviceAdapter.MessagesHandlerWrapper.AddChildMessage(msgFileOperation);
            }
            catch (UnauthorizedAccessException e)
            {
                var msgFileOperation = new IDS_FILE_OPERATION(e.Message);
                deviceAdapter.MessagesHandlerWrapper.AddChildMessage(msgFileOperation);
            }
            catch (XmlException e)
            {
                var msgFileOperation = new IDS_FILE_OPERATION(e.Message);
                deviceAdapter.MessagesHandlerWrapper.AddChildMessage(msgFileOperation);
            }
            finally
            {
                odxDocument.Close();
            }
            return odxVersion;
        }

        /// <summary>
        /// Merges the per-file versions: an empty archive or an undefined first file gives
        /// Version_Undefined. A later file that differs from the first, including an undefined one,
        /// adds a difference warning and also gives undefined. [2.2.0, 2.2.0] gives 2.2.0, while
        /// [2.2.0, 2.0.1] and [2.2.0, undefined] both warn and return undefined.
        /// </summary>
        public OdxVersionType GetOdxVersionFromPdxFile(string fullPath)
        {
            OdxVersionType odxVersion = OdxVersionType.Version_Undefined;

            var odxVersions = DoWithEachOdxInPdx(fullPath, GetOdxVersionFromOdxFile);

            foreach (var detectedOdxVersion in odxVersions)
            {
                if (odxVersion != OdxVersionType.Version_Undefined && odxVersion != detectedOdxVersion)
                {
                    var different = new IDS_DIFFERENT_ODX_VERSION();
                    deviceAdapter.MessagesHandlerWrapper.AddChildMessage(different);
                    odxVersion = OdxVersionType.Version_Undefined;
                    break;
                }

                if(detectedOdxVersion == OdxVersionType.Version_Undefined)
                {
                    return OdxVersionType.Version_Undefined;
                }

                if (detectedOdxVersion != OdxVersionType.Version_Undefined && odxVersion == OdxVersionType.Version_Undefined)
                {
                    odxVersion = detectedOdxVersion;
                }
            }
            return odxVersion;
        }

        /// <summary>
        /// Extracts the archive into a temporary folder that is deleted when the using block ends,
        /// then walks it depth-first with a stack and applies function to each ODX file the name
        /// check accepts. AddRange runs the lazy Select at once, so every call happens while the
        /// files still exist. A failed extraction yields an empty list, and results collected
        /// before an I/O or access error are kept.
        /// </summary>
        List<T> DoWithEachOdxInPdx<T>(string pdxPath, Func<string, T> function)
        {
            List<T> result = new List<T>();

            try
            {
                using (var tempDir = new TempDirectoryHelper())
                {
                    var tempPath = tempDir.DirectoryPath;

                    var success = deviceAdapter.ExtractFile(pdxPath, tempPath);

                    // The single & evaluates both conditions, but the walk runs only when the
                    // folder exists and extraction reported success.
                    if (IO.Directory.Exists(tempPath) & success)
                    {
                        var dirStack = new Stack<string>();
                        dirStack.Push(tempPath);
                        do
                        {
                            var currentDirectory = dirStack.Pop();

                            result.AddRange(IO.Directory.GetFiles(currentDirectory)
                                .Where(file => OdxFileHelper.IsPdxOdxFile(IO.Path.GetFileName(file), IO.Path.GetExtension(file)))
                                .Select(file => function(file)));

                            foreach (var folder in IO.Directory.GetDirectories(currentDirectory))
                            {
                                dirStack.Push(folder);
                            }
                        } while (dirStack.Count != 0);
                    }
                }
            }
            catch (System.IO.IOException e)
            {
                var msgFileOperation = new IDS_FILE_OPERATION(e.Message);
                deviceAdapter.MessagesHandlerWrapper.AddChildMessage(msgFileOperation);
            }
            catch (UnauthorizedAccessException e)
            {
                var msgFileOperation = new IDS_FILE_OPERATION(e.Message);
                deviceAdapter.MessagesHandlerWrapper.AddChildMessage(msgFileOperation);
            }

            return result;
        }
    }
}
