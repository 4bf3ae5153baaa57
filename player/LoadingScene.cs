using UnityEngine;

// "1Loading": the splash pages that fade in one after another, then the move to the next scene.
public static class LoadingScene
{
    public static void Build()
    {
        GUITexture page = global::Build.GuiTexture("LoginPage", null, 0.5f, 0.5f, 1f, 1f);
        global::Build.Animated(page.gameObject, "FadeInAnimation:1");
        GUITexture icon = global::Build.GuiTexture("LoginIcon", null, 0.5f, 0.5f, 0f, 0f);

        Loading_TouchController controller = global::Build.Script<Loading_TouchController>("1TouchController");
        controller.LoginPage = new[] { page.animation };
        controller._texture = page;
        controller._loginTextur = global::Build.Textures("LoginPage", 3);
        controller._icon = icon;
        // One icon per channel, indexed by GameConfig.ApkIndex.
        controller._iconTexture = global::Build.Textures("Icon", 11);
    }
}
