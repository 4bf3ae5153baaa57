using UnityEngine;

/// <summary>
/// Kept across scenes. Initialises the payment bridge of GameConfig.PaymentFlag (and Zenvalia360
/// for the 360 channel); the loading page waits for initedChannelKey before it moves on.
/// </summary>
public class PluginManager : MonoBehaviour {
    private static PluginManager _identity = null;

    public bool initedChannelKey = false;

    public static PluginManager identity() {
        return _identity;
    }

    void Awake() {
        _identity = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start() {
        switch (GameConfig.PaymentFlag) {
            case 1:     /* Zenvalia SKY */
            case 5:     /* Skypixel Pay: pay.activity.SkyPay */
                ZenvaliaSky.init();
                break;
            case 2:     /* MM */
            case 4:     /* AspireTech: com.aspire.demo */
                MMPay.init();
                break;
            case 3:     /* CMGAME */
                CMGAMEPLAUIN.init();
                break;
        }

        if (GameConfig.ApkIndex == (int)GameConfig.APK_TYPE.CHINA_360) {
            Zenvalia360.init();
        }
        initedChannelKey = true;
    }
}
