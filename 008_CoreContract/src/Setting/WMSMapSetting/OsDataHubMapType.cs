/*
 * Map styles with explicit values 2, 4 and 6, so the default value 0 matches no member.
 */
namespace Core.Contract.Setting.WMSMapSetting
{
    public enum OsDataHubMapType
    {
        Light = 2,
        Outdoor = 4,
        Road = 6,
    }
}
