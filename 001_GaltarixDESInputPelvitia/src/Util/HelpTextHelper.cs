/*
 * Exposes HelpText resource strings, one as a static property and any other by resource key.
 */
namespace Galtarix.DES.Input.Pelvitia.Util {
    public class HelpTextHelper {
        public static string window_mainmenu_logged_off_help_title {
            get { return HelpText.window_mainmenu_logged_off_help_title; }
        }
        public static string GetString(string key) {
            return HelpText.ResourceManager.GetString(key);
        }
    }
}
