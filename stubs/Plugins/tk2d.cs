// Stand-in for the tk2d 2D toolkit plug-in: sprites, text meshes, animators and the camera hold
// their names and values only; nothing is drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;
    public string spriteName;

    public void SetSprite(string name) { spriteName = name; }
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = string.Empty;
    public Color color = Color.white;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    /// <summary>Set by the game while its animations are paused.</summary>
    public static bool g_Paused;

    public string clip;

    public void Play(string name)
    {
        if (clip != name) PlayFrom(name, 0);
    }

    public void PlayFrom(string name, float time)
    {
        clip = name;
    }
}

public class tk2dCamera : MonoBehaviour
{
}
