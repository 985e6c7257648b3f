/*
 * Names two Windows registry root hives: local machine and current user.
 */
namespace PointMap.Helpers
{
    public enum RegisteryKeyTypes
    {
        HKEY_LOCAL_MACHINE,
        HKEY_CURRENT_USER
    }
}
