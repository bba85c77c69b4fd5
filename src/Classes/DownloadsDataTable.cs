namespace eLibrary.Classes
{
    /// <summary>
    /// The details of the titles not yet downloaded (their DownloadInfo as XML, by title ID), kept
    /// in &lt;folder&gt;/&lt;tableName&gt;.xdb so that a download can be started after a restart.
    /// </summary>
    public class DownloadsDataTable : SerializedDataTable
    {
        public static DownloadsDataTable getInstance(string tableName, string folder)
        {
            return load<DownloadsDataTable>(tableName, folder);
        }

        protected override void createSchema()
        {
            Columns.Add("titleId", typeof(string));
            Columns.Add("downloadInfo", typeof(string));
        }
    }
}
