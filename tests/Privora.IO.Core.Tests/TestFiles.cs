/*
 * Writes the workbooks and dBASE files the tests read. NewFolder gives each test instance a folder
 * of its own under the temporary path; Workbook zips the package parts a minimal .xlsx needs and
 * renders each row through Cell; Dbf writes one record per row through a DbfWriter. Each writer
 * returns the path it was given, so calls can sit inside a constructor's arguments.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security;
using System.Text;
using NetTopologySuite.IO.Esri.Dbf;
using NetTopologySuite.IO.Esri.Dbf.Fields;

namespace Privora.IO.Core.Tests
{
    /// <summary>
    /// Makes the small files the tests read, in a folder of their own.
    /// </summary>
    public static class TestFiles
    {
        public static string NewFolder()
        {
            // The GUID in N format is 32 hex digits without hyphens, so folder names do not clash
            // between runs.
            var folder = Path.Combine(Path.GetTempPath(), "privora-io-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// A minimal .xlsx: one worksheet part per sheet, numbers as numbers, text inline, null cells left out.
        /// </summary>
        public static string Workbook(string path, params (string Name, object[][] Rows)[] sheets)
        {
            const string main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
            const string rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                // Each part is written as UTF-8 without a byte order mark, behind the XML
                // declaration.
                void Write(string name, string xml)
                {
                    using (var writer = new StreamWriter(zip.CreateEntry(name).Open(), new UTF8Encoding(false)))
                        writer.Write("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" + xml);
                }
                // Sheet i gets sheetId i, relationship rId i and part worksheets/sheet{i}.xml,
                // which ties the workbook, its relationships and the content types together; the
                // package-level rId1 lives in a separate relationship file.
                var ids = Enumerable.Range(1, sheets.Length).ToList();
                Write("[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">"
                    + "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>"
                    + "<Default Extension=\"xml\" ContentType=\"application/xml\"/>"
                    + "<Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/>"
                    + string.Concat(ids.Select(i => $"<Override PartName=\"/xl/worksheets/sheet{i}.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/>"))
                    + "</Types>");
                Write("_rels/.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
                    + $"<Relationship Id=\"rId1\" Type=\"{rel}/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
                // Sheet names are escaped for XML, so names with & or < still give well-formed
                // XML.
                Write("xl/workbook.xml", $"<workbook xmlns=\"{main}\" xmlns:r=\"{rel}\"><sheets>"
                    + string.Concat(ids.Select(i => $"<sheet name=\"{SecurityElement.Escape(sheets[i - 1].Name)}\" sheetId=\"{i}\" r:id=\"rId{i}\"/>"))
                    + "</sheets></workbook>");
                Write("xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
                    + string.Concat(ids.Select(i => $"<Relationship Id=\"rId{i}\" Type=\"{rel}/worksheet\" Target=\"worksheets/sheet{i}.xml\"/>"))
                    + "</Relationships>");
                foreach (var i in ids)
                {
                    // References come from 'A' + c and the one-based row, so the first cell of the
                    // second row is A2 and columns stay single letters from A to Z; a null value
                    // writes nothing but still takes its column, so later cells keep their place.
                    var rows = sheets[i - 1].Rows.Select((row, r) => $"<row r=\"{r + 1}\">" + string.Concat(row.Select((value, c) => Cell(value, $"{(char)('A' + c)}{r + 1}"))) + "</row>");
                    Write($"xl/worksheets/sheet{i}.xml", $"<worksheet xmlns=\"{main}\"><sheetData>{string.Concat(rows)}</sheetData></worksheet>");
                }
            }
            return path;
        }

        private static string Cell(object value, string reference)
        {
            // Strings are written inline, so no shared string table is needed; other values go out
            // as numbers in the invariant culture, so 1.5 keeps its dot on any locale.
            switch (value)
            {
                case null:
                    return "";
                case string text:
                    return $"<c r=\"{reference}\" t=\"inlineStr\"><is><t>{SecurityElement.Escape(text)}</t></is></c>";
                default:
                    return $"<c r=\"{reference}\"><v>{Convert.ToString(value, CultureInfo.InvariantCulture)}</v></c>";
            }
        }

        /// <summary>
        /// A dBASE file with a text column NAME and a whole-number column STAGE.
        /// </summary>
        public static string Dbf(string path, params (string Name, int Stage)[] rows)
        {
            // NAME holds up to 20 characters; both field objects are reused for every record, and
            // each Write stores their current values.
            var name = new DbfCharacterField("NAME", 20);
            var stage = new DbfNumericInt32Field("STAGE");
            using (var dbf = new DbfWriter(path, new List<DbfField> { name, stage }, Encoding.UTF8))
            {
                foreach (var row in rows)
                {
                    name.Value = row.Name;
                    stage.Value = row.Stage;
                    dbf.Write();
                }
            }
            return path;
        }
    }
}
