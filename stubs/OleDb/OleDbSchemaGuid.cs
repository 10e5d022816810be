// Stand-in for the ACE/Jet OleDb provider (System.Data.OleDb), which does not exist on Linux:
// the schema GUID that the import pages pass to OleDbConnection.GetOleDbSchemaTable.
using System;

namespace System.Data.OleDb
{
    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
    }
}
