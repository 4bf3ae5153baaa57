using UnityEngine;

/// <summary>
/// Bridge to the 360 channel's Android plugin (GameConfig.PAYMENT_JA_PATH[5]), in MMPay's pattern:
/// every call is a silent no-op until init has obtained the plugin instance.
/// </summary>
public static class Zenvalia360 {

    private static AndroidJavaObject _plugin360Object = null;

    public static void init() {
        if (_plugin360Object == null) {
            using (AndroidJavaClass hAndroidPlugin = new AndroidJavaClass(GameConfig.PAYMENT_JA_PATH[5])) {
                _plugin360Object = hAndroidPlugin.CallStatic<AndroidJavaObject>("instance");
            }
        }

        if (_plugin360Object != null) {
            _plugin360Object.Call("init");
        }
    }

    public static bool inited() {
        return !(_plugin360Object == null);
    }

    /// <summary>
    /// The plugin answers later through UnitySendMessage(_caller, _method, "SUCCESS" or an error).
    /// </summary>
    public static void login(string _caller, string _method, bool _testLogin) {
        if (_plugin360Object != null) {
            _plugin360Object.Call("login", _caller, _method, _testLogin);
        }
    }

    /// <summary>
    /// The 360 SDK shows its own exit dialog and ends the app itself.
    /// </summary>
    public static void quit(string _caller, string _method) {
        if (_plugin360Object != null) {
            _plugin360Object.Call("quit", _caller, _method);
        }
    }
}
