/*
 * Declares two exceptions that add nothing to CifImportException.
 */
namespace Privora.IO.Contract
{
    public class PTNetworkWithNoJournyException : CifImportException
    {
    }
    public class TransXChangeWithNoJournyException : CifImportException
    {
    }
}
