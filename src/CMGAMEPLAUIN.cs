using UnityEngine;

/// <summary>
/// Bridge to the CMGAME Android plugin (GameConfig.PAYMENT_JA_PATH[2]), in MMPay's pattern: every
/// call is a silent no-op until init has obtained the plugin instance.
/// </summary>
public static class CMGAMEPLAUIN {

    private static AndroidJavaObject _pluginCMGameObject = null;

    public static void init() {
        if (_pluginCMGameObject == null) {
            using (AndroidJavaClass hAndroidPlugin = new AndroidJavaClass(GameConfig.PAYMENT_JA_PATH[2])) {
                _pluginCMGameObject = hAndroidPlugin.CallStatic<AndroidJavaObject>("instance");
            }
        }

        if (_pluginCMGameObject != null) {
            _pluginCMGameObject.Call("init");
        }
    }

    public static bool inited() {
        return !(_pluginCMGameObject == null);
    }

    public static void quit() {
        if (_pluginCMGameObject != null) {
            _pluginCMGameObject.Call("quit");
        }
    }
}
