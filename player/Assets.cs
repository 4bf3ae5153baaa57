using System;
using System.Collections.Generic;
using UnityEngine;

// The game's Resources: blank textures, clips of a set length and the prefabs (a GameObject
// registered with the Host is a prefab: out of the scenes, never run, kept across loads).
public static class Assets
{
    public static void Register()
    {
        foreach (DayGiftBox.GiftType type in Enum.GetValues(typeof(DayGiftBox.GiftType))) {
            string path = DayGiftBox.GetBoxIconResourcesPath(type);
            if (path != string.Empty) {
                Host.RegisterResource(path.Replace("Resources/", string.Empty), Build.Texture("GiftIcon_" + type));
            }
        }
        // One month and one day question texture per mission id (the room's finish banners, the
        // main page's day mission).
        for (int i = 0; i < MissionController.DayMissionMaxValue.Length; i++) {
            Host.RegisterResource("Quateion/Day" + i, Build.Texture("QuateionDay" + i, 253, 40));
        }
        for (int i = 0; i < MissionController.missionGift.Length; i++) {
            Host.RegisterResource("Quateion/Month" + i, Build.Texture("QuateionMonth" + i, 167, 40));
        }

        foreach (string sound in new[] { "BGM2", "select_1", "8", "20", "21", "Robot_Transform", "Changeback" }) {
            Host.RegisterResource("Sound/" + sound, Build.Sound(sound, 1f));
        }

        // The actors' effect prefabs, found by name by ActorAnimationScript.BuildEffect; gone after 1 s.
        GameObject[] effects = { Build.Object("Change_FX"), Build.Object("Change_Back_FX") };
        foreach (GameObject effect in effects) {
            effect.AddComponent<CachedEffect>().duration = 1f;
            Host.RegisterResource("Effect/" + effect.name, effect);
        }

        for (int row = 0; row < ActorInforBox.ActorValue.GetLength(0); row++) {
            string name = ActorInforBox.ActorValue[row, 0];
            Host.RegisterResource("Sound/" + name, Build.Sound(name, 1.5f));
            Host.RegisterResource("Actor/" + name + "_Showoff", Showoff(name, effects));
            GameObject people = Build.Object(name + "_People");
            Build.Animated(people, "MRun:0.8", "Stop:1");
            Host.RegisterResource("Actor/" + name + "_People", people);
        }
    }

    // The show-off model: idle, run and two show-off clips, each show-off with its sound and item.
    static GameObject Showoff(string name, GameObject[] effects)
    {
        GameObject actor = Build.Object(name + "_Showoff");
        Build.Animated(actor, "Idle:1", "Run:0.6", "ShowOff0:3", "ShowOff1:2");
        actor.AddComponent<AudioSource>();
        GameObject hip = Build.Object("Hip", actor, 0f, 0.5f, 0f);
        GameObject[] items = { Build.Object(name + "_Item0", hip), Build.Object(name + "_Item1", hip) };
        ActorAnimationScript script = actor.AddComponent<ActorAnimationScript>();
        script.actorHip = hip.transform;
        script.items = items;
        script.actorItem = new List<ActorItem>();
        foreach (GameObject item in items) {
            ActorItem actorItem = new ActorItem();
            actorItem._item = new[] { item };
            script.actorItem.Add(actorItem);
        }
        script.effects = effects;
        script.animatName = new[] { "ShowOff0", "ShowOff1" };
        script.clips = new[] { Build.Sound(name + "_ShowOff0", 3f), Build.Sound(name + "_ShowOff1", 2f) };
        return actor;
    }
}
