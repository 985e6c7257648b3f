/*
 * License kinds; Unknown is 0, so an unset value reads as Unknown.
 */
namespace Core.Contract.LicenseCenter
{
    public enum LicenseTypeEnum
    {
        Unknown,
        Debug,
        Individual,
        Concurrent
    }
}
