// Stand-in for the AssureTec scanner SDK's transaction document types (a device SDK, not served):
// only the members PALIDIN calls. A scanned document is a folder holding document.txt, a text
// file of [Document], [Fields], [Alerts] and [Images] sections with "key = value" lines:
//   [Document]  Name, TypeOfIssue, Issue (series), Generic (true/false)
//   [Fields]    <field name> = <value>, or <field name> @<DataSource> = <value> (default VIZ)
//   [Alerts]    <alert name> = <AuthenticationResult> | <disposition> | <description>
//   [Images]    <Front|Back> <light> = <image file>, or Photo = <image file>
// Lines starting with # are comments. The result is the worst result among the alerts.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace AssureTec.AssureID.SDK.TransactionDocument
{
    /// <summary>Same names and numbers as the application's result scale.</summary>
    public enum AuthenticationResult
    {
        Unknown = -1,
        Passed = 0,
        Failed = 1,
        Skipped = 2,
        Caution = 3,
        Attention = 4,
        Disabled = 5
    }

    public enum DocumentClass { Unknown }

    public enum DataSource
    {
        None,
        VIZ,
        MRZ,
        Barcode1D,
        Barcode2D,
        Magnetic,
        Chip
    }

    public class TransactionInfo
    {
        public string Id { get; set; }
        public DateTime Timestamp { get; set; }
    }

    public class DocumentObject
    {
        public string Name { get; set; }
    }

    public class DocumentType : DocumentObject
    {
        public string TypeOfIssue { get; set; }
        public string Issue { get; set; }
    }

    public class DocumentInfo
    {
        public DocumentType DocumentType { get; set; } = new DocumentType();
        public bool IsGenericType { get; set; }
    }

    public class DocumentField
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public DataSource DataSource { get; set; }
    }

    public class DocumentAlert
    {
        public string Name { get; set; }
        public string Disposition { get; set; }
        public string Description { get; set; }
        public AuthenticationResult Result { get; set; }
    }

    public class DocumentImage
    {
        public const string Front = "Front", Back = "Back", Photo = "Photo";
        public string Side { get; set; }
        public string Light { get; set; }
        /// <summary>The image file's bytes.</summary>
        public byte[] Data { get; set; }
    }

    public class Document
    {
        public const string FileName = "document.txt";

        public DocumentInfo DocumentInfo { get; set; } = new DocumentInfo();
        public List<DocumentField> Fields { get; } = new List<DocumentField>();
        public List<DocumentAlert> Alerts { get; } = new List<DocumentAlert>();
        public List<DocumentImage> Images { get; } = new List<DocumentImage>();
        private byte[] sample = new byte[0];

        public AuthenticationResult Result
        {
            get
            {
                foreach (var r in new[] { AuthenticationResult.Failed, AuthenticationResult.Caution,
                    AuthenticationResult.Attention, AuthenticationResult.Passed })
                {
                    if (Alerts.Any(a => a.Result == r)) return r;
                }
                return AuthenticationResult.Unknown;
            }
        }

        /// <summary>The sample is the scanned folder as a zip archive.</summary>
        public void SaveSample(Stream stream)
        {
            stream.Write(sample, 0, sample.Length);
        }

        public static Document Read(string folder)
        {
            var doc = new Document();
            string section = null;
            foreach (var raw in File.ReadAllLines(Path.Combine(folder, FileName)))
            {
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    section = line.Substring(1, line.Length - 2);
                    continue;
                }
                int eq = line.IndexOf('=');
                if (eq < 0) throw new FormatException($"{FileName}: no '=' in \"{line}\"");
                string key = line.Substring(0, eq).Trim(), value = line.Substring(eq + 1).Trim();
                switch (section)
                {
                    case "Document":
                        var type = doc.DocumentInfo.DocumentType;
                        if (key == "Name") type.Name = value;
                        else if (key == "TypeOfIssue") type.TypeOfIssue = value;
                        else if (key == "Issue") type.Issue = value;
                        else if (key == "Generic") doc.DocumentInfo.IsGenericType = bool.Parse(value);
                        break;
                    case "Fields":
                        int at = key.LastIndexOf('@');
                        doc.Fields.Add(new DocumentField
                        {
                            Name = at < 0 ? key : key.Substring(0, at).Trim(),
                            DataSource = at < 0 ? DataSource.VIZ : (DataSource)Enum.Parse(typeof(DataSource), key.Substring(at + 1)),
                            Value = value
                        });
                        break;
                    case "Alerts":
                        var parts = value.Split('|').Select(p => p.Trim()).ToArray();
                        doc.Alerts.Add(new DocumentAlert
                        {
                            Name = key,
                            Result = (AuthenticationResult)Enum.Parse(typeof(AuthenticationResult), parts[0]),
                            Disposition = parts.Length > 1 ? parts[1] : string.Empty,
                            Description = parts.Length > 2 ? parts[2] : string.Empty
                        });
                        break;
                    case "Images":
                        var words = key.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                        doc.Images.Add(new DocumentImage
                        {
                            Side = words[0],
                            Light = words.Length > 1 ? words[1] : "White",
                            Data = File.ReadAllBytes(Path.Combine(folder, value))
                        });
                        break;
                    default:
                        throw new FormatException($"{FileName}: \"{line}\" is outside a known section");
                }
            }
            using (var zipped = new MemoryStream())
            {
                using (var zip = new ZipArchive(zipped, ZipArchiveMode.Create, true))
                {
                    foreach (var f in Directory.GetFiles(folder))
                    {
                        zip.CreateEntryFromFile(f, Path.GetFileName(f));
                    }
                }
                doc.sample = zipped.ToArray();
            }
            return doc;
        }
    }

    public class DocumentProcessingResult { }

    public class DocumentReading { }
}

// Namespaces of the SDK that the application imports without using a type from them.
namespace AssureTec.AssureID.SDK.Common { internal class Namespace { } }
namespace AssureTec.AssureID.Common.Net { internal class Namespace { } }
namespace AssureTec.AssureID.Engine.AAMVA6 { internal class Namespace { } }
namespace AssureTec.AssureID.Engine.Veridocs { internal class Namespace { } }
