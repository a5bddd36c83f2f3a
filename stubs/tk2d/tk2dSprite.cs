// Stand-in for 2D Toolkit (tk2d), the 2D sprite plug-in: its sprite, sprite animator and text mesh
// components hold what the code sets (colour, sorting order, the clip playing, text); nothing is drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public Color color = Color.white;
    public int SortingOrder;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    private string clipName;

    public bool Playing
    {
        get { return clipName != null; }
    }

    public bool IsPlaying(string name)
    {
        return clipName != null && clipName == name;
    }

    public void Play(string name)
    {
        clipName = name;
    }

    // Starts the clip clipStartTime seconds in; the frames are not drawn, so it is the same as Play.
    public void Play(string name, float clipStartTime)
    {
        Play(name);
    }

    public void Stop()
    {
        clipName = null;
    }
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
}
