/*
 * Builds the game room when its scene loads. Build adds the "Object" layer if it is missing, the
 * room's root scripts, and the actor with its three doors and camera rig. It then adds the
 * slingshot sharing the start camera's frame, two pickup triggers and a HUD scaled from 640 by 960
 * pixels to viewport units, which holds the skill boxes, pause box, note effects and finish
 * banner. BuildTrail then lays two map boxes of three lanes with obstacles and the two run
 * markers. BuildEffects places one object per effect script off to the side at z 5. The helpers
 * make cameras, tagged colliders, prefabs registered under "Room/", lanes and renderers with their
 * own materials.
 */
using System.Collections.Generic;
using UnityEngine;

// "3Room0": the game room. The slingshot launches the actor to a door and the run starts along +z
// through the two map boxes, where the coin trail's markers start ahead of it; the HUD, a 640x960
// pixel layer, with its boxes, the finish banner and the note effects; one object for each effect
// script; the payment callbacks.
public static class RoomScene
{
    /// <summary>
    /// The layer number the "Object" layer gets when it is missing; the slingshot's band is put on
    /// it.
    /// </summary>
    const int ObjectLayer = 8;

    public static void Build()
    {
        // NameToLayer returns -1 when no such layer exists, so the layer is added only once.
        if (LayerMask.NameToLayer("Object") == -1) {
            Host.AddLayer("Object", ObjectLayer);
        }
        global::Build.Script<GameData>("GameData");
        global::Build.Script<AndroidBackButton>("AndroidBackButton");
        global::Build.Script<MMPay>("MMPay");
        global::Build.Script<ZenvaliaSky>("ZenvaliaSky");

        // The actor with its doors (Door0 left: a band let go on the right throws it left) and the
        // cameras, all tagged MainCamera so Camera.main is whichever the controller enabled.
        ActorScript actor = global::Build.Script<ActorScript>("Actor");
        // Idle comes first, so it is the actor's default clip.
        actor.actorAnimation = global::Build.Animated(actor.gameObject, "Idle:1", "ReadyToLaunch:0.5", "Run:0.6");
        // Only Run is set to loop; the other two keep their default wrap mode.
        actor.actorAnimation["Run"].wrapMode = WrapMode.Loop;
        actor.doors = new Transform[3];
        for (int i = 0; i < 3; i++) {
            // The doors stand at x -3, 0 and 3, 10 units ahead; Door0 is the left one.
            actor.doors[i] = global::Build.Object("Door" + i, null, i * 3f - 3f, 0f, 10f).transform;
        }
        ActorQingTingQT qingTing = global::Build.Script<ActorQingTingQT>("QingTing", actor.gameObject);
        // The QingTing trigger is 1 by 2 by 1 and a child of the actor, so it moves with the actor
        // into the pickups.
        qingTing._collider = Box(qingTing.gameObject, new Vector3(1f, 2f, 1f), true, "Untagged");
        Actor_CameraController cameras = global::Build.Script<Actor_CameraController>("CameraController");
        // Only the start camera is enabled at first. All three share the MainCamera tag, so the
        // enabled one is what Camera.main returns.
        cameras.startCamera = CameraObject("StartCamera", null, new Vector3(0f, 2f, -10f), 0f, 0f, true);
        cameras.bottomCamera = CameraObject("BottomCamera", null, new Vector3(0f, -1f, -8f), -10f, 0f, false);
        // The side camera rides with the actor, 8 units to its right. Yaw -90 turns its forward
        // from +z to -x, so it looks back at the actor.
        cameras.sideCamera = CameraObject("SideCamera", actor.gameObject, new Vector3(8f, 3f, 0f), 20f, -90f, false);

        // The slingshot shares the start camera's frame, as its drag works in camera space.
        XiangPiJinScript slingshot = global::Build.Script<XiangPiJinScript>("Slingshot", null, 0f, 2f, -10f);
        // The band sits 10 units ahead of the slingshot, on the Object layer, with a solid 2 by
        // 0.5 by 0.5 collider.
        slingshot.target = global::Build.Object("Band", slingshot.gameObject, 0f, 0f, 10f);
        slingshot.target.layer = ObjectLayer;
        Box(slingshot.target, new Vector3(2f, 0.5f, 0.5f), false, "Untagged");
        slingshot.selfPosition = slingshot.transform;
        // The sling point is 14 units ahead of the slingshot, at world z 4.
        slingshot.point = global::Build.Object("SlingPoint", slingshot.gameObject, 0f, 0f, 14f).transform;
        slingshot.camera = cameras.startCamera;

        // Across all three lanes ahead of the doors, where the running actor's QingTing meets them.
        Box(global::Build.Object("PickupCoin", null, 0f, 0f, 30f), new Vector3(8f, 2f, 1f), true, "Coin");
        Box(global::Build.Object("PickupNote", null, 0f, 0f, 45f), new Vector3(8f, 2f, 1f), true, "MusicNote");

        Room2DLayer hud = global::Build.Script<Room2DLayer>("Room2DLayer");
        // Children of the HUD are given in pixels; for example, (320, 480) maps to (0.5, 0.5).
        global::Build.Scale(hud.gameObject, 1f / 640f, 1f / 960f);
        // The two skill boxes sit 100 pixels up, at x 80 and x 180.
        hud.xchangeBox = SkillBox("xchangeBox", hud.gameObject, 80f);
        hud.magnetBox = SkillBox("magnetBox", hud.gameObject, 180f);
        hud.pauseGameBox = global::Build.Script<PauseGameBox>("pauseGameBox", hud.gameObject);
        // The pause panel is centred and 400 by 300 pixels, or 0.625 by 0.3125 of the screen.
        hud.pauseGameBox.child = global::Build.GuiTexture("PausePanel", hud.pauseGameBox.gameObject, 320f, 480f, 400f, 300f).transform;
        // The resume button is in the panel's own units. Local y -0.3 gives 480 - 90 = 390 pixels,
        // and its size is 120 by 60 pixels.
        hud.pauseGameBox.btnResume = global::Build.Button("btnResume", hud.pauseGameBox.child.gameObject, 0f, -0.3f, 0.3f, 0.2f);
        // The panel starts hidden and the pause box's script starts disabled.
        hud.pauseGameBox.child.gameObject.SetActive(false);
        hud.pauseGameBox.enabled = false;

        Effect2DController effect2D = global::Build.Script<Effect2DController>("Effect2D");
        // The effect layer sits under the HUD, so anything placed in it uses pixel units.
        GameObject effectLayer = global::Build.Object("EffectLayer", hud.gameObject);
        effect2D._camera = cameras.sideCamera;
        effect2D.effectLayer = effectLayer.transform;
        effect2D.playerPosition = actor.transform;
        // The note bar is at (560, 900) pixels, which is (0.875, 0.9375) in viewport units.
        effect2D.barPosition = global::Build.Object("NoteBar", effectLayer, 560f, 900f).transform;
        // Both notes are registered as prefabs, so they stay out of the scene as templates.
        effect2D.soundNote = Prefab(Note("SoundNote"));
        effect2D.scoreNote = Prefab(Note("ScoreNote"));
        actor.effect2D = effect2D;

        // Question textures are P1's Resources "Quateion/Month<id>" and "Quateion/Day<id>".
        // The banner clip's event at its end shows the next queued banner.
        FinishQuateionScript banner = global::Build.Script<FinishQuateionScript>("FinishBanner", hud.gameObject, 320f, 700f);
        // The banner's only clip lasts 3 seconds and is its default clip.
        AnimationClip bannerClip = global::Build.Animated(banner.gameObject, "FinishMissionAnimation:3").clip;
        // The event fires at the clip's last moment.
        bannerClip.AddEvent(new AnimationEvent { functionName = "PopQuateion", time = bannerClip.length });
        // The text is 167 by 40 pixels, the size of the month question textures Assets registers.
        banner.text = new[] { global::Build.GuiTexture("BannerText", banner.gameObject, 0f, 16f, 167f, 40f) };
        NumObjectScript gift = global::Build.Script<NumObjectScript>("BannerGift", banner.gameObject, 120f, -20f);
        gift.numText = global::Build.GuiText("BannerGiftNum", gift.gameObject, 0f, 0f);
        banner.gift = new[] { gift };
        banner.queationName = new List<string>();
        banner.queationDayName = new List<string>();
        // Both name lists get one entry per missionGift item, with the "Resources/" prefix kept in
        // the path.
        for (int i = 0; i < MissionController.missionGift.Length; i++) {
            banner.queationName.Add("Resources/Quateion/Month" + i);
            banner.queationDayName.Add("Resources/Quateion/Day" + i);
        }
        // Twelve placeholder month-number textures are made.
        banner.numTexts = global::Build.Textures("MonthNum", 12);
        banner._numText = global::Build.GuiTexture("BannerMonthNum", banner.gameObject, -150f, 16f, 40f, 40f);
        banner._numIcon = global::Build.GuiTexture("BannerMonthIcon", banner.gameObject, -200f, 16f, 40f, 40f);
        banner._txt = global::Build.GuiTexture("BannerMonthTxt", banner.gameObject, -110f, 16f, 40f, 40f);
        // Of the three month parts, only the number texture stays enabled at the start.
        banner._numIcon.enabled = false;
        banner._txt.enabled = false;

        BuildTrail(actor);
        BuildEffects();
    }

    // Two map boxes of three lanes; the second one's "Start" trigger (its grandchild) hands a marker
    // its paths. CoinCreater drops coins and clears Obstacle0; BombMarker (lane 2) bombs Obstacle1.
    // The actor starts both markers in MapBox0 when its run starts; they wait aside (x = 20) till then.
    static void BuildTrail(ActorScript actor)
    {
        // Each map box holds lanes 100 units long, so MapBox1 at z 100 starts where MapBox0's last
        // waypoint lies.
        GameObject mapBox0 = MapBox("MapBox0", 0f);
        GameObject mapBox1 = MapBox("MapBox1", 100f);
        // "Start" is a grandchild of MapBox1 (under StartLayer) at world z 95. It is a 14 by 4 by
        // 2 trigger.
        Box(global::Build.Object("Start", global::Build.Object("StartLayer", mapBox1), 0f, 0f, -5f), new Vector3(14f, 4f, 2f), true, "Untagged");
        // Obstacle0 is in the middle lane at z 40. Obstacle1 is at x 3, the lane with index 2, at
        // z 60.
        Obstacle("Obstacle0", mapBox0, 0f, 40f);
        Obstacle("Obstacle1", mapBox0, 3f, 60f);

        // The coin template is a 1 by 1 by 1 trigger tagged "Coin" with a looping turn clip.
        GameObject coin = global::Build.Object("TrailCoin");
        Box(coin, Vector3.one, true, "Coin");
        coin.AddComponent<CoinScript>();
        global::Build.Animated(coin, "CoinTurn:1")["CoinTurn"].wrapMode = WrapMode.Loop;

        // CoinCreater waits at x 20, off the lanes, until the actor starts it.
        ActorPointScript trail = Marker("CoinCreater", 20f, actor);
        trail._coinObj = Prefab(coin);
        trail.particleController = global::Build.Script<ParticleSystemScript>("TrailParticles", trail.gameObject);
        // The emitter is added with emit off.
        ParticleEmitter emitter = trail.particleController.gameObject.AddComponent<ParticleEmitter>();
        emitter.emit = false;
        trail.particleController.emitters = new[] { emitter };

        // The bomb marker waits at x 23. It follows lane 2, the lane Obstacle1 stands in, and
        // drops no coins.
        ActorPointScript bomber = Marker("BombMarker", 23f, actor);
        bomber.pathIndex = 2;
        bomber.createCoin = false;
        bomber.removeCollObj = true;
        GameObject bomb = global::Build.Object("BombFX");
        bomb.AddComponent<ParticleEmitter>();
        // The bomb effect template is registered as a prefab under "Room/BombFX".
        bomber._bombEffectFX = Prefab(bomb);
        // The actor receives both markers and MapBox0 as the map where its run begins.
        actor.actorPoints = new[] { trail, bomber };
        actor.startMap = mapBox0;
    }

    static void BuildEffects()
    {
        // The effect objects stand in a row along x at z 5, from x -6 to 18, each apart from the
        // others.
        CachedEffect cached = global::Build.Script<CachedEffect>("CachedEffect", null, -6f, 0f, 5f);
        cached.duration = 1f;
        // The cached effect holds two spark emitters as children.
        for (int i = 0; i < 2; i++) {
            global::Build.Object("CachedSpark" + i, cached.gameObject).AddComponent<ParticleEmitter>();
        }
        global::Build.Script<HideEffect>("HideEffect", null, -6f, 2f, 5f);

        AnimationPlayer player = global::Build.Script<AnimationPlayer>("AnimationPlayer", null, -6f, 4f, 5f);
        player.animation = new Animation[2];
        for (int i = 0; i < 2; i++) {
            player.animation[i] = global::Build.Animated(global::Build.Object("AnimPart" + i, player.gameObject), "Spin:1");
        }
        // Each of the two parts has its own delay and autoKill value, by index.
        player.delay = new[] { 0.5f, 1f };
        player.autoKill = new[] { 2f, -1f };

        foreach (ParticleRenderMode mode in new[] { ParticleRenderMode.Billboard, ParticleRenderMode.SortedBillboard, ParticleRenderMode.HorizontalBillboard, ParticleRenderMode.VerticalBillboard }) {
            // One object is made per render mode, raised to the mode's integer value on y.
            global::Build.Script<BillboardFaceCam>("FaceCam" + mode, null, 6f, (int)mode, 5f).faceCameraMode = mode;
        }

        // "Shadow" keeps its material.
        MKChangeColor changeColor = global::Build.Script<MKChangeColor>("MKChangeColor", null, 8f, 0f, 5f);
        Rendered<MeshRenderer>(global::Build.Object("MKBody", changeColor.gameObject));
        Rendered<SkinnedMeshRenderer>(global::Build.Object("MKSkin", changeColor.gameObject));
        Rendered<MeshRenderer>(global::Build.Object("Shadow", changeColor.gameObject));
        // The red effect template is registered as a prefab.
        changeColor.effectObj = Prefab(global::Build.Object("RedFX"));

        MTransparency transparency = global::Build.Script<MTransparency>("MTransparency", null, 10f, 0f, 5f);
        Rendered<MeshRenderer>(global::Build.Object("MTBody", transparency.gameObject));

        BallScript ball = global::Build.Script<BallScript>("Ball", null, 12f, 0f, 5f);
        // The ball's renderer sits on the ball's own object; its three textures are placeholders.
        ball._render = Rendered<MeshRenderer>(ball.gameObject);
        ball._textures = global::Build.Textures("BallTexture", 3);

        ActorColorScript actorColor = global::Build.Script<ActorColorScript>("ActorColor", null, 14f, 0f, 5f);
        // The body renderer's material is given an 8 by 8 placeholder texture.
        Rendered<SkinnedMeshRenderer>(global::Build.Object("X_Body", actorColor.gameObject)).sharedMaterial.mainTexture = global::Build.Texture("X_BodyTexture", 8, 8);

        LoadResourcer loader = global::Build.Script<LoadResourcer>("LoadResourcer", null, 16f, 0f, 5f);
        loader.curObject = new List<GameObject>();
        loader._path = new List<string>();
        // The paths come from the first two ActorValue rows and match the "Actor/<name>_People"
        // resources Assets registers, with the "Resources/" prefix.
        for (int row = 0; row < 2; row++) {
            loader._path.Add("Resources/Actor/" + ActorInforBox.ActorValue[row, 0] + "_People");
        }

        // The viewer's animName matches the single "Dance" clip added to its object.
        AnimationViewer viewer = global::Build.Script<AnimationViewer>("AnimationViewer", null, 18f, 0f, 5f);
        viewer.animName = "Dance";
        global::Build.Animated(viewer.gameObject, "Dance:1.5");
    }

    static Camera CameraObject(string name, GameObject parent, Vector3 position, float pitch, float yaw, bool enabled)
    {
        GameObject gameObject = global::Build.Object(name, parent, position.x, position.y, position.z);
        // Pitch and yaw are local, so the side camera's angles are relative to the actor.
        gameObject.transform.localEulerAngles = new Vector3(pitch, yaw, 0f);
        gameObject.tag = "MainCamera";
        Camera camera = gameObject.AddComponent<Camera>();
        camera.enabled = enabled;
        return camera;
    }

    /// <summary>
    /// The tag is set on the collider's object, replacing any tag it had before.
    /// </summary>
    static BoxCollider Box(GameObject gameObject, Vector3 size, bool isTrigger, string tag)
    {
        BoxCollider box = gameObject.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = isTrigger;
        gameObject.tag = tag;
        return box;
    }

    // A GameObject registered as a Resource is a prefab: out of the scene.
    static GameObject Prefab(GameObject prefab)
    {
        // The prefab is filed under "Room/" plus its name, so names must differ to avoid clashes.
        Host.RegisterResource("Room/" + prefab.name, prefab);
        return prefab;
    }

    static GameObject Note(string name)
    {
        // The note is made at the root, 40 by 40 in its own scale.
        GameObject note = global::Build.GuiTexture(name, null, 0f, 0f, 40f, 40f).gameObject;
        note.AddComponent<SoundNoteEffect>();
        return note;
    }

    static SkillBoxScript SkillBox(string name, GameObject hud, float x)
    {
        // The skill box sits 100 pixels up, in HUD pixel units.
        SkillBoxScript box = global::Build.Script<SkillBoxScript>(name, hud, x, 100f);
        // The 80 by 80 pixel icon is the box's child and starts hidden.
        box.child = global::Build.GuiTexture(name + "Icon", box.gameObject, 0f, 0f, 80f, 80f).transform;
        box.child.gameObject.SetActive(false);
        return box;
    }

    // Lanes 3 units apart, each a PathScript with waypoints every 20 units over 100.
    static GameObject MapBox(string name, float z)
    {
        // Each lane starts at the map's z. The map's object layer holds its obstacles.
        Map map = global::Build.Script<Map>(name, null, 0f, 0f, z);
        map.objectLayer = global::Build.Object(name + "Objects", map.gameObject).transform;
        PathData paths = map.gameObject.AddComponent<PathData>();
        paths.map = map.gameObject;
        PathScript[] lanes = new PathScript[3];
        for (int lane = 0; lane < 3; lane++) {
            // The lanes sit at x -3, 0 and 3, and each has six waypoints from z 0 to 100.
            lanes[lane] = global::Build.Script<PathScript>(name + "Path" + lane, map.gameObject, lane * 3f - 3f, 0f, 0f);
            for (int point = 0; point <= 5; point++) {
                global::Build.Object("Way" + point, lanes[lane].gameObject, 0f, 0f, point * 20f);
            }
        }
        paths.p0 = lanes[0];
        paths.p1 = lanes[1];
        paths.p2 = lanes[2];
        // The end states are one per lane, in lane order.
        paths.endState = new[] { 0, 1, 2 };
        return map.gameObject;
    }

    // An obstacle in a map box's object layer: its ShotJumpScripts holds a body the marker runs into
    // and a head above it.
    static void Obstacle(string name, GameObject mapBox, float x, float z)
    {
        // The obstacle sits under the map's object layer, at a position relative to the map.
        GameObject obstacle = global::Build.Object(name, mapBox.GetComponent<Map>().objectLayer.gameObject, x, 0f, z);
        GameObject jump = global::Build.Script<ShotJumpScripts>(name + "Jump", obstacle).gameObject;
        // The body is a solid 2 by 2 by 1 collider tagged "CollidBody". The head is a trigger 1
        // unit tall centred 2 units above it, tagged "CollidHead".
        Box(global::Build.Object(name + "Body", jump), new Vector3(2f, 2f, 1f), false, "CollidBody");
        Box(global::Build.Object(name + "Head", jump, 0f, 2f, 0f), new Vector3(2f, 1f, 1f), true, "CollidHead");
    }

    static ActorPointScript Marker(string name, float x, ActorScript actor)
    {
        // Every marker starts as the CoinCreater type with its own CharacterController; BuildTrail
        // changes the bomb marker's flags afterwards.
        ActorPointScript marker = global::Build.Script<ActorPointScript>(name, null, x, 0f, 0f);
        marker._type = ActorPointScript.PointType.CoinCreater;
        marker.character = marker.gameObject.AddComponent<CharacterController>();
        marker.actor = actor;
        return marker;
    }

    // An object's renderer of that type with one material of its own.
    static T Rendered<T>(GameObject gameObject) where T : Renderer
    {
        // Each renderer gets a new Diffuse material named after its object, so changing one
        // object's material leaves the others unchanged.
        T renderer = gameObject.AddComponent<T>();
        renderer.sharedMaterial = new Material(Shader.Find("Diffuse"));
        renderer.sharedMaterial.name = gameObject.name + "Material";
        return renderer;
    }
}
