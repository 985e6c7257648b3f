// Stands in for System.Data.OleDb.OleDbSchemaGuid: the schema rowsets the readers ask for.
using System;

namespace System.Data.OleDb
{
    public sealed class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid Columns = new Guid("c8b52214-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid Views = new Guid("c8b5222c-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid Table_Constraints = new Guid("c8b52212-5cf3-11ce-ade5-00aa0044773d");
    }
}
