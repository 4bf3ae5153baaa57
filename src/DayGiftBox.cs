using UnityEngine;

/**
 * 每日礼物 弹框 (the day-gift popup of the main page) and the gift types.
 */
public class DayGiftBox : PopupBoxScript {
    // Items 1..10 are stored by their value as item ids; patches and boxes as special item ids.
    public enum GiftType {
        NullType = -1,
        XChange = 1,
        Box = 2,
        Five = 3,
        BarCode = 4,
        VIP01 = 5,
        SpeedUp = 6,
        RePlay = 7,
        Magnet = 8,
        Fly = 9,
        FreePlay = 10,
        Gold = 101,
        Coin = 102,
        Patch_Panda = 401,
        Patch_Dog = 402,
        Patch_Cat = 403,
        Patch_Duck = 404,
        Patch_HalloWeen = 405,
        Patch_Promotion = 406,
        DoubleDayGift = 501,
        VIPGiftBox = 502,
        GiftBox = 503,
        Dollar6Box = 505,
    }

    /// <summary>
    /// "Resources/GiftIcon/" + the type's name, e.g. "Resources/GiftIcon/Gold"; string.Empty for
    /// NullType and for values that are no GiftType.
    /// </summary>
    public static string GetBoxIconResourcesPath( GiftType _type ){
        if( _type == GiftType.NullType || !System.Enum.IsDefined( typeof(GiftType), _type ) ){
            return string.Empty;
        }
        return "Resources/GiftIcon/" + _type;
    }
}
