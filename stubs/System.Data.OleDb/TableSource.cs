// Part of the System.Data.OleDb stand-in: the tables behind a Data Source, read the way the Jet/ACE
// providers show them. Excel through ExcelDataReader, dBASE through NetTopologySuite.IO.Esri, and
// comma-delimited text files directly.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ExcelDataReader;
using NetTopologySuite.IO.Esri.Dbf;

namespace System.Data.OleDb
{
    internal abstract class TableSource
    {
        protected readonly bool FirstRowHasNames;

        protected TableSource(bool firstRowHasNames)
        {
            FirstRowHasNames = firstRowHasNames;
        }

        /// <summary>
        /// A workbook or a folder; HDR in the extended properties defaults to YES, as in Jet.
        /// </summary>
        public static TableSource Create(string dataSource, string extendedProperties)
        {
            var hdr = Regex.Match(extendedProperties, @"HDR\s*=\s*(\w+)", RegexOptions.IgnoreCase);
            bool firstRowHasNames = !hdr.Success || !hdr.Groups[1].Value.Equals("NO", StringComparison.OrdinalIgnoreCase);
            var extension = Path.GetExtension(dataSource).ToLowerInvariant();
            if (extension == ".mdb" || extension == ".accdb")
                throw new NotSupportedException($"'{Path.GetFileName(dataSource)}': Access databases need the Microsoft Jet/ACE OLE DB provider, which exists on Windows only.");
            if (Directory.Exists(dataSource))
                return new FolderSource(dataSource, firstRowHasNames);
            if (!File.Exists(dataSource))
                throw new FileNotFoundException($"'{dataSource}' could not be found.", dataSource);
            if (extension.StartsWith(".xls"))
                return new ExcelSource(dataSource, firstRowHasNames);
            throw new NotSupportedException($"'{Path.GetFileName(dataSource)}' is neither a workbook nor a folder.");
        }

        public abstract IEnumerable<string> TableNames();

        /// <summary>
        /// The table named as in Jet SQL, or null when the source holds no such table.
        /// </summary>
        public abstract DataTable Load(string name);

        /// <summary>
        /// Builds a table from raw cells. With names from the first row, an empty or repeated
        /// name becomes F1, F2... by position, as Jet does. A column holding one type keeps it,
        /// mixed numbers become double, anything else mixed becomes text.
        /// </summary>
        protected DataTable Build(List<object[]> cells, IList<string> names = null)
        {
            int count = Math.Max(1, cells.Select(r => Array.FindLastIndex(r, v => v != null) + 1).DefaultIfEmpty(0).Max());
            if (names == null && FirstRowHasNames && cells.Count > 0)
            {
                names = cells[0].Select(v => v?.ToString()).ToList();
                cells = cells.Skip(1).ToList();
            }
            var table = new DataTable();
            for (int i = 0; i < count; i++)
            {
                var name = names != null && i < names.Count ? names[i] : null;
                if (string.IsNullOrEmpty(name) || table.Columns.Contains(name))
                    name = "F" + (i + 1);
                table.Columns.Add(name, ColumnType(cells.Select(r => i < r.Length ? r[i] : null)));
            }
            foreach (var row in cells)
            {
                var values = new object[count];
                for (int i = 0; i < count; i++)
                    values[i] = ToColumnType(i < row.Length ? row[i] : null, table.Columns[i].DataType);
                table.Rows.Add(values);
            }
            return table;
        }

        internal static Type ColumnType(IEnumerable<object> values)
        {
            var types = values.Where(v => v != null && v != DBNull.Value).Select(v => v.GetType()).Distinct().ToList();
            if (types.Count == 1)
                return types[0];
            return types.Count > 1 && types.All(t => t == typeof(int) || t == typeof(long) || t == typeof(double) || t == typeof(decimal))
                ? typeof(double) : typeof(string);
        }

        internal static object ToColumnType(object value, Type type)
        {
            return value == null || value == DBNull.Value ? DBNull.Value : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// An Excel workbook: each sheet is a table named "Sheet1$", quoted when the name holds other
    /// than letters, digits and underscores ("'Fare chart$'").
    /// </summary>
    internal sealed class ExcelSource : TableSource
    {
        private readonly Dictionary<string, List<object[]>> _sheets = new Dictionary<string, List<object[]>>(StringComparer.OrdinalIgnoreCase);
        private readonly List<string> _order = new List<string>();

        static ExcelSource()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        public ExcelSource(string path, bool firstRowHasNames) : base(firstRowHasNames)
        {
            using (var stream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    var rows = new List<object[]>();
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        for (int i = 0; i < row.Length; i++)
                            row[i] = reader.GetValue(i);
                        rows.Add(row);
                    }
                    // Trailing empty rows are outside the used range Jet reads.
                    while (rows.Count > 0 && rows[rows.Count - 1].All(v => v == null))
                        rows.RemoveAt(rows.Count - 1);
                    _sheets[reader.Name] = rows;
                    _order.Add(reader.Name);
                } while (reader.NextResult());
            }
        }

        public override IEnumerable<string> TableNames()
        {
            return _order.Select(n => Regex.IsMatch(n, "^[A-Za-z_][A-Za-z0-9_]*$") ? n + "$" : "'" + n.Replace("'", "''") + "$'");
        }

        public override DataTable Load(string name)
        {
            if (name.Length > 1 && name.StartsWith("'") && name.EndsWith("'"))
                name = name.Substring(1, name.Length - 2).Replace("''", "'");
            return _sheets.TryGetValue(name.TrimEnd('$'), out var rows) ? Build(rows) : null;
        }
    }

    /// <summary>
    /// A folder: each .dbf file is a table ("stops.dbf" or "stops"), and each .csv/.txt file a
    /// comma-delimited text table ("fares#csv" or "fares.csv").
    /// </summary>
    internal sealed class FolderSource : TableSource
    {
        private readonly string _folder;

        public FolderSource(string folder, bool firstRowHasNames) : base(firstRowHasNames)
        {
            _folder = folder;
        }

        public override IEnumerable<string> TableNames()
        {
            foreach (var file in Directory.GetFiles(_folder).Select(Path.GetFileName))
            {
                var extension = Path.GetExtension(file).ToLowerInvariant();
                if (extension == ".dbf")
                    yield return Path.GetFileNameWithoutExtension(file);
                else if (extension == ".csv" || extension == ".txt")
                    yield return file.Replace('.', '#');
            }
        }

        public override DataTable Load(string name)
        {
            name = name.Replace('#', '.');
            var candidates = Path.HasExtension(name) ? new[] { name } : new[] { name + ".dbf", name + ".csv", name + ".txt" };
            var file = Directory.GetFiles(_folder).FirstOrDefault(f => candidates.Contains(Path.GetFileName(f), StringComparer.OrdinalIgnoreCase));
            if (file == null)
                return null;
            return Path.GetExtension(file).Equals(".dbf", StringComparison.OrdinalIgnoreCase) ? LoadDbf(file) : LoadText(file);
        }

        private DataTable LoadDbf(string file)
        {
            using (var dbf = new DbfReader(file, null))
            {
                var rows = new List<object[]>();
                while (dbf.Read(out bool deleted))
                {
                    if (!deleted)
                        rows.Add(dbf.Fields.Select(f => f.Value).ToArray());
                }
                return Build(rows, dbf.Fields.Select(f => f.Name).ToList());
            }
        }

        /// <summary>
        /// Comma-delimited, with "quoted" fields that may hold commas, doubled quotes and line breaks.
        /// Whole numbers read as int, other numbers as double, empty fields as null.
        /// </summary>
        private DataTable LoadText(string file)
        {
            var rows = new List<object[]>();
            var row = new List<object>();
            var field = new StringBuilder();
            bool quoted = false, wasQuoted = false;
            var text = File.ReadAllText(file);
            for (int i = 0; i <= text.Length; i++)
            {
                char c = i < text.Length ? text[i] : '\n';
                if (quoted)
                {
                    if (c != '"')
                        field.Append(c);
                    else if (i + 1 < text.Length && text[i + 1] == '"')
                        field.Append(text[++i]);
                    else
                        quoted = false;
                }
                else if (c == '"')
                {
                    quoted = wasQuoted = true;
                }
                else if (c == ',' || c == '\n')
                {
                    row.Add(Cell(field.ToString().TrimEnd('\r'), wasQuoted));
                    field.Clear();
                    wasQuoted = false;
                    if (c == '\n')
                    {
                        if (row.Count > 1 || row[0] != null)
                            rows.Add(row.ToArray());
                        row.Clear();
                    }
                }
                else
                {
                    field.Append(c);
                }
            }
            return Build(rows);
        }

        private static object Cell(string value, bool quoted)
        {
            if (value.Length == 0)
                return null;
            if (!quoted && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int whole))
                return whole;
            if (!quoted && double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
                return number;
            return value;
        }
    }
}
