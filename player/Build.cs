using UnityEngine;

// Small helpers that make objects the way a scene file would hold them.
public static class Build
{
    // An object under parent (world root when null) at a local position, local rotation none and
    // local scale 1, as a scene file holds them.
    public static GameObject Object(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f)
    {
        GameObject gameObject = new GameObject(name);
        if (parent != null) {
            gameObject.transform.parent = parent.transform;
        }
        gameObject.transform.localPosition = new Vector3(x, y, z);
        gameObject.transform.localRotation = Quaternion.identity;
        gameObject.transform.localScale = Vector3.one;
        return gameObject;
    }

    // An object holding one script.
    public static T Script<T>(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f) where T : Component
    {
        return Object(name, parent, x, y, z).AddComponent<T>();
    }

    public static GameObject Scale(GameObject gameObject, float x, float y, float z = 1f)
    {
        gameObject.transform.localScale = new Vector3(x, y, z);
        return gameObject;
    }

    // A blank placeholder texture.
    public static Texture2D Texture(string name, int width = 4, int height = 4)
    {
        Texture2D texture = new Texture2D(width, height);
        texture.name = name;
        return texture;
    }

    public static Texture2D[] Textures(string prefix, int count)
    {
        Texture2D[] textures = new Texture2D[count];
        for (int i = 0; i < count; i++) {
            textures[i] = Texture(prefix + i);
        }
        return textures;
    }

    public static AnimationClip Clip(string name, float length)
    {
        AnimationClip clip = new AnimationClip();
        clip.name = name;
        clip.length = length;
        return clip;
    }

    public static AudioClip Sound(string name, float length)
    {
        AudioClip clip = new AudioClip();
        clip.name = name;
        clip.length = length;
        return clip;
    }

    // An Animation holding clips "name:length"; the first is its default clip.
    public static Animation Animated(GameObject gameObject, params string[] clips)
    {
        Animation animation = gameObject.AddComponent<Animation>();
        foreach (string clip in clips) {
            string[] parts = clip.Split(':');
            AnimationClip animationClip = Clip(parts[0], float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture));
            animation.AddClip(animationClip, animationClip.name);
            if (animation.clip == null) {
                animation.clip = animationClip;
            }
        }
        return animation;
    }

    // A GUI element: position in viewport units (0..1, origin bottom-left), size as a fraction of the screen.
    public static GUITexture GuiTexture(string name, GameObject parent, float x, float y, float width, float height, Texture2D texture = null)
    {
        GameObject gameObject = Scale(Object(name, parent, x, y), width, height);
        GUITexture guiTexture = gameObject.AddComponent<GUITexture>();
        guiTexture.texture = texture != null ? texture : Texture(name);
        return guiTexture;
    }

    public static GUIText GuiText(string name, GameObject parent, float x, float y, string text = "")
    {
        GUIText guiText = Object(name, parent, x, y).AddComponent<GUIText>();
        guiText.text = text;
        return guiText;
    }

    // A GuiButton on its own GUITexture; the player fills its buttonRect after the scene is built.
    public static GuiButton Button(string name, GameObject parent, float x, float y, float width = 0.15f, float height = 0.08f)
    {
        GUITexture guiTexture = GuiTexture(name, parent, x, y, width, height);
        GuiButton button = guiTexture.gameObject.AddComponent<GuiButton>();
        button.upTexture = (Texture2D)guiTexture.texture;
        button.downTexture = Texture(name + "Down");
        button.disableTexture = Texture(name + "Disabled");
        return button;
    }
}
