/*
 * Reads CSV text into rows of cells, with the first row holding column names and each later row's
 * first cell holding the row name. Cells are looked up by column name and row name, can be changed
 * or appended, and the rows can be written back out. Lines are split on the separator only, so a
 * separator inside quotes still splits the cell.
 */
namespace Evmefen.Framework.Platform.Settings
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// A table read from CSV: cells found by column name and row name.
    /// </summary>
    public class Table
    {
        /// <summary>
        /// Row 0 is the header row, and FindColumn searches it.
        /// </summary>
        private readonly List<string[]> rows = new List<string[]>();

        public Table(string filePath, CSVSetting setting)
            : this(File.ReadAllText(filePath), Path.GetFileNameWithoutExtension(filePath), setting)
        {
        }

        public Table(string csvContents, string name, CSVSetting setting)
        {
            this.Name = name;

            // Splitting on '\n' and trimming '\r' reads both LF and CRLF files.
            foreach (var line in csvContents.Split('\n'))
            {
                var cells = line.TrimEnd('\r').Split(setting.ColumnSeparator);
                if (setting.TrimCells)
                {
                    cells = cells.Select(x => x.Trim()).ToArray();
                }

                // Blank lines are skipped, such as the one after a trailing newline.
                if (cells.Length == 1 && cells[0].Length == 0)
                {
                    continue;
                }

                this.rows.Add(cells);
            }
        }

        public string Name { get; private set; }

        public string this[string column, string row]
        {
            get
            {
                var rowCells = this.FindRow(row);
                var columnIndex = this.FindColumn(column);
                // Null when the row or column is missing, or when the row is shorter than the
                // column index.
                return rowCells != null && columnIndex >= 0 && columnIndex < rowCells.Length ? rowCells[columnIndex] : null;
            }

            set
            {
                // Unlike the getter, this throws when the row or column is missing.
                this.FindRow(row)[this.FindColumn(column)] = value;
            }
        }

        public bool ContainsRow(string row)
        {
            return this.FindRow(row) != null;
        }

        public void AppendRow(string[] cells)
        {
            this.rows.Add(cells);
        }

        public bool TryGet<T>(string column, string row, out T value)
        {
            value = default(T);
            // A missing cell returns false without trying to convert it.
            var cell = this[column, row];
            if (cell == null)
            {
                return false;
            }

            try
            {
                // Enum names are matched case-sensitively, and other types use the invariant
                // culture, so "1.5" reads as 1.5 as a float. A failed conversion returns false and
                // leaves value at its default.
                value = typeof(T).IsEnum
                    ? (T)Enum.Parse(typeof(T), cell)
                    : (T)Convert.ChangeType(cell, typeof(T), CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void Save(string filePath, CSVSetting setting)
        {
            var separator = setting.ColumnSeparator.ToString();
            // Rows are joined with the separator as they are stored, so cells trimmed when read
            // stay trimmed.
            File.WriteAllLines(filePath, this.rows.Select(x => string.Join(separator, x)).ToArray());
        }

        private string[] FindRow(string row)
        {
            // The header row is skipped; with duplicate row names, the first match wins.
            return this.rows.Skip(1).FirstOrDefault(x => x.Length > 0 && x[0] == row);
        }

        private int FindColumn(string column)
        {
            // -1 when the table is empty or the header lacks the name.
            return this.rows.Count > 0 ? Array.IndexOf(this.rows[0], column) : -1;
        }
    }
}
