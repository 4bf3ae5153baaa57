/*
 * Drives the loading and main-page scenes through TestHost, which boots a scene with optional
 * preference entries in the same name=type:value form the prefs command prints, then plays
 * commands such as wait, tap, key, menu and send and returns the printed output. Each test reads
 * back scene objects, components and game statics to check what the page did. Statics such as
 * GameConfig.ApkIndex, GameConfig.PaymentFlag and GameData.CurrentPageFlag are set back in finally
 * blocks so one test's changes don't reach the next.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of the loading and main page, through the player's scenes.
public class MainJobTests
{
    /// <summary>
    /// These helpers read what the page shows: a label's text and the name of a GUITexture's
    /// texture, which is how icons, stars and portraits are checked below.
    /// </summary>
    static string Text(string name) { return TestHost.Find<GUIText>(name).text; }
    static string Texture(string name) { return TestHost.Find<GUITexture>(name).texture.name; }
    /// <summary>
    /// GameObject.Find returns only active objects, so this is false both for a missing object and
    /// for one that exists but is inactive.
    /// </summary>
    static bool Active(string name) { return GameObject.Find(name) != null; }

    [Fact]
    public void LoadingPagesThenTutorialRoomOrMain()
    {
        // Without seeded preferences the loading pages run on their own: the login page is up
        // after 4.5 s and, 7 s later, the room scene has started and its START_ROOM event appears
        // in the output Run returns.
        TestHost.Boot("1Loading");
        TestHost.Run("wait 4.5");
        Assert.Equal("LoginPage1", Texture("LoginPage"));
        string output = TestHost.Run("wait 7");
        Assert.Contains("[Flurry] logEvent START_ROOM {3Room0: Play,ID_", output);
        Assert.Equal("3Room0", Host.CurrentScene);

        // With PLAYTUTORIAL=int:1 seeded, three taps at (320, 480), 1.1 s apart, lead to the main
        // scene's tutorial instead of the room.
        TestHost.Boot("1Loading", "PLAYTUTORIAL=int:1");
        output = TestHost.Run("wait 1.1", "tap 320 480", "wait 1.1", "tap 320 480", "wait 1.1", "tap 320 480", "wait 0.2");
        Assert.Contains("START_ROOM {2Main: Tutorial,ID_", output);
        Assert.Equal("2Main", Host.CurrentScene);

        // ApkIndex is saved and put back in finally; with 7 the loading scene asks for a login and
        // stays in 1Loading until the Logined callback reports SUCCESS.
        int apkIndex = GameConfig.ApkIndex;
        try {
            GameConfig.ApkIndex = 7;
            TestHost.Boot("1Loading");
            output = TestHost.Run("wait 12");
            Assert.Contains(".login(1TouchController, Logined, ", output);
            Assert.Equal("1Loading", Host.CurrentScene);
            TestHost.Run("send 1TouchController Logined SUCCESS", "wait 0.1");
            Assert.Equal("3Room0", Host.CurrentScene);
        } finally {
            GameConfig.ApkIndex = apkIndex;
        }
    }

    [Fact]
    public void CarouselScrollsAndInfoFollows()
    {
        TestHost.Boot("2Main");
        TestHost.Run("wait 0.1");
        ActorListScript actorList = TestHost.Find<ActorListScript>("ActorList");
        Assert.False(Active("btnPrev"));
        TestHost.Run("tap btnNext", "wait 1");
        // Each slot moves the list 2.5 units left: slot 1 is at -2.5, slot 3 at -7.5 and slot 7 at
        // 7 × -2.5 = -17.5, as the later checks show; btnPrev is inactive on slot 0.
        Assert.Equal(-2.5f, actorList.transform.position.x);
        // The info text is column 7 of ActorValue for the row equal to the current slot, here row
        // 1.
        Assert.Equal(ActorInforBox.ActorValue[1, 7], Text("ActorInfoText").Trim());
        Assert.True(Active("btnPrev"));
        TestHost.Run("tap btnPrev", "wait 1", "tap btnNext", "wait 1");
        // Going back and forth must not add a second copy of the slot's actor under the list.
        Assert.Single(actorList.transform.Cast<Transform>(), child => child.name == "Actor_002_XiongMao");
        // A drag after the buttons slides on from the current slot.
        actorList.UpdatePosition(-1f);
        TestHost.Run("wait 0.1");
        // The list starts from slot 1 at -2.5, so after the -1 drag it lies between -3 and -2.6,
        // further left.
        Assert.InRange(actorList.transform.position.x, -3f, -2.6f);

        // Seeding actorName with the old red frog opens the page on slot 7, the last one, so
        // btnNext is inactive.
        TestHost.Boot("2Main", "actorName=string:Actor_001_RedFrog_OldVers");
        TestHost.Run("wait 0.1");
        Assert.Equal(7, TestHost.Find<ActorListScript>("ActorList").index);
        Assert.Equal(-17.5f, TestHost.Find<ActorListScript>("ActorList").transform.position.x);
        Assert.False(Active("btnNext"));
    }

    [Fact]
    public void DocJumpsToActorOrMovesHelperList()
    {
        TestHost.Boot("2Main");
        // Tapping the object named 3 jumps straight to slot 3; the DocFlag marker takes that
        // object's local x and the portrait is Portrait4, one above the slot number.
        TestHost.Run("wait 0.1", "tap 3", "wait 0.6");
        ActorListScript actorList = TestHost.Find<ActorListScript>("ActorList");
        Assert.Equal(3, actorList.index);
        Assert.Equal(-7.5f, actorList.transform.position.x);
        Assert.Equal(GameObject.Find("3").transform.localPosition.x, GameObject.Find("DocFlag").transform.localPosition.x);
        Assert.Equal("Portrait4", Texture("ActorPortrait"));

        // With helperBox open, the same kind of tap goes to the helper's own list and leaves the
        // main list on slot 3.
        TestHost.Run("menu helperBox Show", "wait 0.1", "tap 5", "wait 0.6");
        Assert.Equal(5, TestHost.Find<ActorListScript>("helperActorList").index);
        Assert.Equal(3, actorList.index);
    }

    [Fact]
    public void ActorInfoLockedOwnedAndTopLevel()
    {
        TestHost.Boot("2Main", "actors=string:Actor_001_RedFrog:2,Actor_003_Dog:5", "items=string:10:2", "spitems=string:405:20");
        TestHost.Run("wait 0.1");
        // Slot 0 is the red frog, owned at level 2: the lock is hidden, the upgrade costs 3000
        // coins, the skill text shows the upgraded duration and two of the first three stars are
        // full.
        Assert.Equal("IconCoin", Texture("btnBuyIcon"));
        Assert.Equal("3000", Text("btnBuyNum"));
        Assert.Equal("升级後:\n酷变可持续40秒", Text("ActorSkillText"));
        Assert.Equal(new[] { "StarFull", "StarFull", "StarEmpty" }, new[] { 0, 1, 2 }.Select(i => Texture("Star" + i)));
        Assert.False(Active("lockIcon"));

        TestHost.Run("tap 1", "wait 0.6");
        // Slot 1 is not owned, so the lock shows and the price becomes 12 with the dollar icon
        // instead of coins; it has no patch counter, so PatchText is empty, unlike slot 5.
        Assert.True(Active("lockIcon"));
        Assert.Equal("IconDollar", Texture("btnBuyIcon"));
        Assert.Equal("12", Text("btnBuyNum"));
        Assert.Equal("StarFull", Texture("Star2"));
        Assert.Equal("StarEmpty", Texture("Star3"));
        Assert.Equal("2", Text("freePlayNum"));
        Assert.Equal("", Text("PatchText"));

        TestHost.Run("tap 5", "wait 0.6");
        Assert.Equal("20/130", Text("PatchText"));
        Assert.Equal("GiftIcon_Patch_HalloWeen", Texture("PatchIcon"));

        TestHost.Run("tap 2", "wait 0.6");
        // Slot 2 is the dog, owned at level 5: no buy button is shown and the skill text gives
        // only the current duration, without the upgrade prefix.
        Assert.False(Active("btnBuy"));
        Assert.Equal("酷变可持续160秒", Text("ActorSkillText"));

        // SetInfor counts from 1: SetInfor(4) shows ActorValue row 3, while the carousel's slot 1
        // above showed row 1.
        TestHost.Find<ActorInforBox>("ActorInforBox").SetInfor(4);
        TestHost.Run("wait 0.1");
        Assert.Equal(ActorInforBox.ActorValue[3, 7], Text("ActorInfoText").Trim());
    }

    [Fact]
    public void ShowOffThenXChangeAndBack()
    {
        TestHost.Boot("2Main");
        // Left alone for 5.5 s, the red frog starts showing off with its first clip and item.
        TestHost.Run("wait 5.5");
        ActorAnimationScript actor = TestHost.Find<ActorAnimationScript>("Actor_001_RedFrog_Showoff");
        Assert.True(actor.IsShowoffing());
        Assert.Equal("Actor_001_RedFrog_ShowOff0", actor.audio.clip.name);
        Assert.True(Active("Actor_001_RedFrog_Item0"));

        // ExChangeActor swaps the showoff model for the _People one and plays the transform effect
        // and the actor's voice on the sound controller's two sources.
        TestHost.Run("menu ActorList ExChangeActor", "wait 0.1");
        Assert.True(Active("Actor_001_RedFrog_People"));
        Assert.False(Active("Actor_001_RedFrog_Showoff"));
        SoundControllerScript sound = SoundControllerScript.identity();
        Assert.Equal("Robot_Transform", sound.skillEffectAudio.clip.name);
        Assert.Equal("Actor_001_RedFrog", sound.speakerAudio.clip.name);

        // The change lasts more than 5.5 s but less than 6.1 s; then the showoff model returns
        // with a Change_Back_FX object, matched by name prefix, and the Changeback sound.
        TestHost.Run("wait 5.5");
        Assert.True(Active("Actor_001_RedFrog_People"));
        TestHost.Run("wait 0.6");
        Assert.False(Active("Actor_001_RedFrog_People"));
        Assert.True(Active("Actor_001_RedFrog_Showoff"));
        Assert.Contains(Host.AllObjects(), o => o.name.StartsWith("Change_Back_FX"));
        Assert.Equal("Changeback", sound.skillEffectAudio.clip.name);
    }

    [Fact]
    public void CoinGemAndCappedBest()
    {
        TestHost.Boot("2Main", "coins=int:123", "gold=int:45", "best=int:1234567");
        TestHost.Run("wait 0.1");
        // The best score of 1234567 is shown capped at 999999, while coins and gems show as
        // seeded.
        Assert.Equal(new[] { "123", "45", "999999" }, new[] { Text("coinNum"), Text("goldNum"), Text("bestNum") });
        // Hiding the coin bar also hides the best-score bar and its number; showing it brings both
        // back.
        TestHost.Run("menu CoinGoldBar Hide");
        Assert.False(Active("bestScoreBar") || Active("bestNum"));
        TestHost.Run("menu CoinGoldBar Show");
        Assert.True(Active("bestScoreBar") && Active("bestNum"));
    }

    [Fact]
    public void DayMissionSpinGrantsOnceAndSaves()
    {
        // The seeded daymission ends in 0; after the claim the saved value ends in 1, and from
        // then on no second grant happens.
        TestHost.Boot("2Main", "daymission=string:2:7:1:0");
        DayMissionBox box = TestHost.Find<DayMissionBox>("dayMissionBox");
        try {
            // All 31 entries are the same 102,888 pair, so the gift is 888 whatever day of the
            // month the test runs on.
            box.monthGiftList = string.Join(">", Enumerable.Repeat("102,888", 31));
            TestHost.Run("wait 0.1", "menu dayMissionBox Show", "wait 0.1");
            Assert.Equal("完成度: 5/5 (100%)", Text("dayMissionText"));
            Assert.Equal("888", Text("dayMissionGiftNum"));
            Assert.True(box.btnGet.enabled);

            // The spin takes longer than 2.8 s: until it ends no coins are added and btnExit
            // leaves the box open; 3 s later the 888 coins are in and the pref is saved.
            TestHost.Run("tap btnGet", "wait 2.8", "tap btnExit");
            Assert.Equal(0, PlayerPref.identity().prefData.coins);
            Assert.True(box.isShow);
            TestHost.Run("wait 3");
            Assert.Equal(888, PlayerPref.identity().prefData.coins);
            Assert.Contains("daymission=string:2:7:1:1", TestHost.Run("prefs"));
            // A second spin adds nothing, and once it is over btnExit closes the box; reopening it
            // leaves btnGet disabled.
            TestHost.Run("tap btnGet", "wait 4");
            Assert.Equal(888, PlayerPref.identity().prefData.coins);
            TestHost.Run("tap btnExit");
            Assert.False(box.isShow);

            TestHost.Run("menu dayMissionBox Show", "wait 0.1");
            Assert.False(box.btnGet.enabled);
            TestHost.Run("tap btnExit");
            Assert.False(box.isShow);
        } finally {
            GameData.CurrentPageFlag = 0;
        }
    }

    [Fact]
    public void ExitDialogLocksPlayHidesExitQuits()
    {
        TestHost.Boot("2Main");
        ExitGameScript exitBox = TestHost.Find<ExitGameScript>("exitGameBox");
        ActorListScript actorList = TestHost.Find<ActorListScript>("ActorList");
        // Escape opens the exit dialog and freezes the carousel: btnNext stops taking input and
        // actorList.stop is set.
        TestHost.Run("key Escape");
        Assert.True(exitBox.isShow && exitBox.child.gameObject.activeSelf);
        Assert.False(actorList.btnNext.GetInputEnable());
        Assert.True(actorList.stop);
        // btnPlay dismisses the dialog; it still counts as shown at 1.4 s and is gone by 1.6 s,
        // when the carousel takes input again.
        TestHost.Run("tap btnPlay", "wait 1.4");
        Assert.True(exitBox.isShow);
        TestHost.Run("wait 0.2");
        Assert.False(exitBox.isShow || exitBox.child.gameObject.activeSelf);
        Assert.True(actorList.btnNext.GetInputEnable());
        Assert.False(actorList.stop);

        // btnExitGame schedules quit with Invoke; it has run within 1.6 s, and the scene stays
        // 2Main, so quitting loads no other scene here.
        TestHost.Run("key Escape", "tap btnExitGame");
        Assert.True(exitBox.IsInvoking("quit"));
        TestHost.Run("wait 1.6");
        Assert.False(exitBox.IsInvoking("quit"));
        Assert.Equal("2Main", Host.CurrentScene);
    }

    [Fact]
    public void EscapeClosesPopupThenBoxThenOpensExit()
    {
        // Coming back from a run in the room (page 3) the main page is page 0 again.
        TestHost.Boot("3Room0");
        TestHost.Run("scene 2Main");
        Main_TouchController main = Main_TouchController.identity();
        try {
            // With messageBox open on top of anchievBox, one Escape closes only the message box;
            // the next closes the achievement box without opening the exit dialog.
            TestHost.Run("wait 0.1", "menu anchievBox Show", "menu messageBox Show", "key Escape");
            Assert.False(main.messageBox.isShow);
            Assert.True(main.anchievBox.isShow);
            TestHost.Run("key Escape");
            Assert.False(main.anchievBox.isShow || main.exitGameBox.isShow);
            // Each of these boxes closes on one Escape and leaves the page flag at 0.
            foreach (PopupBoxScript box in new[] { main.coinBox, main.shopBox, main.settingBox, main.actionBox }) {
                TestHost.Run("menu " + box.name + " Show", "key Escape");
                Assert.False(box.isShow);
                Assert.Equal(0, GameData.CurrentPageFlag);
            }
            TestHost.Run("menu dayMissionBox Show", "key Escape");
            Assert.False(main.dayMissionBox.isShow);
            // While helperBox has _lockScroll set, Escape doesn't reach the exit dialog; once it
            // is cleared, the next Escape opens it.
            main.helperBox._lockScroll = true;
            TestHost.Run("menu helperBox Show", "key Escape");
            Assert.False(main.exitGameBox.isShow);
            main.helperBox._lockScroll = false;
            TestHost.Run("key Escape");
            Assert.True(main.exitGameBox.isShow);
        } finally {
            GameData.CurrentPageFlag = 0;
        }
    }

    [Fact]
    public void AchievementsProgressPairsAndGifts()
    {
        TestHost.Boot("2Main", "achievements=string:0:7:0:0,4:50:0:0,6:3:1:1");
        AchievController achiev = TestHost.Find<AchievController>("achievController");
        // Achievement 0 is seeded with 7 and shows 7/10, which is 70%.
        Assert.True(achiev.GetAchievData(0));
        Assert.Equal("完成度: 7/10 (70%)", achiev.processTxt);
        Assert.True(achiev.GetAchievData(1));
        Assert.Equal(7, achiev.time);
        Assert.True(achiev.HasGift());

        TestHost.Run("menu anchievBox Show", "wait 0.1", "menu anchievBox Hide");
        // Showing the list counts finished achievements into finishOfAchi; GetAchievData(26)
        // reports that count over 25, here 2/25 = 8%, and after FinishAchiev 8 and a new showing
        // 3/25 = 12%.
        Assert.Equal(2, ((AnchievScrollView)achiev._MainAnchievScrollView).finishOfAchi);
        achiev.GetAchievData(26);
        Assert.Equal("完成度: 2/25 (8%)", achiev.processTxt);
        // Counted again when the list is shown again.
        TestHost.Run("send achievController FinishAchiev 8", "menu anchievBox Show", "wait 0.1", "menu anchievBox Hide");
        achiev.GetAchievData(26);
        Assert.Equal("完成度: 3/25 (12%)", achiev.processTxt);

        // Adding 3 to achievement 0's 7 reaches its 10, so it is finished but not yet collected;
        // FinishAchiev collects it once and returns false on a second call.
        Assert.True(achiev.UpDateAchievData(0, 3));
        achiev.GetAchievData(0);
        Assert.True(achiev.finish && !achiev.geted);
        Assert.True(achiev.FinishAchiev(0));
        Assert.False(achiev.FinishAchiev(0));
    }

    [Fact]
    public void RewardsReachThePrefs()
    {
        int paymentFlag = GameConfig.PaymentFlag;
        try {
            TestHost.Boot("2Main");
            // A gift box adds 20 each of items 1, 9 and 8 and one special item 503, and a coin
            // gift adds 888 coins; Save writes them, so the prefs output lists them.
            Assert.True(GameConfig.AddGiftWithGiftBoxType(DayGiftBox.GiftType.GiftBox));
            Assert.True(GameConfig.AddGiftWithItemTool(DayGiftBox.GiftType.Coin, 888));
            PlayerPref.identity().Save();
            string prefs = TestHost.Run("prefs");
            Assert.Contains("items=string:1:20,9:20,8:20", prefs);
            Assert.Contains("spitems=string:503:1", prefs);
            Assert.Contains("coins=int:888", prefs);
            GameConfig.PaymentFlag = 6;
            Assert.Equal("actor3", GameConfig.GetActorPayMentId("Actor_003_Dog"));
        } finally {
            GameConfig.PaymentFlag = paymentFlag;
        }
    }

    [Fact]
    public void RunStateThroughARun()
    {
        TestHost.Boot("3Room0");
        try {
            GameData.Init();
            // With speed-up on the frame speed is 2 and SetGameSpeed(10) yields 30; after
            // AddSpeed(false) the speed is 20, and a new SetGameSpeed(10) gives plain 10.
            GameData.AddSpeed(true);
            Assert.True(GameData.IsSpeedUp());
            Assert.Equal(2f, GameData.GetSpeedOfFrame());
            GameData.SetGameSpeed(10);
            Assert.Equal(30f, GameData.GameSpeed);
            GameData.AddSpeed(false);
            Assert.Equal(20f, GameData.GameSpeed);
            GameData.SetGameSpeed(10);
            Assert.Equal(10f, GameData.GameSpeed);
            GameData.AddCoin(5);
            // Metre reads back ten times what SetMetre got: 12.5 becomes 125.
            GameData.SetMetre(12.5f);
            Assert.Equal(5, GameData.Coins);
            Assert.Equal(125f, GameData.Metre);
            // SetDefTimeScale goes back to the scale saved by SaveTimeScale, here 0.5, not to 1.
            GameData.SaveTimeScale(0.5f);
            GameData.SetTimeScale(0f);
            Assert.Equal(0f, Time.timeScale);
            GameData.SetDefTimeScale();
            Assert.Equal(0.5f, Time.timeScale);
            // Three boss kills count as all bosses; two don't.
            GameData.KillBoss(); GameData.KillBoss();
            Assert.False(GameData.KilledAllBoss());
            GameData.KillBoss();
            Assert.True(GameData.KilledAllBoss());
            // Init clears coins and boss kills and sets the speed back to 15.
            GameData.Init();
            Assert.Equal(0, GameData.Coins + GameData.killedBoss);
            Assert.Equal(15f, GameData.GameSpeed);
        } finally {
            GameData.Init();
            GameData.CurrTimeScale = 1f;
        }
    }

    [Fact]
    public void ButtonsByMouseMappedButtonSwitchAndAnimation()
    {
        TestHost.Boot("2Main");
        ActorListScript actorList = TestHost.Find<ActorListScript>("ActorList");
        // With Fire1 mapped to Jump, a Jump press acts as the click that moves the carousel from
        // slot 0 to 1; the mapping is stored under InputMapper_button and is still there after the
        // reset call with false.
        InputMapper.setTranslateButton("Fire1", "Jump");
        TestHost.Run("press Jump", "release Jump", "wait 0.6");
        InputMapper.setTranslateButton("Fire1", "Fire1", false);
        Assert.Equal(1, actorList.index);
        Assert.Contains("Fire1=(Jump);", PlayerPrefs.GetString("InputMapper_button"));
        TestHost.Run("tap btnNext", "wait 0.6");
        Assert.Equal(2, actorList.index);

        // SetEnable(false) tints the button to half-strength grey and ignores taps;
        // SetInputEnable(false) ignores taps while the button still looks enabled. Both are undone
        // before the next checks.
        actorList.btnNext.SetEnable(false);
        Assert.Equal(Color.grey * 0.5f, actorList.btnNext.guiTexture.color);
        TestHost.Run("tap btnNext", "wait 0.6");
        Assert.Equal(2, actorList.index);
        actorList.btnNext.SetEnable(true);
        actorList.btnNext.SetInputEnable(false);
        TestHost.Run("tap btnNext", "wait 0.6");
        Assert.Equal(2, actorList.index);
        actorList.btnNext.SetInputEnable(true);

        // Each tap on btnSound flips its texture: the first shows SoundOff, the second SoundOn.
        TestHost.Run("menu settingBox Show", "tap btnSound");
        GUITexture sound = TestHost.Find<GUITexture>("btnSound");
        string first = sound.texture.name;
        TestHost.Run("tap btnSound", "menu settingBox Hide");
        Assert.Equal("SoundOff", first);
        Assert.Equal("SoundOn", sound.texture.name);

        // PlayButtonAnimation(false) stops an animation that the menu command started.
        TestHost.Run("menu btnNext PlayButtonAnimation");
        Assert.True(actorList.btnNext.IsPlayAnimation());
        actorList.btnNext.PlayButtonAnimation(false);
        Assert.False(actorList.btnNext.IsPlayAnimation());
        // btnPrev is given no animation here, yet StopButtonAnimation still moves it off the
        // position set just before, so stopping resets the local position.
        GuiButton noAnimation = TestHost.Find<GuiButton>("btnPrev");
        noAnimation.PlayButtonAnimation();
        noAnimation.transform.localPosition = Vector3.one;
        noAnimation.StopButtonAnimation();
        Assert.NotEqual(Vector3.one, noAnimation.transform.localPosition);
    }
}
