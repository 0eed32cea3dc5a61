// Stand-in for Hotkey, the Windows keyboard hook (Alt+F4, Alt+Tab, Ctrl+Esc...) and the
// Ctrl+Alt+Delete policy switch. There is no such hook or policy under Mono/X11: the calls do
// nothing, and SetCtrlAltDeleteStatus reports success (null = no failing registry key).
namespace PanelExpress
{
    public static class Hotkey
    {
        public static void Disable() { }

        public static void Enable() { }

        public static string SetCtrlAltDeleteStatus(int status) { return null; }
    }
}
