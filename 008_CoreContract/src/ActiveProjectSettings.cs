/*
 * Process-wide static holder for the active project's speed unit, which any caller can read or
 * write.
 */
using Core.Common.Enumerations;

namespace Core.Contract
{
    public static class ActiveProjectSettings
    {
        #region Properties

        public static SpeedUnit SpeedUnit { get; set; }

        #endregion Properties
    }
}
