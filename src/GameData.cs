/*
 * Keeps the state of one run in static fields (score, coins, distance, speed, pause and boss
 * count), so any script can read or change it without a reference to an instance. Init resets that
 * state for a new run. Speed works around exact values: AddSpeed(true) pins it at 30, which
 * IsSpeedUp detects and SetGameSpeed respects, and GetSpeedOfFrame measures it against the base of
 * 15. The time-scale helpers store one value to return to after temporary changes.
 */
using UnityEngine;

public class GameData : MonoBehaviour
{

    public enum PageFlag {
        Main = 0,
        Shop = 1,
        GameRoom = 3,
        Anchiev = 6,
        Setting = 7,
        LuckDrop = 9,
        BarCode = 10,
        MessagePage = 11,
        DayMission = 12,
        GiftBox = 13
    }

    /* 遊戲設定值 */
    private static readonly float DefineGameSpeed = 15F;
    public static float GameSpeed = DefineGameSpeed;
    public static double Score = 0;
    public static int Coins = 0;
    public static float Metre = 0;
    public static float Times = 0;
    public static bool GameOver = false;
    public static bool Pause = false;
    public static bool FinishStart = false;
    public static bool HasBoss = false;
    public static int MapType = 0;

    /// <summary>
    /// 暖場關卡
    /// </summary>
    public static int RePlayTime = 0;

    /// <summary>
    /// 付費復活 10金
    /// </summary>
    public static int ReplayCoin = 10;

    /// <summary>
    /// 付費復活 20金
    /// </summary>
    public static int ReplayCoin2 = 20;

    public static int MainPageFlag = 0;

    /* 目前所在頁面 */
    public static int CurrentPageFlag = 0;

    /* Question欄位 */
    public static int[] QuateionId = { 0, 1, 2 };

    /* 時間流逝速度 */
    public static float CurrTimeScale = 1;

    /* 時間費力 */
    public static float CurrFixedTime = 0;

    /* 殺死BOSS編號 */
    public static int killedBoss = 0;

    /// <summary>
    /// Leaves CurrTimeScale, QuateionId and the two replay prices untouched, so a time scale saved
    /// earlier survives the reset.
    /// </summary>
    public static void Init() {
        Score = 0;
        Coins = 0;
        Metre = 0;
        RePlayTime = 0;
        GameSpeed = DefineGameSpeed;
        Times = 0;
        GameOver = false;
        Pause = false;
        FinishStart = false;
        HasBoss = false;
        MapType = 0;
        MainPageFlag = 0;
        CurrentPageFlag = 0;
        CurrFixedTime = 0;
        killedBoss = 0;
    }

    #region CALLBACK_FUNCTION

    /// <summary>
    /// 添加金幣：最多999999
    /// </summary>
    public static void AddCoin(int _coin)
    {

        // Caps the total at 999999: 999990 plus 20 gives 999999. Negative amounts pass through and
        // lower the total.
        Coins = Mathf.Min(Coins + _coin, 999999);
    }

    /* 增加分數 */
    public static void AddScore(float _score) {
        Score += _score;
    }

    /// <summary>
    /// 設置距离：最多999999
    /// </summary>
    public static void SetMetre(float _time)
    {
        // _time is multiplied by 10 before the cap, so 12.5 gives 125, and any input above 99999.9
        // gives 999999.
        Metre = Mathf.Min(_time * 10, 999999);
    }

    /// <summary>
    /// 設置遊戲速度：加速中則不執行
    /// </summary>
    public static void SetGameSpeed(float _speed)
    {
        // While the boost value 30 is in place, this call is ignored, so callers cannot overwrite
        // an active boost.
        if (!IsSpeedUp())
        {
            GameSpeed = _speed;
        }
    }

    /// <summary>
    /// 吃到額外的速度星星
    /// </summary>
    public static void AddSpeedWith30Sec() {
        // Adds 1 only if the result stays at or below 25: 15 becomes 16, 25 stays 25, and a
        // boosted 30 is left unchanged.
        GameSpeed = (GameSpeed + 1 > 25) ? GameSpeed : GameSpeed + 1;
    }

    /// <summary>
    /// 加速道具使用
    /// </summary>
    public static void AddSpeed(bool _add) {
        if (_add) {
            GameSpeed = 30;
        } else {
            // Ending a boost lowers 30 to 20, while any speed at or below 20 returns to the base
            // of 15.
            GameSpeed = (GameSpeed > 20) ? 20 : DefineGameSpeed;
        }
    }

    /* 查詢目前是否開啟速度有變化 */
    public static bool IsSpeedUp() {
        // Exact float equality works here because AddSpeed writes the literal 30. A speed that
        // reaches 30 any other way also counts as boosted.
        return GameSpeed == 30;
    }


    /// <summary>
    /// 加速的速度進行更換(當下速率上去)
    /// </summary>
    public static float GetSpeedOfFrame() {
        // Ratio to the base speed: 30 gives 2, and 10 gives about 0.667.
        return GameSpeed / DefineGameSpeed;
    }

    /// <summary>
    /// 主角進入暖場關卡則增加
    /// </summary>
    public static void RePlay(bool _replay) {
        if (_replay) {
            RePlayTime++;
        } else {
            RePlayTime = 0;
        }
    }

    /// <summary>
    /// 緩速設定
    /// </summary>
    public static void SmoothSpeed(bool _smooth) {
        // Both branches overwrite GameSpeed, so calling this during a boost also ends the boost.
        GameSpeed = (_smooth) ? 10 : DefineGameSpeed;
    }

    #endregion

    /// <summary>
    /// 一般狀態與暖場關的狀態
    /// </summary>
    public static int GetReplayGold() {
        // After any warm-up run the price rises from ReplayCoin to ReplayCoin2, that is from 10 to
        // 20 with the default values.
        return (RePlayTime > 0) ? ReplayCoin2 : ReplayCoin;
    }

    /// <summary>
    /// 存時間流逝速度
    /// </summary>
    public static void SaveTimeScale(float _scale) {
        // Stores the scale that SetDefTimeScale will restore. SetTimeScale changes Time.timeScale
        // without touching this stored value.
        CurrTimeScale = _scale;
        Time.timeScale = CurrTimeScale;
    }

    /// <summary>
    /// 設定時間流逝
    /// </summary>
    public static void SetTimeScale(float _scale) {
        Time.timeScale = _scale;
    }

    /// <summary>
    /// 設回原來的時間流逝
    /// </summary>
    public static void SetDefTimeScale() {
        Time.timeScale = CurrTimeScale;
    }

    /// <summary>
    /// 更新時間
    /// </summary>
    public static void UpdateTime(float _value) {
        CurrFixedTime += _value;
    }

    /// <summary>
    /// 增加 kill boss
    /// </summary>
    public static void KillBoss() {
        killedBoss++;
    }

    /// <summary>
    /// 是否打完全部的boss
    /// </summary>
    public static bool KilledAllBoss() {
        // Tests for equality with 3, so a count past 3 reads as false.
        return killedBoss == 3;
    }

    /// <summary>
    /// DEBUG : 顯示全部資料
    /// </summary>
    [ContextMenu("Display")]
    public void Display() {
        // An instance method only so the Inspector context menu can call it; everything it prints
        // comes from static fields.
        Debug.Log("==================");
        Debug.Log("score " + Score);
        Debug.Log("coin " + Coins);
        Debug.Log("metre " + Metre);
        Debug.Log("replay " + RePlayTime);
        Debug.Log("speed " + GameSpeed);
        Debug.Log("gameOver " + GameOver);
        Debug.Log("pause " + Pause);
        Debug.Log("start " + FinishStart);
        Debug.Log("played " + CurrFixedTime);
        Debug.Log("kill " + killedBoss);
        Debug.Log("==================");
    }
}
