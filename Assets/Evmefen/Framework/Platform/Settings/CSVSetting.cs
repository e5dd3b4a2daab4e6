namespace Evmefen.Framework.Platform.Settings
{
    /// <summary>
    /// How a CSV text is read into a <see cref="Table"/> and written back.
    /// </summary>
    public class CSVSetting
    {
        public CSVSetting(bool hasColumnHeaders, bool hasRowHeaders)
        {
            this.HasColumnHeaders = hasColumnHeaders;
            this.HasRowHeaders = hasRowHeaders;
            // The separator defaults to a comma, and TrimCells stays false unless it is set.
            this.ColumnSeparator = ',';
        }

        /// <summary>
        /// The first line names the columns.
        /// </summary>
        public bool HasColumnHeaders { get; private set; }

        /// <summary>
        /// The first cell of each line names its row.
        /// </summary>
        public bool HasRowHeaders { get; private set; }

        public char ColumnSeparator { get; set; }

        /// <summary>
        /// Trims whitespace around each cell on read. Save does not put it back.
        /// </summary>
        public bool TrimCells { get; set; }
    }
}
