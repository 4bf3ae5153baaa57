/*
 * Wraps a second Android payment plugin in the same way. init obtains a static instance once,
 * sends an init call, then calls initPlatform with an empty caller and class plus the stored app,
 * channel and merchant values. initPlatform can repeat that last call with a real caller and
 * class, and pay forwards a product string chosen by index. Every call is skipped while the plugin
 * object is null.
 */
using UnityEngine;


/// <summary>
/// AP,appid,channelid欄位
/// </summary>
public class ZenvaliaSky : MonoBehaviour {

    protected static AndroidJavaObject _skyPluginObject = null;

    /// <summary>
    /// 應用方的支付AppID
    /// </summary>
    private static string _APPID = "YOUR_SKY_APP_ID"; 
    /// <summary>
    /// 渠道號
    /// </summary>
    private static string _CHANNELID = "1_zhiyifu_";
    /// <summary>
    /// 商戶號
    /// </summary>
    private static string _MerchantId = string.Empty;
    /// <summary>
    /// 商戶密碼
    /// </summary>
    private static string _MerchantPW = string.Empty;

    /// <summary>
    /// Each entry starts with its own zero-based position before the comma, matching the index pay
    /// looks it up by. The whole string is sent unchanged.
    /// </summary>
    public static string[] _skyPayProduct = new string[]{
        "0,200",   /* 1 actor */
        "1,500",    /* 2 actor */
        "2,1000",    /* 3 actor */
        "3,2000",     /* 4 actor */
        "4,3000",     /* 5 actor */
        "5,600",     /* 6 */
        "6,2000",      /* 7 */
        "7,200",      /* 8 */
        "8,200",       /* 9 */
        "9,2000",  /* 10 */
        "10,300", /* 11 */
        "11,1200", /* 12 */
        "12,600", /* 13 */
        "13,100", /* 14 */
        "14,2000"}; /* 15 */

    public static void init() {
        if (_skyPluginObject == null) {
            using (AndroidJavaClass hAndroidPlugin = new AndroidJavaClass("pay.activity.SkyPay")) {
                Debug.Log("init state");
                // The class handle is disposed after use; only the returned instance is kept in
                // the static field.
                _skyPluginObject = hAndroidPlugin.CallStatic<AndroidJavaObject>("instance");
            }
        }

        if (_skyPluginObject != null) {
            Debug.Log("init test");
            _skyPluginObject.Call("init", "init-test", "0");
        }

        if (_skyPluginObject != null) {
            // Caller and class are empty here; a later initPlatform call can send real ones.
            _skyPluginObject.Call("initPlatform",
                string.Empty, string.Empty, _APPID, _CHANNELID, _MerchantId, _MerchantPW);
        }
    }

    public static bool inited() {
        return !(_skyPluginObject == null);
    }

    /// <summary>
    /// 初始化支付SDK
    ///appid : 應用方協商的支付AppID；
    ///MerchantId：協商的商戶號;
    ///Merchant Password：協商的商戶號密碼;
    ///ChannelId：應用方在支付平台的渠道號；
    /// </summary>
    public static void initPlatform(string _caller, string _class) {
            if (_skyPluginObject != null) {
                _skyPluginObject.Call("initPlatform", _caller, _class, _APPID, _CHANNELID, _MerchantId, _MerchantPW);
            }
    }

    /// <summary>
    /// 支付
    /// 呼叫者,類別,計費點,資訊,細節,是否免費
    /// </summary>
    public static void pay(string _caller,string _class,string _productIdentifier,string _infor="",string _detail="",bool _freePayment=false) {
        if (_skyPluginObject != null) {
            // int.Parse of the identifier picks the entry, so "2" sends "2,1000". Non-numeric
            // text, or a value outside 0 to 14, throws before any call is made.
            _skyPluginObject.Call("onPay", _caller, _class, _skyPayProduct[int.Parse(_productIdentifier)],_infor,_detail,_freePayment);
        }
    }

    /// <summary>
    /// Only logs the string it receives.
    /// </summary>
    public void CallBackSky(string _data) {
        Debug.Log(_data);
    }
}
