/*
 * Lists the states a requirements checker can be in.
 */
namespace Privora.TRACC.Services.RequirementsChecker
{
    public enum CheckerStatus
    {
        None,

        Running,

        Completed,

        Failed
    }
}
