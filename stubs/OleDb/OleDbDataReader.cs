// Stand-in for the ACE/Jet OleDb provider (System.Data.OleDb), which does not exist on Linux:
// reads the rows of one sheet (after the header row when HDR=YES); empty cells are DBNull.
namespace System.Data.OleDb
{
    public class OleDbDataReader
    {
        private readonly ExcelSheet sheet;
        private int row = -1;

        internal OleDbDataReader(ExcelSheet sheet)
        {
            this.sheet = sheet;
        }

        public bool Read()
        {
            if (row < sheet.Rows.Count)
                row++;
            return row < sheet.Rows.Count;
        }

        public object GetValue(int ordinal)
        {
            if (row < 0 || row >= sheet.Rows.Count)
                throw new InvalidOperationException("No data exists for the row/column.");
            return sheet.Rows[row][ordinal];
        }

        public void Close()
        {
            row = sheet.Rows.Count;
        }
    }
}
