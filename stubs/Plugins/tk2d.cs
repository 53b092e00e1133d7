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
    /// <summary>Stops every animator's clock while set.</summary>
    public static bool g_Paused;

    public string clip;
    public float clipTime;

    public void Play(string name)
    {
        if (clip != name) PlayFrom(name, 0);
    }

    public void PlayFrom(string name, float time)
    {
        clip = name;
        clipTime = time;
    }

    void Update()
    {
        if (!g_Paused) clipTime += Time.deltaTime;
    }
}

public class tk2dCamera : MonoBehaviour
{
}
