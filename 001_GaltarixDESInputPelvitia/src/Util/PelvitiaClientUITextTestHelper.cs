/*
 * Looks up a PelvitiaClientUIText resource string by key, returning whatever
 * ResourceManager.GetString returns.
 */
using Galtarix.DES.Input.Pelvitia.Properties;

namespace Galtarix.DES.Input.Pelvitia.Util {
    public class PelvitiaClientUITextTestHelper {
        public static string GetString(string key) {
            return PelvitiaClientUIText.ResourceManager.GetString(key);
        }
    }
}
