// Stand-in for the ODX transformator as the host starts it (java -jar TrafoNNN.exe -name N -inPath P -outPath O [-genVIS]):
// writes the binary database folder O/N from the ODX files in P (and those in its PDX archives), each in binary XML, and with
// -genVIS the vehicles in VIS.txt.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

internal static class Program
{
    private static int Main(string[] args)
    {
        var options = new Dictionary<string, string>();
        for (int i = 0; i < args.Length; i++)
        {
            options[args[i]] = i + 1 < args.Length && !args[i + 1].StartsWith("-", StringComparison.Ordinal) ? args[++i] : string.Empty;
        }

        // TrafoNNN transforms ODX version N.N.N
        string version = string.Join(".", Path.GetFileNameWithoutExtension(options["-jar"]).Where(char.IsDigit));
        string output = Path.Combine(options["-outPath"], options["-name"]);
        try
        {
            var files = new SortedDictionary<string, XElement>(StringComparer.Ordinal);
            foreach (string file in Directory.GetFiles(options["-inPath"]))
            {
                if (Path.GetExtension(file).Equals(".pdx", StringComparison.OrdinalIgnoreCase))
                {
                    using (var archive = ZipFile.OpenRead(file))
                    {
                        foreach (var entry in archive.Entries.Where(e => Odx(e.Name)))
                        {
                            using (var stream = entry.Open())
                            {
                                files[entry.Name] = XDocument.Load(stream).Root;
                            }
                        }
                    }
                }
                else if (Odx(file))
                {
                    files[Path.GetFileName(file)] = XDocument.Load(file).Root;
                }
            }

            if (files.Count == 0)
            {
                throw new InvalidDataException("There are no ODX files in " + options["-inPath"] + ".");
            }

            Directory.CreateDirectory(output);
            var vehicles = new List<string>();
            foreach (var file in files)
            {
                Console.WriteLine("Transforming " + file.Key);
                var root = file.Value;
                if ((string)root.Attribute("MODEL-VERSION") != version)
                {
                    throw new InvalidDataException(file.Key + " is not of ODX version " + version + ".");
                }

                using (var writer = XmlDictionaryWriter.CreateBinaryWriter(File.Create(Path.Combine(output, file.Key + ".bin"))))
                {
                    root.WriteTo(writer);
                }

                vehicles.AddRange(root.Descendants("VEHICLE-INFORMATION").Select(v => (string)v.Element("SHORT-NAME")));
            }

            if (options.ContainsKey("-genVIS"))
            {
                File.WriteAllLines(Path.Combine(output, "VIS.txt"), vehicles);
            }

            Console.WriteLine("Transformator successful!");
            return 0;
        }
        catch (Exception e) when (e is IOException || e is InvalidDataException || e is XmlException || e is UnauthorizedAccessException)
        {
            Console.Error.WriteLine("Transformation failed: " + e.Message);
            return 1;
        }
    }

    private static bool Odx(string file) => Path.GetExtension(file).StartsWith(".odx", StringComparison.OrdinalIgnoreCase);
}
