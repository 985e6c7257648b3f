/*
 * Background map providers; None is 0 and is the value of an unset field.
 */
namespace Core.Contract.Setting.WMSMapSetting
{
    public enum MapType
    {
        None = 0,
        GoogleMap,
        BingMap,
        CustomMap,
        OpenStreetMap,
        OsDataHub
    }
}
