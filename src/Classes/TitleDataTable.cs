/*
 * Describes the title table for the base SerializedDataTable. createSchema adds seven columns, all
 * strings except state, which is a 16-bit integer. getInstance hands the table name and folder to
 * the base class's generic load, which returns a TitleDataTable.
 */
using System;

namespace eLibrary.Classes
{
    /// <summary>
    /// The user's titles, one row each, kept in &lt;folder&gt;/&lt;tableName&gt;.xdb.
    /// </summary>
    public class TitleDataTable : SerializedDataTable
    {
        public static TitleDataTable getInstance(string tableName, string folder)
        {
            return load<TitleDataTable>(tableName, folder);
        }

        protected override void createSchema()
        {
            Columns.Add("titleName", typeof(string));
            Columns.Add("state", typeof(Int16));
            Columns.Add("publisher", typeof(string));
            Columns.Add("size", typeof(string));
            Columns.Add("titleId", typeof(string));
            Columns.Add("rootDir", typeof(string));
            Columns.Add("launchFile", typeof(string));
        }
    }
}
