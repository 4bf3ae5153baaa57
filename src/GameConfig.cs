/*
 * Holds static build settings and lookup tables: feature flags, storage key strings, screen names,
 * message text and per-product payment rows, together with helpers that turn gift-box types into
 * item grants. PaymentFlag both picks a column of SHOP_PAYMENT in GetActorPayMentId and chooses
 * which set of box contents GetGiftBoxInfor returns. AddGiftWithGiftBoxType reads a content string
 * from GetGiftBoxInfor, grants the box's own id, passes each listed entry to AddGiftWithItemTool,
 * and saves the player's prefs once at the end. The date helpers read the device's local clock.
 */
using System;
using UnityEngine;

/// <summary>
/// All members are static and set by field initializers, which run in textual order when the class
/// is first used. The two flags initialised from PaymentFlag != 2 therefore see its initial 3 and
/// become true. Later writes to PaymentFlag do not recompute them.
/// </summary>
public static class GameConfig {

    /// <summary>
    /// 改版本VIP數量設定
    /// 1 : 女神版
    /// 2 : 三人行
    /// 3 : 女神版0922
    /// 4 : 新DATA組封裝有動畫
    /// 5 : 宣傳文字版
    /// 6 : 原始base2
    /// </summary>
    public static bool Release = true;


    /// <summary>
    /// 三方的付款宣告
    /// 1 : Zenvalia SKY
    /// 2 : MM
    /// 3 : CMGAME
    /// 4 : AspireTech
    /// 5 : Skypixel Pay
    /// </summary>

    /// <summary>
    /// 該版本的標記 v18號後取消
    /// </summary>
    public static string VersCode = "v1.2.0";

    /// <summary>
    /// AP方編號
    /// </summary>
    public static int ApkIndex = 10;

    /// <summary>
    /// ApkIndex values the code tests by name
    /// </summary>
    public enum APK_TYPE {
        /// <summary>
        /// Without explicit values, the first two members are 0 and 1. CHINA_360 is pinned at 7, so
        /// the values 2 to 6, and the current ApkIndex of 10, have no named member.
        /// </summary>
        DEMO,
        UMENG,
        CHINA_360 = 7
    }

    /// <summary>
    /// 付費通道標記
    /// </summary>
    public static int PaymentFlag = 3;

    /// <summary>
    /// 溢油禮包能力卡
    /// </summary>
    public static DayGiftBox.GiftType PromotionPatch = DayGiftBox.GiftType.NullType;

    /// <summary>
    /// 打六塊美金的獎品
    /// </summary>
    public static DayGiftBox.GiftType SellBoxId = DayGiftBox.GiftType.Dollar6Box;

    /// <summary>
    /// debug 用
    /// </summary>
    public static bool DebugLog = false;

    /// <summary>
    /// debug 用含機率
    /// </summary>
    public static bool DebugMode = false;

    /// <summary>
    ///  用於跳到最遠距離 ( true 過場景 false 不過場景)
    /// </summary>
    public static bool DebugJump = false;

    /// <summary>
    ///  用於跳到最遠距離 ( true 不會過場景 false 會過場景)
    /// </summary>
    public static bool DebugMove = false;

    /// <summary>
    ///  生成一個地板(延伸一個地板 蛋別擋住視線)( true 不會產生 false 會產生)
    /// </summary>
    public static bool DebugNullMap = false;

    /// <summary>
    /// 用於得到的體力是一般值 ( true 全部一般值 false 搖出來的機率出現)
    /// </summary>
    public static bool ShowGoldBox = false;

    /// <summary>
    /// 教學關設定 true 有 false 沒有
    /// </summary>
    public static bool PlayTutorial = true;

    /// <summary>
    /// 開啟UMENG
    /// </summary>
    public static bool EnableUMengPushMessage = PaymentFlag != 2;

    /// <summary>
    /// 開啟FLURRY
    /// </summary>
    public static bool EnableFlurry = PaymentFlag != 2;

    /// <summary>
    /// 是否開啟TALKINGDATA
    /// </summary>
    public static bool EnableTalkingData = false;

    /// <summary>
    /// VersionOne is not read anywhere.
    /// </summary>
    public static bool VersionOne = false;

    /// <summary>
    /// 教學關的key
    /// </summary>
    public static string PLAYERPREFS_TUTORIAL_KEY = "PLAYTUTORIAL";

    /// <summary>
    /// These key strings are static but neither readonly nor const, so any code can reassign them
    /// at run time.
    /// </summary>
    public static string PLAYERPREFS_MUSIC_VALUE = "MUSIC";

    public static string PLAYERPREFS_SONG_VALUE = "SONG";

    /// <summary>
    /// 自訂TOUCH BUTTON 位置
    /// </summary>
    public static string PLAYERPREFS_UI_BTNPOINT = "BTNPOINT";

    /// <summary>
    /// 自訂TOUCH BUTTON BOUND
    /// </summary>
    public static string PLAYERPREFS_UI_BTNUPDOWN = "BTNUDPOINT";

    /// <summary>
    /// GAMECOTROLLER KEY
    /// </summary>
    public static string PLAYERPREFS_CONTROLL_KEY = "TOUCHCONTROLL";

    /// <summary>
    /// 7912大禮包的KEY
    /// </summary>
    public static string PLAYERPREFS_PROMOTION_GIFTBOX = "SUPERGIFTBOX";

    /// <summary>
    /// 給UI的畫面代號
    /// </summary>
    public static string SCREEN_MAIN = "2Main";

    /// <summary>
    /// 進入的房間有可能是0~10
    /// EX:3Room3
    /// </summary> 
    public static string SCREEN_GAME_ROOM = "3Room0";

    /// <summary>
    /// loading畫面
    /// </summary>
    public static string SCREEN_LOADING = "4LoadPage";

    /// <summary>
    /// HeadIconId is not read anywhere.
    /// </summary>
    public static int HeadIconId = 1;

    /// <summary>
    /// 通知TYPE 通知ID
    /// </summary>
    public static int[] GAME_MESSAGE_FLAG = new int[]{0, 4, 6, 12 };

    /// <summary>
    /// MESSAGE 會直接跳訊息
    /// </summary>
    public static string[] GAME_MESSAGE = new string[]{
        "於你装置内，找不到合适的条码扫瞄器。",  /* 0 */
        "不正确的条码。",       /* 1 */
        "条码已经重复使用。",   /* 2 */
        "扫瞄券不足。"   ,      /* 3 */
        "错误的兑换序号。"  ,/* 4 */
        "重复的兑换序号。"  ,    /* 5 */
        "欢迎来到小伙伴们的房间！",     /* 6 */
        "现在一起来解锁乐乐让他支\n持酷宝们吧！"  ,   /* 7 */ 
        "解锁後记得要「选定」小伙伴喔！"    , /* 8 */
        "伙伴每天有出击的次数限制",       /* 9 */
        "可以升级让他们陪你多一会！",     /* 10 */
        "现在一起继续快乐酷跑吧！",    /* 11 */
        "可以选择任何角色以\n最高等级的状态试玩一次！" };    /* 12 */


    /// <summary>
    /// 判斷是否需要安裝支付寶
    /// </summary>
    public static string[] PAYMENT_JA_PATH = new string[]{
        "com.example.unipayoutline.MainActivity" ,  /* 0 */
        "com.zenvalia.egamepay.MainActivity" ,  /* 1 */
        "com.zenvalia.cmgame.MainActivity" ,  /* 2 */
        "com.aspire.demo.MainActivity" ,  /* 3 */
        "pay.activity.SkyPay" ,  /* 4 */
        "com.happyqbot.chs"};    /* 5 */


    /// <summary>
    /// 7 is the last column index of each SHOP_PAYMENT row, whose eight entries run from 0 to 7.
    /// </summary>
    public static int PAYMENT_INFOR_FLAG = 7;

    /// <summary>
    /// PAYMENT SCRIPT
    /// 0 : 產品的IDENTIY
    /// 1 : 產品的依定價位產生的 CODE
    /// 2 : 產品的計費編碼
    /// 3 : 自定義訊息
    /// 4 : 交易序號
    /// 5 : 文字遮罩 碼表
    /// 6 : 自定義訊息
    /// 7 : ANDROID顯示訊息
    /// </summary>
    public static string[,] SHOP_PAYMENT = new string[,]{
        /* UNI */
        {"012", "5042100", "012", "11", "11", "11", "actor2", "解锁酷宝"},     /* 1 actor */
        {"012", "5042100", "012", "11", "11", "11", "actor3", "解锁酷宝"},    /* 2 actor */
        {"012", "5042100", "012", "11", "11", "11", "actor4", "解锁酷宝"},    /* 3 actor */
        {"012", "5042100", "012", "11", "11", "11", "actor5", "解锁酷宝"},     /* 4 actor */
        /* EGAME (手機遊戲內嵌) */
        {"006", "5042089", "001", "00", "00", "00", "gold20", "一堆宝石-20宝石"},       /* 5 20顆寶石 */
        {"001", "5042090", "002", "01", "01", "01", "gold50", "一大堆宝石-60宝石"},        /* 6 50顆寶石 */
        {"002", "5042091", "003", "02", "02", "02", "gold100", "一盒宝石-130宝石"},      /* 7 100顆寶石 */
        {"003", "5042092", "004", "03", "03", "03", "gold200", "一车宝石-300宝石"},      /* 8 200 顆寶石 */
        {"004", "5042093", "005", "04", "04", "04", "gold300", "宝石山-500宝石"},      /* 9 300顆寶石 */
        /* 909陽光世紀 */
        {"xxx", "xxxxxxx", "xxx", "xx", "xx", "xx", "vip","x" },      /* 10 VIP */
        {"001", "5042090", "002", "01", "01", "01", "gold60", "一大堆宝石-60宝石"},        /* 11 60顆寶石 */
        /* UNI */
        {"008", "5042096", "008", "07", "07", "07", "xchange10", "酷变x10"},    /* 12 變色龍 */
        {"009", "5042097", "009", "08", "08", "08", "magnet10", "磁石x10"},     /*  13 磁石 */
        {"xxx", "xxxxxxx", "xxx", "xx", "xx", "xx", "giftbox", "x"},    /* 14 體力 */
        {"007", "5042095", "007", "06", "06", "06", "vipgiftbox", "激活VIP"},     /* 15 VIP禮包 */             
        {"005", "5042094", "006", "05", "05", "05", "norgiftbox", "精选礼包"},      /* 16 一般禮包 每日禮包*/
        {"014", "5042102", "014", "13", "13", "13", "fly1", "蜻蜓飞飞" },         /* 17 蜻蜓1 */
        {"011", "5042099", "011", "10", "10", "10", "replay", "快速复活"},         /* 18 復活 */
        {"013", "5042101", "013", "12", "12", "12", "timegiftbox", "复活大礼包"},     /* 19 復活禮包 */
        {"010", "5042098", "010", "09", "09", "09", "upfulllevel", "一键满级"},     /* 20 滿級VIP */
        {"015", "5052409", "015", "14", "11", "11", "supergiftbox", "超级礼包"},      /* 21 超級禮包 */
        {"018", "5065858", "016", "10", "10", "10", "replay", "快速复活"},        /* 22 復活(浴血) */
    };

    /// <summary>
    /// 電信商的付費金額表
    /// 1 : CT USD
    /// 0 : 產品的IDENTIY
    /// </summary>
    public static string[,] SHOP_PAYMENT_DOLLAR = new string[,]
    {
        /* UNI */
        {"12", "12", "12", "12" , "12", "12", "ALLActor"},     /* 1 actor */
        {"12", "12", "12", "12" , "12", "12", "RedFrog"},    /* 2 actor */
        {"12", "12", "12", "12" , "12", "12", "actor4"},    /* 3 actor */
        {"12", "12", "12", "12" , "12", "12", "actor5"},     /* 4 actor */
        /* EGAME (手機遊戲內嵌) */
        {"02", "02", "02", "02" , "02", "02", "gold20"},       /* 5 20顆寶石 */
        {"05", "05", "05", "05" , "05", "05", "gold50"},        /* 6 50顆寶石 */
        {"10", "10", "10", "10" , "10", "10", "gold100"},      /* 7 100顆寶石 */
        {"20", "20", "20", "20" , "20", "20", "gold200"},      /* 8 200 顆寶石 */
        {"30", "30", "30", "30" , "30", "30", "gold300"},      /* 9 300顆寶石 */
        /* 909陽光世紀 */
        {"xx", "xx", "xx", "xx" , "xx", "xx", "vip"},      /* 10 VIP */
        {"05", "05", "05", "05" , "05", "05", "gold60"},        /* 11 60顆 */
        /* UNI */
        {"02", "02", "02", "02" , "02", "02", "xchange10"},    /* 12 變色龍 */
        {"02", "02", "02", "02" , "02", "02", "magnet10"},     /*  13 磁石 */
        {"xx", "xx", "xx", "xx" , "xx", "xx", "giftbox"},    /* 14 體力 */
        {"20", "20", "20", "20" , "20", "20", "vipgiftbox"},     /* 15 VIP禮包 */                
        {"06", "06", "06", "06" , "06", "06", "normalgiftbox"},      /* 16 一般禮包 每日禮包*/
        {"01", "01", "01", "01" , "01", "01", "fly1" },         /* 17 蜻蜓1 */
        {"01", "01", "01", "01" , "01", "01", "replay"},         /* 18 復活 */
        {"06", "06", "06", "06" , "06", "06", "timegiftbox"},     /* 19 復活禮包 */
        {"20", "20", "20", "20" , "20", "20", "upfulllevel"},     /* 20 滿級VIP */
        {"20", "20", "20", "20" , "20", "20", "supergiftbox"},     /* 21 超級禮包 */
        {"02", "02", "02", "02" , "02", "02", "replay"},         /* 22 復活(浴血) */
     };

    /// <summary>
    /// 取得該角色的付款id
    /// </summary>
    public static string GetActorPayMentId(string _name)
    {
        // Names are matched with ==, which is exact and case-sensitive. Each known actor maps to a
        // fixed row, and PaymentFlag supplies the column. With PaymentFlag 3, "Actor_004_KaiTe"
        // reads SHOP_PAYMENT[2, 3], which holds "11".
        if (_name == "Actor_002_XiongMao") {
            return SHOP_PAYMENT[0, PaymentFlag];
        }
        else if (_name == "Actor_003_Dog") {
            return SHOP_PAYMENT[1, PaymentFlag];
        }
        else if (_name == "Actor_004_KaiTe") {
            return SHOP_PAYMENT[2, PaymentFlag];
        }
        else if (_name == "Actor_005_YaXiaoBai") {
            return SHOP_PAYMENT[3, PaymentFlag];
        }
        else if (_name == "Actor_001_RedFrog_Halloween") {
            // This name shares row 0 with Actor_002_XiongMao.
            return SHOP_PAYMENT[0, PaymentFlag];
        }

        // Any other name, null included, falls back to row 0, so an unknown actor still gets a
        // value. PaymentFlag must stay within 0 to 7, or the array lookup throws
        // IndexOutOfRangeException.
        return SHOP_PAYMENT[0, PaymentFlag];
    }

    
    /// <summary>
    /// A PaymentFlag of 4 selects the second set of box contents; every other value, including the
    /// current 3, selects the first. Each string is a box id, then '&lt;', then entries separated
    /// by '&gt;'. AddGiftWithGiftBoxType parses the part before '&lt;' with int.Parse and passes
    /// each entry to GiftData.init.
    /// </summary>
    public static string GetGiftBoxInfor(DayGiftBox.GiftType _gift)
    {
        if (PaymentFlag != 4)
        {
            switch (_gift)
            {
                case DayGiftBox.GiftType.VIPGiftBox:
                    return "502<5,1>501,1>101,100>1,10";
                case DayGiftBox.GiftType.GiftBox:
                    return "503<1,20>9,20>8,20";
                case DayGiftBox.GiftType.Dollar6Box:
                    return "505<9,20>3,20>101,100";
            }
        }
        else
        {
            switch (_gift)
            {
                case DayGiftBox.GiftType.VIPGiftBox:
                    return "502<5,1>501,1>101,50>1,10";
                case DayGiftBox.GiftType.GiftBox:
                    return "503<1,3>9,3>8,3>102,6666>101,66";
                case DayGiftBox.GiftType.Dollar6Box:
                    return "505<1,5>9,5>8,5>102,88888>101,188";
            }
        }
        // Gift types other than the three listed reach this line under either flag and get null.
        return null;
    }

    /* 禮包獎品 */
    /// <summary>
    /// 索取六塊美金的禮物
    /// </summary>
    public static bool AddGiftWithGiftBoxType(DayGiftBox.GiftType _giftType)
    {
        PlayerPref pp = PlayerPref.identity();
        string gift = GetGiftBoxInfor(_giftType);
        // Splitting on '<' gives the box id and the entry list. A string without '<' yields one
        // part, so only the box id is granted.
        string[] gifts = gift.Split('<');
        // The box id itself is recorded once as a special item before any of its contents.
        pp.prefData.AddSPItem(int.Parse(gifts[0]), 1);
        // Exactly two parts are required; a string with more than one '<' has all of its entries
        // skipped.
        if (gifts.Length == 2)
        {
            string[] subGift = gifts[1].Split('>');
            for (int i = 0; i < subGift.Length; i++)
            {
                GiftData gData = new GiftData();
                // An entry that GiftData.init rejects is skipped, and the loop moves on to the
                // next one.
                if (gData.init(subGift[i]))
                {
                    AddGiftWithItemTool(gData.giftType, gData.count);
                }
            }
        }
        // One save follows all the grants; the Add calls above are not each followed by their own
        // Save here.
        pp.Save();
        // Returns true whatever the individual AddGiftWithItemTool calls returned.
        return true;
    }


    /// <summary>
    /// 增加道具 不算結帳 
    /// </summary>
    public static bool AddGiftWithItemTool(DayGiftBox.GiftType _giftType, int _count)
    {
        // Routes each type to a storage call. Ordinary items go to AddItem keyed by the enum's
        // integer value. Gold and Coin go to their own totals. Patches and boxes go to AddSPItem.
        PlayerPref playerpref = PlayerPref.identity();
        switch (_giftType)
        {
            case DayGiftBox.GiftType.XChange:
            case DayGiftBox.GiftType.Box:
            case DayGiftBox.GiftType.Five:
            case DayGiftBox.GiftType.BarCode:
            case DayGiftBox.GiftType.VIP01:
            case DayGiftBox.GiftType.SpeedUp:
            case DayGiftBox.GiftType.RePlay:
            case DayGiftBox.GiftType.Magnet:
            case DayGiftBox.GiftType.Fly:
            case DayGiftBox.GiftType.FreePlay:
                {
                    return playerpref.prefData.AddItem((int)_giftType, _count);
                }
            case DayGiftBox.GiftType.Gold:
                {
                    return playerpref.prefData.AddGold(_count);
                }
            case DayGiftBox.GiftType.Coin:
                {
                    return playerpref.prefData.AddCoins(_count);
                }
            case DayGiftBox.GiftType.Patch_Panda:
            case DayGiftBox.GiftType.Patch_Dog:
            case DayGiftBox.GiftType.Patch_Cat:
            case DayGiftBox.GiftType.Patch_Duck:
            case DayGiftBox.GiftType.Patch_HalloWeen:
                {
                    return playerpref.prefData.AddSPItem((int)_giftType, _count);
                }
            // Patch_Promotion is stored under the id held in PromotionPatch, not under its own
            // value. With the current NullType setting, that id is NullType's integer.
            case DayGiftBox.GiftType.Patch_Promotion:
                {
                    return playerpref.prefData.AddSPItem((int)GameConfig.PromotionPatch, _count);
                }
            // These box types use the same AddSPItem call as the patches, keyed by their own
            // values.
            case DayGiftBox.GiftType.DoubleDayGift:
            case DayGiftBox.GiftType.VIPGiftBox:
            case DayGiftBox.GiftType.GiftBox:
                {
                    return playerpref.prefData.AddSPItem((int)_giftType, _count);
                }
            // Any other type, Dollar6Box included, returns false and stores nothing.
            default:
                {
                    Debug.Log("WRONG DATA PACKAGE (0918)");
                    return false;
                }
        }
    }

    /// <summary>
    /// 得到裝置的時間ToInt
    /// </summary>
    public static int GetDeviceDate()
    {
        // yyyyMMdd orders year, month and day from largest to smallest, so the eight-digit
        // integers sort in the same order as the dates, and comparing two of them tells earlier
        // from later.
        return int.Parse(DateTime.Now.ToString("yyyyMMdd"));
    }

    public static int GetDeviceDay()
    {
        // Day of the month only, 1 to 31, parsed from the two-digit string. It repeats every
        // month, so it cannot order dates by itself.
        return int.Parse(DateTime.Now.ToString("dd"));
    }

    /// <summary>
    /// Empty body: any text passed here is discarded.
    /// </summary>
    public static void print(string _txt)
    {
    }
}
