/*
 * Constant names for two visual state groups, busy status and visibility, each with its two
 * states.
 */
namespace Core.Themes.Controls {
    internal static class VisualStates {
        public const string GroupBusyStatus = "BusyStatusStates";
        public const string StateBusy = "Busy";
        public const string StateIdle = "Idle";

        public const string GroupVisibility = "VisibilityStates";
        public const string StateVisible = "Visible";
        public const string StateHidden = "Hidden";
    }
}
