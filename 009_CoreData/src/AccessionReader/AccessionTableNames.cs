namespace Core.Data.AccessionReader
{
    /// <summary>
    /// Tables of an Accession file that the readers use; the member name is the table name.
    /// </summary>
    public enum AccessionTableNames
    {
        tbl_DestinationSets,
        tbl_Destinations
    }
}
