/*
 * Static wrapper around an Android Java payment plugin. init fetches the plugin object once
 * through a static instance call, then sends it the app id and key followed by an app
 * initialisation call. initPlatform and pay forward to the same object and do nothing if init has
 * not obtained it. The class is a MonoBehaviour only for CallBack, which logs what it receives.
 */
using UnityEngine;


public class MMPay : MonoBehaviour {


    protected static AndroidJavaObject _pluginMMPayObject = null;

    /// <summary>
    /// 測試帳號
    /// </summary>
    private static string mmAPPID = "YOUR_MM_APP_ID";
    /// <summary>
    /// 測試帳號
    /// </summary>
    private static string mmAPPKEY = "YOUR_MM_APP_KEY";

    /// <summary>
    /// 測試計費點
    /// </summary>
    public static string[] _mmPayProduct = new string[]{
        "30000876822616",   /* 1 */
        "30000876822617",   /* 2 */
        "30000876822618",   /* 3 */
        "30000876822619",   /* 4 */
        "30000876822620",   /* 5 */
        "30000876822621",   /* 6 */
        "30000876822622",   /* 7 */
        "30000876822623",   /* 8 */
        "30000876822624",   /* 9 */
        "30000876822625",   /* 10 */
        "30000876822626",   /* 11 */
        "30000876822627",   /* 12 */
        "30000876822628",   /* 13 */
        "30000876822629",   /* 14 */
        "30000876822630",   /* 15 */
    };


    public static void init() {
        if (_pluginMMPayObject == null) {
            // The using block disposes the class handle, while the object it returns is kept in
            // the static field for later calls.
            using (AndroidJavaClass hAndroidPlugin = new AndroidJavaClass("com.aspire.demo.MainActivity")) {
                Debug.Log("init state");
                _pluginMMPayObject = hAndroidPlugin.CallStatic<AndroidJavaObject>("instance");
            }
        }

        if (_pluginMMPayObject != null) {
            Debug.Log("init test");
            _pluginMMPayObject.Call("init", "Caller", "Class", mmAPPID, mmAPPKEY);
        }

        if (_pluginMMPayObject != null) {
            Debug.Log("init App");
            _pluginMMPayObject.Call("initializeApp", "Caller", "Class");
        }
    }

    public static bool inited() {
        // True once a plugin object has been obtained; it does not report whether the Java-side
        // init calls succeeded.
        return !(_pluginMMPayObject == null);
    }

    public static void initPlatform(string _caller, string _class, string _detail = "", bool _freePayment = false) {
        if (_pluginMMPayObject != null) {
            _pluginMMPayObject.Call("initPlatform", _caller, _class, _detail, _freePayment);
        }
    }

    public static void pay(string _caller, string _class, string _productIdentifier, string _infor = "", string _detail = "", bool _freePayment = false) {
        if (_pluginMMPayObject != null) {
            Debug.Log("pay");
            // The identifier string is parsed as a zero-based index into _mmPayProduct, so "0"
            // sends the entry marked 1 and "14" sends the last one. Non-numeric text throws
            // FormatException, and values outside 0 to 14 throw IndexOutOfRangeException.
            _pluginMMPayObject.Call("onPay", _caller, _class, _mmPayProduct[int.Parse(_productIdentifier)], _infor, _detail, _freePayment);
        } else {
            Debug.Log("null");
        }
    }

    public void CallBack(string _test) {
        Debug.Log("callback : " + _test);
    }
}
