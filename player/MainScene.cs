/*
 * Builds the main page's object tree when its scene loads. It makes a camera, the actor carousel
 * with its prev/next buttons, a doc bar laid out in pixels, the info box, the coin and gold bar,
 * and a set of boxes whose full-screen child starts hidden, and wires them all into one
 * Main_TouchController. Build is the only public entry; InforBox, Box, Number and Gift each make a
 * sub-tree for it. The main carousel and the helper box's carousel hold the same doc bar and info
 * box objects. The day-mission question textures are read from the "Quateion/Day" resources, so
 * Assets.Register must run before this builder.
 */
using System.Collections.Generic;
using UnityEngine;

// "2Main": the main page: the actor carousel with its doc bar and info box, the coin bar and the
// page's boxes (each box's child inactive until it is shown). GUI positions in viewport units.
public static class MainScene
{
    public static void Build()
    {
        // The camera sits at (0, 1, -6) with no rotation and is tagged so Camera.main finds it;
        // GamePlayer.Mouse aims at any object that is not a GuiButton through Camera.main.
        GameObject camera = global::Build.Object("MainCamera", null, 0f, 1f, -6f);
        camera.AddComponent<Camera>();
        camera.tag = "MainCamera";

        // The carousel lists one name per row of ActorValue, taken from column 0, in row order.
        ActorListScript actorList = global::Build.Script<ActorListScript>("ActorList");
        actorList.Actors = new List<string>();
        for (int row = 0; row < ActorInforBox.ActorValue.GetLength(0); row++) {
            actorList.Actors.Add(ActorInforBox.ActorValue[row, 0]);
        }
        // Both arrows use Button's default size of 0.15 by 0.08 viewport units, centred on the
        // screen's left and right sides.
        actorList.btnPrev = global::Build.Button("btnPrev", null, 0.1f, 0.5f);
        actorList.btnNext = global::Build.Button("btnNext", null, 0.9f, 0.5f);
        // Also pressed by a controller's buttons (through InputMapper); btnNext pulses on request.
        actorList.btnPrev.inputAxisName = "Fire2";
        actorList.btnNext.inputAxisName = "Fire1";
        // The pulse clip is added to btnNext's own object, and its Animation is what the list
        // script receives.
        actorList.btnNext._animation = global::Build.Animated(actorList.btnNext.gameObject, "ButtonAnimation:0.5");

        // The doc bar lays its docs out in pixels, so it is scaled down to viewport units.
        DocBarScript docBar = global::Build.Script<DocBarScript>("DocBar", null, 0.5f, 0.12f);
        // After this scaling, a child at local pixel -140 lands at 0.5 - 140/640 = 0.28125 across
        // the screen. Its pixel sizes shrink the same way.
        global::Build.Scale(docBar.gameObject, 1f / 640f, 1f / 960f);
        // The doc template is named "0". At 50 by 50 pixels it spans about 0.078 by 0.052 viewport
        // units.
        docBar.doc = global::Build.Button("0", docBar.gameObject, -140f, 0f, 50f, 50f).gameObject;
        // The flag sits on the same spot as the template and is 6 pixels larger, so it frames the
        // doc.
        docBar.flag = global::Build.GuiTexture("DocFlag", docBar.gameObject, -140f, 0f, 56f, 56f).transform;
        actorList.docBar = docBar;
        // InforBox builds a root-level object, not a child of the carousel, so its viewport
        // positions are not scaled by the doc bar.
        actorList.inforBox = InforBox();

        CoinGoldBar coinGoldBar = global::Build.Script<CoinGoldBar>("CoinGoldBar");
        coinGoldBar.addCoin = global::Build.Button("btnAddCoin", coinGoldBar.gameObject, 0.3f, 0.95f, 0.06f, 0.04f);
        coinGoldBar.addGold = global::Build.Button("btnAddGold", coinGoldBar.gameObject, 0.6f, 0.95f, 0.06f, 0.04f);
        // The coin and gold numbers sit 0.1 to the left of their add buttons, on the same 0.95
        // row.
        coinGoldBar.coin = Number("coinNum", coinGoldBar.gameObject, 0.2f, 0.95f);
        coinGoldBar.gold = Number("goldNum", coinGoldBar.gameObject, 0.5f, 0.95f);
        coinGoldBar.bestScorebar = global::Build.GuiTexture("bestScoreBar", coinGoldBar.gameObject, 0.85f, 0.95f, 0.25f, 0.04f).transform;
        // The best-score number shares the bar's centre, so it is drawn over the bar.
        coinGoldBar.score = Number("bestNum", coinGoldBar.gameObject, 0.85f, 0.95f);

        // All of the box's contents go under its child, so they stay hidden until the child is
        // activated.
        DayMissionBox dayMissionBox = Box<DayMissionBox>("dayMissionBox");
        GameObject dayMission = dayMissionBox.child.gameObject;
        dayMissionBox.btnGet = global::Build.Button("btnGet", dayMission, 0.35f, 0.25f);
        dayMissionBox.btnExit = global::Build.Button("btnExit", dayMission, 0.65f, 0.25f);
        dayMissionBox._text = global::Build.GuiText("dayMissionText", dayMission, 0.3f, 0.6f);
        // The array has exactly six slots, at x 0.2, 0.32, … 0.8 on the 0.4 row.
        dayMissionBox.boxs = new GUITexture[6];
        for (int i = 0; i < 6; i++) {
            dayMissionBox.boxs[i] = global::Build.GuiTexture("dayMissionSlot" + i, dayMission, 0.2f + i * 0.12f, 0.4f, 0.1f, 0.07f);
        }
        dayMissionBox.finishIcon = global::Build.GuiTexture("finishIcon", dayMission, 0.8f, 0.6f, 0.1f, 0.07f);
        dayMissionBox._dayGiftBox = Gift("dayMissionGift", dayMission, 0.5f, 0.5f);
        // The question script sits at the child's origin. Its text texture is placed in viewport
        // units at (0.5, 0.7).
        DayQuateionScript question = global::Build.Script<DayQuateionScript>("dayMissionQuestion", dayMission);
        question.text = new[] { global::Build.GuiTexture("dayMissionQuestionText", question.gameObject, 0.5f, 0.7f, 0.4f, 0.04f) };
        // The question shows no gift numbers on this page, so its gift array is empty rather than
        // null.
        question.gift = new NumObjectScript[0];
        // One question texture per day mission id.
        question.queation = new Texture2D[MissionController.DayMissionMaxValue.Length];
        // The array has the same length and index as Assets.Register's "Quateion/Day" loop. `as
        // Texture2D` leaves an entry null if the resource is missing or is not a texture.
        for (int i = 0; i < question.queation.Length; i++) {
            question.queation[i] = Resources.Load("Quateion/Day" + i, typeof(Texture2D)) as Texture2D;
        }
        dayMissionBox._quateionBox = question;

        // The exit box's two buttons sit under its child, so they appear only when the box is
        // shown.
        ExitGameScript exitGameBox = Box<ExitGameScript>("exitGameBox");
        exitGameBox.btnExit = global::Build.Button("btnExitGame", exitGameBox.child.gameObject, 0.35f, 0.4f);
        exitGameBox.btnPlay = global::Build.Button("btnPlay", exitGameBox.child.gameObject, 0.65f, 0.4f);

        // The helper box's own actor list, sharing the page's doc bar and info box.
        HelperBoxScript helperBox = Box<HelperBoxScript>("helperBox");
        // The helper's carousel sits under the helper child and hides with it. Its name list is a
        // copy, so changing one list leaves the other unchanged.
        helperBox.actorList = global::Build.Script<ActorListScript>("helperActorList", helperBox.child.gameObject);
        helperBox.actorList.Actors = new List<string>(actorList.Actors);
        helperBox.actorList.btnPrev = global::Build.Button("helperBtnPrev", helperBox.child.gameObject, 0.1f, 0.3f);
        helperBox.actorList.btnNext = global::Build.Button("helperBtnNext", helperBox.child.gameObject, 0.9f, 0.3f);
        // These are the same instances as the main carousel's, so both lists drive one doc bar and
        // one info box.
        helperBox.actorList.docBar = docBar;
        helperBox.actorList.inforBox = actorList.inforBox;

        Main_TouchController touchController = global::Build.Script<Main_TouchController>("MainTouchController");
        touchController.actorList = actorList;
        touchController.exitGameBox = exitGameBox;
        touchController.dayMissionBox = dayMissionBox;
        touchController.dayGiftBox = Box<DayGiftBox>("dayGiftBox");
        touchController.helperBox = helperBox;
        touchController.coinBox = Box<PopupBoxScript>("coinBox");
        touchController.goldBox = Box<PopupBoxScript>("goldBox");
        touchController.buyActorBox = Box<PopupBoxScript>("buyActorBox");
        // The number is passed to Box as SelfPageFlag. The popup boxes made without a number keep
        // 0.
        touchController.shopBox = Box<PopupBoxScript>("shopBox", 1);
        touchController.anchievBox = Box<PopupBoxScript>("anchievBox", 6);
        touchController.settingBox = Box<PopupBoxScript>("settingBox", 7);
        // The sound on/off switch of the settings page.
        GuiButton soundSwitch = global::Build.Button("btnSound", touchController.settingBox.child.gameObject, 0.5f, 0.6f);
        soundSwitch.buttonSwitch = true;
        soundSwitch.switchTexture = new[] { global::Build.Texture("SoundOn"), global::Build.Texture("SoundOff") };
        touchController.luckDropBox = Box<PopupBoxScript>("luckDropBox", 9);
        touchController.barcodeBox = Box<PopupBoxScript>("barcodeBox", 10);
        touchController.actionBox = Box<PopupBoxScript>("actionBox", 11);
        touchController.messageBox = Box<PopupBoxScript>("messageBox");
        // Only the two add buttons of the coin bar are handed over as page buttons.
        touchController.pageButtons = new[] { coinGoldBar.addCoin, coinGoldBar.addGold };

        // The achievement list is on the achievement page; the controller reads its count.
        AchievController achievController = global::Build.Script<AchievController>("achievController");
        AnchievScrollView scrollView = global::Build.Script<AnchievScrollView>("anchievScrollView", touchController.anchievBox.child.gameObject);
        scrollView.achievController = achievController;
        achievController._MainAnchievScrollView = scrollView;

        // The back-button script is given the same touch controller the page uses.
        global::Build.Script<AndroidBackButton>("AndroidBackButton")._touchController = touchController;
    }

    /// <summary>
    /// Everything is placed in viewport units under a root object at the origin, so its children's
    /// positions are screen positions.
    /// </summary>
    static ActorInforBox InforBox()
    {
        ActorInforBox inforBox = global::Build.Script<ActorInforBox>("ActorInforBox");
        GameObject box = inforBox.gameObject;
        inforBox.selfAnimation = global::Build.Animated(box, "InforBoxAnimation:0.3");
        inforBox._texture = global::Build.GuiTexture("ActorPortrait", box, 0.5f, 0.8f, 0.3f, 0.1f);
        // Portraits by the id column of ActorValue.
        inforBox._loginTextur = global::Build.Textures("Portrait", ActorInforBox.ActorValue.GetLength(0));
        inforBox._iconTexture = new Texture[] { global::Build.Texture("IconGold"), global::Build.Texture("IconCoin"),
            global::Build.Texture("StarEmpty"), global::Build.Texture("StarFull"), global::Build.Texture("IconDollar") };
        inforBox.starTexture = new GUITexture[5];
        // The five stars run from x 0.35 to 0.65 in steps of 0.075, on the 0.72 row.
        for (int i = 0; i < 5; i++) {
            inforBox.starTexture[i] = global::Build.GuiTexture("Star" + i, box, 0.35f + i * 0.075f, 0.72f, 0.06f, 0.04f);
        }
        inforBox._levelText = global::Build.GuiText("ActorInfoText", box, 0.3f, 0.68f);
        inforBox._skillText = global::Build.GuiText("ActorSkillText", box, 0.3f, 0.64f);
        inforBox._patchIcon = global::Build.GuiTexture("PatchIcon", box, 0.7f, 0.3f, 0.06f, 0.04f);
        inforBox._patchText = global::Build.GuiText("PatchText", box, 0.75f, 0.3f);
        GuiButton btnBuy = global::Build.Button("btnBuy", box, 0.5f, 0.3f, 0.3f, 0.07f);
        inforBox.btnBuy = btnBuy.gameObject;
        // The price icon and number, in the button's own units.
        inforBox.textureOfBtnBuy = global::Build.GuiTexture("btnBuyIcon", btnBuy.gameObject, -0.3f, 0f, 0.2f, 0.6f);
        // By the same scaling, the price number sits at 0.5 + 0.1 × 0.3 = 0.53.
        inforBox.numOfBtnBuy = Number("btnBuyNum", btnBuy.gameObject, 0.1f, 0f);
        // The lock image and lock button share the lockIcon parent, so the script can show or hide
        // both through one transform.
        GameObject lockIcon = global::Build.Object("lockIcon", box);
        global::Build.GuiTexture("lockIconImage", lockIcon, 0.5f, 0.55f, 0.1f, 0.07f);
        inforBox.lockIcon = lockIcon.transform;
        inforBox.lockBtn = global::Build.Button("lockBtn", lockIcon, 0.5f, 0.55f, 0.2f, 0.14f);
        // The free-play gift is grouped under its own parent, and the script receives that
        // parent's transform.
        GameObject freePlayBox = global::Build.Object("freePlayBox", box);
        inforBox.freePlayBox = freePlayBox.transform;
        inforBox.freePlay = Gift("freePlay", freePlayBox, 0.8f, 0.4f);
        return inforBox;
    }

    // A box with its child (inactive until shown) and its page.
    static T Box<T>(string name, int pageFlag = 0) where T : MonoBehaviour
    {
        // The box object is made at the root with no offset.
        T box = global::Build.Script<T>(name);
        // The child is the box's full-screen panel; its contents sit in viewport units under it.
        Transform child = global::Build.GuiTexture(name + "Child", box.gameObject, 0f, 0f, 1f, 1f).transform;
        child.gameObject.SetActive(false);
        // The child and page flag are stored only for the three types tested here. For any other
        // type the child is still made and hidden, but no field is set.
        if (box is PopupBoxScript popup) {
            popup.child = child;
            popup.SelfPageFlag = pageFlag;
        } else if (box is DayMissionBox dayMission) {
            dayMission.child = child;
        } else if (box is ExitGameScript exitGame) {
            exitGame.child = child;
        }
        return box;
    }

    /// <summary>
    /// The NumObjectScript is added to the same object as the GUIText, and numText points at that
    /// text.
    /// </summary>
    static NumObjectScript Number(string name, GameObject parent, float x, float y)
    {
        GUIText text = global::Build.GuiText(name, parent, x, y);
        NumObjectScript number = text.gameObject.AddComponent<NumObjectScript>();
        number.numText = text;
        return number;
    }

    /// <summary>
    /// The icon is 0.08 by 0.05 at the gift's origin, with the number 0.04 to its right. These are
    /// viewport units only while the gift's parents are unscaled.
    /// </summary>
    static GiftBoxScript Gift(string name, GameObject parent, float x, float y)
    {
        GiftBoxScript gift = global::Build.Script<GiftBoxScript>(name, parent, x, y);
        gift.icon = global::Build.GuiTexture(name + "Icon", gift.gameObject, 0f, 0f, 0.08f, 0.05f);
        gift.num = Number(name + "Num", gift.gameObject, 0.04f, 0f);
        return gift;
    }
}
