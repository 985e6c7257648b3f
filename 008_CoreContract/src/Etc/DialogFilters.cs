/*
 * Holds constant filter strings in the description|pattern format that file dialog Filter
 * properties take: display text and wildcard patterns alternate between vertical bars, and several
 * patterns in one segment are separated by semicolons. The class has no behavior. The first pair
 * in each string is the entry a dialog selects by default.
 */
namespace Core.Contract.Etc
{
    public class DialogFilters
    {
        /// <summary>
        /// A single description and pattern pair, so only .core files are offered. The verbatim
        /// prefix changes nothing here because the text has no backslashes.
        /// </summary>
        public const string PrivoraCoreProject = @"Privora Core Project (*.core)|*.core";
        public const string ShapeFile = "Shape File (*.shp)|*.shp";
        /// <summary>
        /// Starts with a combined entry matching both .shp and .tab, then one entry per extension,
        /// so the default selection shows both kinds together.
        /// </summary>
        public const string SpatialFile = "All Supported Types|*.shp;*.tab;|Shape Files (*.shp)|*.shp|Tab Files (*.tab)|*.tab";
        public const string ImportDemographic = "All Supported Types|*.xls;*.xlsx;*.csv|Excel Files (*.xls,*.xlsx)|*.xls;*.xlsx|CSV Files (*.csv)|*.csv";
        public const string License = "All Supported Types|*.license;*.license;";

        /// <summary>
        /// Because this is const, the concatenated pieces are joined at compile time into one
        /// string. It yields six pairs, and the first lists every supported extension.
        /// </summary>
        public const string AddSource =
            "All Supported Types|*.shp;*.tab;*.csv;*.tif;*.jpg;*.bmp;*.png;*.csv;*.xls;*.xlsx;*.mdb;*.accdb;*.gz|"
            + "Shape Files (*.shp)|*.shp|"
            + "Tab Files (*.tab)|*.tab|"
            + "CSV Files (*.csv)|*.csv|"
            + "Raster Files (*.tif,*.jpg,*.bmp,*.png)|*.tif;*.jpg;*.bmp;*.png|"
            + "GML Files (*.gz)|*.gz";
        /// <summary>
        /// Keeps the same combined first entry as AddSource but stops after the CSV pair, giving
        /// four pairs.
        /// </summary>
        public const string AddSourceWithoutRaster =
            "All Supported Types|*.shp;*.tab;*.csv;*.tif;*.jpg;*.bmp;*.png;*.csv;*.xls;*.xlsx;*.mdb;*.accdb;*.gz|"
            + "Shape Files (*.shp)|*.shp|"
            + "Tab Files (*.tab)|*.tab|"
            + "CSV Files (*.csv)|*.csv";
        public const string Backup = "Backup File (*.bak)|*.bak";
        /// <summary>
        /// The Access and Excel descriptions have no patterns in parentheses, so only their text
        /// before the bar is displayed.
        /// </summary>
        public const string TrafficMaster =
            "All Supported Types|*.csv;*.xls;*.xlsx;*.mdb;*.accdb|" +
            "Access Files |*.mdb;*.accdb|" +
            "Excel Files |*.xls;*.xlsx|" +
            "CSV Files (*.csv)|*.csv";

        /// <summary>
        /// The combined first pair lets one selection show both .cif and .xml files, ahead of the
        /// per-format pairs.
        /// </summary>
        public const string PTNetworkFile =
            "All Supported Types|*.cif;*.xml|" +
            "CIF Files (*.cif)|*.cif|" +
            "TransXChange Files (*.xml)|*.xml";

        // Zip File filter
        public const string ZipFile = @"Zip File (*.zip)|*.zip";

        // Export file as Comma Separated Values (CSV) filter
        public const string CSV = "CSV File (*.csv)|*.csv";

        //Image files
        public const string Image = "All Supported Types|*.jpg;*.jpeg;*.png;*.tiff;*.bmp;*.gif|" +
                                    "Jpeg Files (*.jpeg)|*.jpeg|" +
                                    "Png Files (*.png)|*.png|" +
                                    "Bitmap Files (*.bmp)|*.bmp|" +
                                    "Gif Files (*.gif)|*.gif|" +
                                    "Tiff Files (*.tiff)|*.tiff";

        //Backup
        public const string ZipFileAndBakFile = @"Zip Files (*.zip)|*.zip|Backup Files (*.Bak)|*.Bak";
    }
}
