/*
 * Tests check game rules by booting scenes through TestHost, running scripted input, and reading
 * static game state, saved prefs and script fields. Boot comes first in most tests, because
 * PlayerPref, the scene objects and the prefs all come from the booted scene. Settings these tests
 * change are static and shared by later tests: GameData, PaymentFlag, PromotionPatch, FrameTime
 * and the input mappings. So each test saves them and restores them in a finally block. One test
 * launches a separate player process, so that mappings saved earlier are loaded at start-up.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;
using GiftType = DayGiftBox.GiftType;

// The rules the jobs rest on: branches and error paths the job tests don't take.
public class RuleTests
{
    [Fact]
    public void GameData_SpeedCoinMetreReplayAndBossRules()
    {
        TestHost.Boot("1Loading");
        try {
            GameData.Init();
            // After Init, AddSpeed(false) gives 15. AddSpeedWith30Sec then raises 24 to 25 and
            // leaves 25 unchanged, so 25 is its ceiling.
            GameData.AddSpeed(false);
            Assert.Equal(15f, GameData.GameSpeed);
            GameData.GameSpeed = 24;
            GameData.AddSpeedWith30Sec();
            Assert.Equal(25f, GameData.GameSpeed);
            GameData.AddSpeedWith30Sec();
            Assert.Equal(25f, GameData.GameSpeed);
            // SmoothSpeed(true) drops the speed to 10, and SmoothSpeed(false) puts it back to 15.
            GameData.SmoothSpeed(true);
            Assert.Equal(10f, GameData.GameSpeed);
            GameData.SmoothSpeed(false);
            Assert.Equal(15f, GameData.GameSpeed);

            // 999990 plus 20 would be 1000010, but coins stop at 999999.
            GameData.AddCoin(999990);
            GameData.AddCoin(20);
            Assert.Equal(999999, GameData.Coins);
            GameData.SetMetre(200000f);
            Assert.Equal(999999f, GameData.Metre);

            // Replay gold is 10 by default, 20 after RePlay(true), and back to 10 after
            // RePlay(false).
            Assert.Equal(10, GameData.GetReplayGold());
            GameData.RePlay(true);
            Assert.Equal(20, GameData.GetReplayGold());
            GameData.RePlay(false);
            Assert.Equal(10, GameData.GetReplayGold());

            // Four boss kills are not enough for KilledAllBoss to report true.
            for (int i = 0; i < 4; i++) {
                GameData.KillBoss();
            }
            Assert.False(GameData.KilledAllBoss());
            // Init does not reset the saved time scale, so 0.5 survives it. That is why the
            // finally block sets CurrTimeScale to 1 by hand.
            GameData.SaveTimeScale(0.5f);
            GameData.Init();
            Assert.Equal(0.5f, GameData.CurrTimeScale);
        } finally {
            GameData.Init();
            GameData.CurrTimeScale = 1f;
        }
    }

    [Fact]
    public void GameConfig_GiftBoxesPerPaymentFlag()
    {
        int paymentFlag = GameConfig.PaymentFlag;
        try {
            TestHost.Boot("1Loading");
            // With the saved flag, the VIP box has an info string, while Box has none and returns
            // null.
            Assert.Equal("502<5,1>501,1>101,100>1,10", GameConfig.GetGiftBoxInfor(GiftType.VIPGiftBox));
            Assert.Null(GameConfig.GetGiftBoxInfor(GiftType.Box));
            GameConfig.PaymentFlag = 4;
            Assert.Equal("503<1,3>9,3>8,3>102,6666>101,66", GameConfig.GetGiftBoxInfor(GiftType.GiftBox));
            // Under flag 4, a VIP box grants one each of special items 502 and 501, one of item 5,
            // ten of item 1 and 50 gold.
            Assert.True(GameConfig.AddGiftWithGiftBoxType(GiftType.VIPGiftBox));
            PrefData data = PlayerPref.identity().prefData;
            Assert.Equal(new[] { 1, 1, 1, 10, 50 }, new[] { data.GetSPItem(502), data.GetItem(5), data.GetSPItem(501), data.GetItem(1), data.gold });
        } finally {
            GameConfig.PaymentFlag = paymentFlag;
        }
    }

    [Fact]
    public void GameConfig_ItemRewardsByType()
    {
        GiftType promotion = GameConfig.PromotionPatch;
        try {
            TestHost.Boot("1Loading");
            PrefData data = PlayerPref.identity().prefData;
            // Each gift type lands in its own slot: Gold goes to gold, FreePlay to item 10,
            // Patch_Dog to special item 402 and GiftBox to special item 503.
            Assert.True(GameConfig.AddGiftWithItemTool(GiftType.Gold, 7));
            Assert.True(GameConfig.AddGiftWithItemTool(GiftType.FreePlay, 2));
            Assert.True(GameConfig.AddGiftWithItemTool(GiftType.Patch_Dog, 3));
            Assert.True(GameConfig.AddGiftWithItemTool(GiftType.GiftBox, 1));
            // Patch_Promotion grants whatever patch PromotionPatch names. Set to Patch_Cat here,
            // it lands in special item 403.
            GameConfig.PromotionPatch = GiftType.Patch_Cat;
            Assert.True(GameConfig.AddGiftWithItemTool(GiftType.Patch_Promotion, 4));
            Assert.Equal(new[] { 7, 2, 3, 1, 4 }, new[] { data.gold, data.GetItem(10), data.GetSPItem(402), data.GetSPItem(503), data.GetSPItem(403) });

            // Dollar6Box and NullType are refused, and nothing is written to special item 505.
            Assert.False(GameConfig.AddGiftWithItemTool(GiftType.Dollar6Box, 1));
            Assert.False(GameConfig.AddGiftWithItemTool(GiftType.NullType, 1));
            Assert.Equal(0, data.GetSPItem(505));
        } finally {
            GameConfig.PromotionPatch = promotion;
        }
    }

    [Fact]
    public void GameConfig_PaymentIdsByActorAndFlag()
    {
        int paymentFlag = GameConfig.PaymentFlag;
        try {
            TestHost.Boot("1Loading");
            // Under flag 6, the Halloween variant of actor 1 and an unknown name both fall back to
            // "actor2".
            GameConfig.PaymentFlag = 6;
            Assert.Equal(new[] { "actor2", "actor4", "actor5", "actor2", "actor2" }, new[] {
                GameConfig.GetActorPayMentId("Actor_002_XiongMao"), GameConfig.GetActorPayMentId("Actor_004_KaiTe"),
                GameConfig.GetActorPayMentId("Actor_005_YaXiaoBai"), GameConfig.GetActorPayMentId("Actor_001_RedFrog_Halloween"),
                GameConfig.GetActorPayMentId("NoSuchActor") });
        } finally {
            GameConfig.PaymentFlag = paymentFlag;
        }
    }

    [Fact]
    public void InputMapper_MappingAndItsSavedForm()
    {
        TestHost.Boot("1Loading");
        // This temp file carries the saved prefs to the separate player process below.
        string file = Path.GetTempFileName();
        try {
            // A name with no mapping translates to itself.
            Assert.Equal("NoSuchButton", InputMapper.translateButton("NoSuchButton"));
            InputMapper.setTranslateAxis("Horizontal", "Joy1X");
            // Remapping an axis replaces the earlier target, so the saved string keeps only Joy2X.
            InputMapper.setTranslateAxis("Horizontal", "Joy2X");
            Assert.Contains("Horizontal=(Joy2X);", PlayerPrefs.GetString("InputMapper_axis"));
            Assert.DoesNotContain("Joy1X", PlayerPrefs.GetString("InputMapper_axis"));
            Host.SetAxis("Joy2X", 0.5f);
            Assert.Equal(0.5f, InputMapper.GetAxis("Horizontal"));
            // Passing false skips saving: the mapping takes effect at once but the button prefs
            // stay empty.
            InputMapper.setTranslateButton("Fire2", "Submit", false);
            Assert.Equal("Submit", InputMapper.translateButton("Fire2"));
            Assert.Equal("", PlayerPrefs.GetString("InputMapper_button"));
            // Without the flag the Fire1-to-Jump mapping is saved. Writing the prefs text next
            // puts it into the file.
            InputMapper.setTranslateButton("Fire1", "Jump");
            File.WriteAllText(file, Host.PrefsText());
        } finally {
            // Each name is mapped back to itself without saving, so later tests in this process
            // see no mapping while the file keeps the saved ones.
            InputMapper.setTranslateAxis("Horizontal", "Horizontal", false);
            InputMapper.setTranslateButton("Fire2", "Fire2", false);
            InputMapper.setTranslateButton("Fire1", "Fire1", false);
        }

        // The saved form is read when the game starts (the mapper loads once a process).
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Player.dll") + "\" --prefs \"" + file + "\" 2Main");
        start.RedirectStandardInput = start.RedirectStandardOutput = true;
        using (Process player = Process.Start(start)) {
            player.StandardInput.Write("wait 0.1\npress Jump\nrelease Jump\nwait 0.6\nshow ActorList\n");
            // Closing standard input ends the command script before the output is read to its end.
            player.StandardInput.Close();
            Assert.Contains("    index = 1\n", player.StandardOutput.ReadToEnd());
            player.WaitForExit();
        }
        File.Delete(file);
    }

    [Fact]
    public void GiftData_GoodAndBadText()
    {
        GiftData gift = new GiftData();
        // Text "102,888" parses as type Coin with count 888. Empty text, one field, three fields
        // or a non-number are all rejected.
        Assert.True(gift.init("102,888"));
        Assert.Equal(GiftType.Coin, gift.giftType);
        Assert.Equal(888, gift.count);
        foreach (string text in new[] { "", "5", "1,2,3", "a,1", "1,b" }) {
            Assert.False(new GiftData().init(text));
        }

        // A bad entry in the month's list closes the day mission box at once.
        TestHost.Boot("2Main");
        DayMissionBox box = TestHost.Find<DayMissionBox>("dayMissionBox");
        box.monthGiftList = "101,1>oops";
        TestHost.Run("wait 0.1", "menu dayMissionBox Show");
        // The page flag is read and reset before the asserts, so a failing assert still leaves the
        // shared flag at 0.
        int pageFlag = GameData.CurrentPageFlag;
        GameData.CurrentPageFlag = 0;
        Assert.False(box.isShow);
        Assert.Equal(0, pageFlag);
        // Once the box has closed, the actor list's Next button accepts input again.
        Assert.True(TestHost.Find<ActorListScript>("ActorList").btnNext.GetInputEnable());
    }

    [Fact]
    public void PrefData_ClaimAndMissionIdRules()
    {
        PrefData data = new PrefData();
        // A fresh record has mission id -1. A gift can be claimed only after finish is set;
        // claiming sets geted to 1 and a second claim fails.
        Assert.Equal(-1, data.GetMissionId(0));
        Assert.False(data.GetMissionGift(0));
        data.GetDayMission(0).finish = 1;
        Assert.True(data.GetMissionGift(0));
        Assert.Equal(1, data.GetDayMission(0).geted);
        Assert.False(data.GetMissionGift(0));
        // The value comes first and the slot second: 4 goes into slot 2, and slot 1 stays -1.
        data.SetMissionId(4, 2);
        Assert.Equal(4, data.GetMissionId(2));
        Assert.Equal(-1, data.GetMissionId(1));

        // A new player: the free actor, and a question drawn and saved on the first show.
        TestHost.Boot("2Main");
        try {
            TestHost.Run("wait 0.1", "menu dayMissionBox Show");
            PlayerPref pref = PlayerPref.identity();
            int id = pref.prefData.GetMissionId(0);
            // The drawn id indexes DayMissionMaxValue and is saved on the first show. The new
            // player also owns Actor_001_RedFrog.
            Assert.InRange(id, 0, MissionController.DayMissionMaxValue.Length - 1);
            string prefs = TestHost.Run("prefs");
            Assert.Contains("daymission=string:" + id + ":0:0:0", prefs);
            Assert.Contains("actors=string:Actor_001_RedFrog:1", prefs);
            // Hiding and showing again keeps the same id, so the question is drawn once.
            TestHost.Run("menu dayMissionBox Hide", "menu dayMissionBox Show");
            Assert.Equal(id, pref.prefData.GetMissionId(0));
        } finally {
            GameData.CurrentPageFlag = 0;
        }
    }

    [Fact]
    public void AchievController_PairsClampingAndUnknownId()
    {
        TestHost.Boot("2Main", "achievements=string:2:20000000:0:0,8:1:1:0,10:100:1:0,11:5:0:0",
            "actors=string:Actor_001_RedFrog:1,Actor_003_Dog:1,Actor_004_KaiTe:1");
        AchievController achiev = TestHost.Find<AchievController>("achievController");
        // Ids in the pairs list map to the id below them, and every other id from 0 to 26 maps to
        // itself. For example, 3 maps to 2 and 4 maps to 4.
        int[] pairs = { 1, 3, 5, 7, 9, 11, 18, 20, 22, 25 };
        for (int id = 0; id <= 26; id++) {
            Assert.Equal(System.Array.IndexOf(pairs, id) >= 0 ? id - 1 : id, achiev.GetAchieveId(id));
        }

        // Id 11 maps to 10, whose saved entry carries the 100 read here as time.
        achiev.GetAchievData(11);
        Assert.Equal(100, achiev.time);
        Assert.False(achiev.finish);
        // A passed progress of 5 marks the achievement finished but not claimed, and shows 5 out
        // of 1000.
        achiev.GetAchievData(11, 5);
        Assert.True(achiev.finish && !achiev.geted);
        Assert.Equal("完成度: 5/1000 (0.5%)", achiev.processTxt);

        // Id 3 maps to 2, whose saved 20000000 is shown clamped at the 10000000 target.
        achiev.GetAchievData(3);
        Assert.Equal("完成度: 10000000/10000000 (100%)", achiev.processTxt);
        Assert.True(achiev.finish);
        // Id 8 shows as finished although its count of 1 is below 10.
        achiev.GetAchievData(8);
        Assert.True(achiev.finish);
        Assert.Equal("完成度: 1/10 (10%)", achiev.processTxt);
        achiev.GetAchievData(24);
        Assert.True(achiev.finish);
        // Id 25 maps to 24. The boot prefs list three actors, and the text reads 3/5.
        achiev.GetAchievData(25);
        Assert.Equal("完成度: 3/5 (60%)", achiev.processTxt);

        // An id past 26 returns false and clears all the result fields.
        Assert.False(achiev.GetAchievProcess(27));
        Assert.True(achiev.time == 0 && achiev.process == 0 && achiev.processTxt == "" && !achiev.finish && !achiev.geted);

        TestHost.Boot("2Main", "achievements=string:4:50:1:1");
        Assert.False(TestHost.Find<AchievController>("achievController").HasGift());
    }

    [Fact]
    public void ActorInforBox_TableLookups()
    {
        // Indexes start at 0, but index 3 names YaXiaoBai while KaiTe has index 3, so the name
        // table is not ordered by id. Unknown names give -1, -1, "" and "0".
        Assert.Equal(3, ActorInforBox.GetActorIndex("Actor_004_KaiTe"));
        Assert.Equal(4, ActorInforBox.GetActorId("Actor_004_KaiTe"));
        Assert.Equal("Actor_005_YaXiaoBai", ActorInforBox.GetActorName(3));
        Assert.Equal("5", ActorInforBox.GetActorIconId("Actor_005_YaXiaoBai"));
        Assert.Equal(new object[] { -1, -1, "", "0" }, new object[] { ActorInforBox.GetActorIndex("X"), ActorInforBox.GetActorId("X"), ActorInforBox.GetActorName(99), ActorInforBox.GetActorIconId("X") });
    }

    [Fact]
    public void GuiButton_PressRule()
    {
        TestHost.Boot("2Main");
        ActorListScript actorList = TestHost.Find<ActorListScript>("ActorList");
        float frameTime = Host.FrameTime;
        try {
            // A 0.6 s hold or a drag off the button does not count as a press, while a 0.3 s hold
            // moves the list.
            TestHost.Run("wait 0.1", "press btnNext", "wait 0.6", "release btnNext", "wait 0.6");
            Assert.Equal(0, actorList.index);
            TestHost.Run("press btnNext", "drag 320 480", "release 320 480", "wait 0.6");
            Assert.Equal(0, actorList.index);
            TestHost.Run("press btnNext", "wait 0.3", "release btnNext", "wait 0.6");
            Assert.Equal(1, actorList.index);
            // With 0.25 s frames, a 0.5 s hold still counts as a press and the index reaches 2.
            Host.FrameTime = 0.25f;
            TestHost.Run("press btnNext", "wait 0.5", "release btnNext", "wait 1");
            Assert.Equal(2, actorList.index);
        } finally {
            Host.FrameTime = frameTime;
        }
    }
}
