namespace Privora.IO.Contract
{
    /// <summary>
    /// How desktop database and spreadsheet files are read. DirectOLEDB uses the Jet 4.0 provider,
    /// DirectACE the ACE 12.0 provider, both in this process; Proxied runs them in the OLEDBProxy
    /// program. Jet, ACE and OleDb are the names the proxy program and the settings use.
    /// </summary>
    public enum AccessReaderEngine
    {
        DirectOLEDB,
        DirectACE,
        Proxied,
        Jet = DirectOLEDB,
        ACE = DirectACE,
        OleDb = DirectACE
    }
}
