// Stand-in for the ACE/Jet OleDb provider (System.Data.OleDb), which does not exist on Linux:
// "SELECT * FROM [Sheet1$]" over a sheet that OleDbConnection read with ExcelDataReader.
namespace System.Data.OleDb
{
    public class OleDbCommand
    {
        private readonly string commandText;
        private readonly OleDbConnection connection;

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            this.commandText = commandText;
            this.connection = connection;
        }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(connection.FindSheet(commandText));
        }
    }
}
