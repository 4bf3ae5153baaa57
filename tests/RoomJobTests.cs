/*
 * Plays the room scene 3Room0 through TestHost commands, mostly after the Launch slingshot script,
 * and checks pausing, the band and doors, the coin trail and obstacles, pickups, 2D note effects,
 * banners, effect scripts and the payment bridges. xUnit builds a new RoomJobTests for each test
 * and calls Dispose after it, so the constructor's snapshot of the writable statics of GameData,
 * GameConfig, MMPay and ZenvaliaSky is taken before every test and written back at its end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The room's jobs, played in "3Room0" through the player's commands.
public class RoomJobTests : IDisposable
{
    // Pointer left of the band's centre: the band is pulled right and clamped, so path 0 (Door0).
    static readonly string[] Launch = { "press Band", "drag 250 300", "release 250 300", "wait 1" };

    // The game statics a room run changes (GameData's run state, the bridges' plugin objects) go
    // back to what they were after each test, pass or fail.
    readonly List<KeyValuePair<FieldInfo, object>> statics = new List<KeyValuePair<FieldInfo, object>>();

    /// <summary>
    /// Const and readonly fields are skipped, so only writable statics are kept; reference values
    /// are kept as references, so changes made inside a saved object are not undone.
    /// </summary>
    public RoomJobTests()
    {
        foreach (Type type in new[] { typeof(GameData), typeof(GameConfig), typeof(MMPay), typeof(ZenvaliaSky) }) {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)) {
                if (!field.IsLiteral && !field.IsInitOnly) {
                    statics.Add(new KeyValuePair<FieldInfo, object>(field, field.GetValue(null)));
                }
            }
        }
    }

    /// <summary>
    /// Writes each saved value back in the order it was read.
    /// </summary>
    public void Dispose()
    {
        foreach (KeyValuePair<FieldInfo, object> saved in statics) {
            saved.Key.SetValue(null, saved.Value);
        }
    }

    /// <summary>
    /// Compares by distance rather than exactly, since positions come out of float maths; the
    /// default tolerance is 0.01 units.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
    {
        Assert.True(Vector3.Distance(expected, actual) < tolerance, "expected " + expected + ", got " + actual);
    }

    [Fact]
    public void BackButtonAndAppPauseOpenThePauseBoxOnlyWhileRunning()
    {
        // The Escape key and the app pause event must behave alike, so the whole check runs once
        // per command on a fresh boot.
        foreach (string command in new[] { "key Escape", "pause" }) {
            TestHost.Boot("3Room0");
            GameObject panel = Room2DLayer.identity().pauseGameBox.child.gameObject;
            TestHost.Run("wait 0.1", command);
            Assert.False(panel.activeSelf, command + " before the launch");
            TestHost.Run(Launch);
            TestHost.Run(command);
            Assert.True(panel.activeSelf, command + " while running");
            Assert.True(GameData.Pause);

            // Resume gives the run back; the next command pauses again.
            float z = ActorScript.identity().transform.position.z;
            TestHost.Run("tap btnResume", "wait 0.2");
            Assert.False(panel.activeSelf || GameData.Pause);
            Assert.True(ActorScript.identity().transform.position.z > z);
            TestHost.Run(command);
            Assert.True(panel.activeSelf && GameData.Pause);
        }
    }

    [Fact]
    public void SlingshotLaunchesTheActorToTheDoorOfItsSide()
    {
        TestHost.Boot("3Room0");
        // Holding the band at (250, 300) stretches it to (2, 2, 6); on release it springs back to
        // rest at (0, 0, 10) and the actor runs along Door0's x.
        TestHost.Run("wait 0.1", "press Band", "drag 250 300");
        Transform band = GameObject.Find("Band").transform;
        Near(new Vector3(2f, 2f, 6f), band.localPosition);
        TestHost.Run("release 250 300", "wait 1");
        Near(new Vector3(0f, 0f, 10f), band.localPosition);
        ActorScript actor = ActorScript.identity();
        Assert.True(actor.move);
        Assert.Equal(GameObject.Find("Door0").transform.position.x, actor.transform.position.x, 3);
        // The launch switches from the start camera to the side camera.
        Assert.Equal("SideCamera", Camera.main.name);
        Assert.False(TestHost.Find<Camera>("StartCamera").enabled);

        // A second pull at (400, 300) leaves the band at rest, and after its release the actor's x
        // is -3.
        TestHost.Run("press Band", "drag 400 300");
        Near(new Vector3(0f, 0f, 10f), band.localPosition);
        TestHost.Run("release 400 300", "wait 1");
        Assert.Equal(-3f, actor.transform.position.x, 3);
    }

    [Fact]
    public void CoinTrailStartsWithTheRunDropsStaggeredCoinsChangesPathAndClearsOrBombsObstacles()
    {
        TestHost.Boot("3Room0");
        TestHost.Run("wait 0.1");
        TestHost.Run(Launch);
        TestHost.Run("wait 0.3");
        ActorPointScript trail = TestHost.Find<ActorPointScript>("CoinCreater");
        List<CoinScript> coins = Host.FindAll<CoinScript>();
        for (int i = 0; i < 3; i++) {
            // Coins are staggered by 0.1 s each, so the first three have delays 0.1, 0.2 and 0.3,
            // and all lie ahead of the actor.
            Assert.Equal(0.1f * (i + 1), coins[i].delay, 4);
            Assert.True(coins[i].transform.position.z > ActorScript.identity().transform.position.z);
        }
        // The pause halts the trail with the run.
        Vector3 at = trail.transform.position;
        TestHost.Run("pause", "wait 0.3");
        Assert.Equal(at, trail.transform.position);

        TestHost.Run("tap btnResume", "wait 1.5");
        // countOfCoin counts within the current group of ten: after 13 coins it would be 3.
        Assert.True(trail.totalCoin >= 10);
        Assert.Equal(trail.totalCoin % 10, trail.countOfCoin);
        // By now Obstacle0 has all its colliders turned off, and Obstacle1 and its marker are gone
        // while TestBomb remains.
        foreach (BoxCollider box in GameObject.Find("Obstacle0").transform.GetComponentsInChildren<BoxCollider>()) {
            Assert.False(box.enabled);
        }
        Assert.NotNull(GameObject.Find("TestBomb"));
        Assert.Null(GameObject.Find("Obstacle1"));
        Assert.Null(GameObject.Find("BombMarker"));

        // 3 s later the trail follows the next map box's first path, and some coins lie more than
        // 1 unit off the centre line.
        TestHost.Run("wait 3");
        Assert.Equal("MapBox1", trail.currentMapBox.name);
        Assert.Equal("MapBox1Path0", trail.path[0].name);
        Assert.Contains(Host.FindAll<CoinScript>(), coin => Mathf.Abs(coin.transform.position.x) > 1f);
    }

    [Fact]
    public void RunningActorPicksUpACoinAndANote()
    {
        TestHost.Boot("3Room0");
        TestHost.Run("wait 0.1");
        TestHost.Run(Launch);
        // 2.3 s into the run the actor has taken the coin and the note, and the note left one note
        // effect.
        TestHost.Run("wait 2.3");
        Assert.Equal(1, GameData.Coins);
        Assert.Null(GameObject.Find("PickupCoin"));
        Assert.Null(GameObject.Find("PickupNote"));
        Assert.Single(Host.FindAll<SoundNoteEffect>());
    }

    [Fact]
    public void NotesAppearAtThePlayerOnTheLayerAndFlyOrDrift()
    {
        TestHost.Boot("3Room0");
        // The screen is set to 1280 by 1920, twice the layer's 640 by 960, before the note is
        // made.
        TestHost.Run("wait 0.1", "set Screen.width 1280", "set Screen.height 1920", "menu Effect2D Test_soundNoteEffect");
        // The layer is scaled 1/640 by 1/960, so a note's world position is its viewport point.
        Vector3 player = TestHost.Find<Camera>("SideCamera").WorldToScreenPoint(ActorScript.identity().transform.position);
        Transform note = Host.FindAll<SoundNoteEffect>()[0].transform;
        // With that scale, the note's world x is the player's viewport x plus 20 layer units,
        // 20/640, and its y is the player's viewport y.
        Near(new Vector3(player.x / 1280f + 20f / 640f, player.y / 1920f, note.position.z), note.position, 0.001f);
        Vector3 bar = GameObject.Find("NoteBar").transform.position, start = note.position;
        // The sound note flies toward NoteBar, covering at least 40% of the way in 0.25 s, and is
        // gone by 0.55 s.
        TestHost.Run("wait 0.25");
        Assert.True(Vector3.Distance(note.position, bar) < Vector3.Distance(start, bar) * 0.6f);
        TestHost.Run("wait 0.3");
        Assert.Empty(Host.FindAll<SoundNoteEffect>());

        TestHost.Run("menu Effect2D Test_scoreNoteEffect");
        note = Host.FindAll<SoundNoteEffect>()[0].transform;
        // Local positions are in layer units, half the screen pixels at this size, so the player's
        // screen point is halved; the score note starts 110 to 150 right of it and 200 to 230
        // above.
        Vector3 offset = note.localPosition - new Vector3(player.x / 2f, player.y / 2f, 0f);
        Assert.InRange(offset.x, 110f, 150f);
        Assert.InRange(offset.y, 200f, 230f);
        TestHost.Run("wait 0.5");
        // The score note drifts up about 50 units in 0.5 s instead of flying to the bar, and is
        // gone by 1.1 s.
        Assert.InRange(note.localPosition.y - player.y / 2f - offset.y, 45f, 55f);
        TestHost.Run("wait 0.6");
        Assert.Empty(Host.FindAll<SoundNoteEffect>());
    }

    [Fact]
    public void FinishBannersQueueAndShowOneAtATime()
    {
        TestHost.Boot("3Room0");
        // Two banners are queued, month 3 with number 2 and then day 1 with -1; only the first
        // plays at first.
        TestHost.Run("wait 0.1", "send FinishBanner AddQuateion 2,3", "send FinishBanner AddQuateion -1,1", "wait 1");
        FinishQuateionScript banner = TestHost.Find<FinishQuateionScript>("FinishBanner");
        Assert.True(banner.Playing());
        Assert.Equal("QuateionMonth3", banner.text[0].texture.name);
        Assert.Equal("MonthNum2", banner._numText.texture.name);
        Assert.True(banner._numIcon.enabled);
        Assert.Equal(16f, banner.text[0].transform.localPosition.y);
        string monthGift = banner.gift[0].numText.text;

        // The clip's end event shows the next banner.
        TestHost.Run("wait 2.1");
        Assert.True(banner.Playing());
        // The queue still holds the banner on screen.
        Assert.Equal(new[] { "-1,1" }, banner._quateionList);
        // With -1 there is no number: the number texture is null, its icon hidden and the text
        // sits at -2 instead of 16; the gift text differs from the first banner's.
        Assert.Equal("QuateionDay1", banner.text[0].texture.name);
        Assert.Null(banner._numText.texture);
        Assert.False(banner._numIcon.enabled);
        Assert.Equal(-2f, banner.text[0].transform.localPosition.y);
        Assert.NotEqual(monthGift, banner.gift[0].numText.text);
    }

    [Fact]
    public void EffectsDoWhatTheirScriptsPromise()
    {
        TestHost.Boot("3Room0");
        GameObject cached = GameObject.Find("CachedEffect"), hide = GameObject.Find("HideEffect");
        ParticleEmitter spark = cached.transform.GetComponentsInChildren<ParticleEmitter>()[0];
        Animation part0 = Host.AllObjects().Find(o => o.name == "AnimPart0").animation;
        GameObject part1 = Host.AllObjects().Find(o => o.name == "AnimPart1");
        // AnimPart0 is playing by 0.8 s and AnimPart1 is switched on between 0.8 and 1.2 s;
        // Host.AllObjects found AnimPart1 while inactive, which GameObject.Find would not.
        TestHost.Run("wait 0.8");
        Assert.True(part0.gameObject.activeSelf && part0.isPlaying);
        Assert.False(part1.activeSelf);
        TestHost.Run("wait 0.4");
        // At 1.2 s the cached effect still exists, and its emitter has stopped emitting while its
        // particles remain.
        Assert.True(cached && !spark.emit && spark.particleCount > 0);
        Assert.True(part1.activeSelf);

        TestHost.Run(Launch);
        // A destroyed Unity object tests false, so the launch has destroyed the cached effect;
        // AnimPart0 follows within 0.5 s while AnimPart1 stays.
        Assert.False(cached);
        Transform camera = Camera.main.transform;
        Transform billboard = GameObject.Find("FaceCamBillboard").transform;
        // Each billboard faces the camera its own way: the plain one points its forward away from
        // the camera, the sorted one copies the camera's angles, and the horizontal and vertical
        // ones keep fixed angles, here with a yaw of 270.
        Near((billboard.position - camera.position).normalized, billboard.forward);
        Near(camera.eulerAngles, GameObject.Find("FaceCamSortedBillboard").transform.eulerAngles, 0.1f);
        Near(new Vector3(90f, 270f, 0f), GameObject.Find("FaceCamHorizontalBillboard").transform.eulerAngles, 0.1f);
        Near(new Vector3(0f, 270f, 0f), GameObject.Find("FaceCamVerticalBillboard").transform.eulerAngles, 0.1f);
        TestHost.Run("wait 0.5");
        Assert.False(part0);
        Assert.True(part1);

        TestHost.Run("wait 3");
        // HideEffect turns itself off within 3 s; shown again, it still turns off during 5 s with
        // the time scale at 0, so its timing doesn't follow timeScale.
        Assert.False(hide.activeSelf);
        TestHost.Run("menu HideEffect Show", "wait 0.1");
        Assert.True(hide.activeSelf);
        GameData.SetTimeScale(0f);
        TestHost.Run("wait 5");
        GameData.SetDefTimeScale();
        Assert.False(hide.activeSelf);

        Renderer body = TestHost.Find<MeshRenderer>("MKBody"), shadow = TestHost.Find<MeshRenderer>("Shadow");
        Material shared = body.sharedMaterial;
        // changeColorToRed gives the body a new material with the blue-colour shader tinted red
        // and leaves the shared Diffuse one untouched; the skinned mesh changes too, the shadow
        // keeps Diffuse and an effect object appears. Turning it off sets Unlit/Texture, not the
        // first Diffuse.
        TestHost.Run("send MKChangeColor changeColorToRed True");
        Assert.NotSame(shared, body.sharedMaterial);
        Assert.Equal("Diffuse", shared.shader.name);
        Assert.Equal("Custom/BlueColorShader", body.sharedMaterial.shader.name);
        Assert.Equal(Color.red, body.sharedMaterial.color);
        Assert.Equal("Custom/BlueColorShader", TestHost.Find<SkinnedMeshRenderer>("MKSkin").sharedMaterial.shader.name);
        Assert.Equal("Diffuse", shadow.sharedMaterial.shader.name);
        Assert.NotNull(GameObject.Find("effect"));
        TestHost.Run("send MKChangeColor changeColorToRed False");
        Assert.Equal("Unlit/Texture", body.sharedMaterial.shader.name);

        // TranspareSelfObject switches MTBody to a transparent diffuse material at half alpha.
        TestHost.Run("send MTransparency TranspareSelfObject");
        Material transparent = TestHost.Find<MeshRenderer>("MTBody").sharedMaterial;
        Assert.Equal(0.5f, transparent.color.a);
        Assert.Equal("Transparent/Diffuse", transparent.shader.name);

        Assert.StartsWith("BallTexture", TestHost.Find<MeshRenderer>("Ball").sharedMaterial.mainTexture.name);

        // ActorColor paints yellow into a copy of the body texture for the renderer and leaves the
        // texture kept in _defineTexture without yellow.
        ActorColorScript actorColor = TestHost.Find<ActorColorScript>("ActorColor");
        Texture2D speckled = (Texture2D)TestHost.Find<SkinnedMeshRenderer>("X_Body").sharedMaterial.mainTexture;
        Assert.Equal("X_BodyTexture", actorColor._defineTexture.name);
        Assert.NotSame(actorColor._defineTexture, speckled);
        Assert.Contains(Color.yellow, speckled.GetPixels(0, 0, 8, 8));
        Assert.DoesNotContain(Color.yellow, actorColor._defineTexture.GetPixels(0, 0, 8, 8));

        Transform loader = GameObject.Find("LoadResourcer").transform;
        // BuildAllObject puts two objects under the loader, the first being the _People model of
        // ActorValue's first actor; 0.1 s after DeleteAllObject none are left.
        TestHost.Run("menu LoadResourcer 5 BuildAllObject");
        Assert.Equal(2, loader.childCount);
        Assert.Equal(ActorInforBox.ActorValue[0, 0] + "_People", loader.GetChild(0).name);
        TestHost.Run("menu LoadResourcer 4 DeleteAllObject", "wait 0.1");
        Assert.Equal(0, loader.childCount);

        // The viewer's Play button: GUI rect (10, 110, 60, 30) from the top left.
        TestHost.Run("tap 40 835");
        Assert.True(GameObject.Find("AnimationViewer").animation.IsPlaying("Dance"));
        // Pause, then scrub to the middle of the 1.5 s clip: the clip holds the scrubbed time.
        TestHost.Run("wait 0.2", "tap 120 835", "tap 200 772", "wait 0.1");
        Assert.Equal(0.75f, GameObject.Find("AnimationViewer").animation["Dance"].time, 2);
    }

    [Fact]
    public void PaymentBridgesReachTheirPluginAndLogTheirCallbacks()
    {
        TestHost.Boot("3Room0");
        // The plugin calls show up as console lines, so Console.Out is swapped for a StringWriter
        // and restored in finally even if a call throws.
        TextWriter console = Console.Out;
        StringWriter plugin = new StringWriter();
        Console.SetOut(plugin);
        try {
            MMPay.init();
            MMPay.pay("MMPay", "CallBack", "0");
            ZenvaliaSky.init();
            ZenvaliaSky.pay("ZenvaliaSky", "CallBackSky", "0");
        } finally {
            Console.SetOut(console);
        }
        Assert.Contains("[Android] com.aspire.demo.MainActivity.initializeApp(Caller, Class)", plugin.ToString());
        Assert.Contains("[Android] com.aspire.demo.MainActivity.onPay(MMPay, CallBack, 30000876822616, , , False)", plugin.ToString());
        Assert.Contains("[Android] pay.activity.SkyPay.initPlatform(", plugin.ToString());
        Assert.Contains("[Android] pay.activity.SkyPay.onPay(ZenvaliaSky, CallBackSky, 0,200, , , False)", plugin.ToString());

        // Callbacks sent back to the bridges log their message as lines of the output Run returns.
        string[] lines = TestHost.Run("send MMPay CallBack PAY_OK", "send ZenvaliaSky CallBackSky 0,200,SUCCESS").Split('\n');
        Assert.Contains("callback : PAY_OK", lines);
        Assert.Contains("0,200,SUCCESS", lines);
    }
}
