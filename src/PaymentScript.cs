using UnityEngine;

/// <summary>
/// Kept across scenes. Shows the payment channel plugin's own views.
/// </summary>
public class PaymentScript : MonoBehaviour {
    private static PaymentScript _identity = null;

    /// <summary>
    /// Handed to Zenvalia360.login: asks the 360 plugin for a test login.
    /// </summary>
    public bool testLogin = false;

    public static PaymentScript identity() {
        return _identity;
    }

    void Awake() {
        _identity = this;
        DontDestroyOnLoad(gameObject);
    }

    public void CallShowStopView(string _data) {
        CallChannelPlugin("showStopView", _data);
    }

    public void CallShowFullView(string _data) {
        CallChannelPlugin("showFullView", _data);
    }

    private void CallChannelPlugin(string _method, string _data) {
        using (AndroidJavaClass hAndroidPlugin = new AndroidJavaClass(ChannelJavaClass())) {
            AndroidJavaObject _plugin = hAndroidPlugin.CallStatic<AndroidJavaObject>("instance");
            if (_plugin != null) {
                _plugin.Call(_method, _data);
            }
        }
    }

    /// <summary>
    /// The Java class of the bridge PluginManager starts for GameConfig.PaymentFlag.
    /// </summary>
    private static string ChannelJavaClass() {
        switch (GameConfig.PaymentFlag) {
            case 1:
            case 5:
                return GameConfig.PAYMENT_JA_PATH[4];   /* ZenvaliaSky: pay.activity.SkyPay */
            case 2:
            case 4:
                return GameConfig.PAYMENT_JA_PATH[3];   /* MMPay: com.aspire.demo */
            default:
                return GameConfig.PAYMENT_JA_PATH[2];   /* CMGAME */
        }
    }
}
