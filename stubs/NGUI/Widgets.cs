// Stand-in for NGUI (the Unity UI plug-in): widgets (UIRect, UIWidget, sprites, textures, labels, panels, root) that hold what the code sets and give it back; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public class AnchorPoint
    {
        public Transform target;
    }

    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint();

    public abstract float alpha { get; set; }

    // The nearest UIRect above this one, as NGUI finds it.
    public UIRect parent
    {
        get { return transform.parent != null ? NGUITools.FindInParents<UIRect>(transform.parent) : null; }
    }

    public void SetAnchor(Transform t)
    {
        bottomAnchor.target = t;
        topAnchor.target = t;
        ResetAnchors();
    }

    // Anchors are laid out by the renderer, which is not here: the targets are only held.
    public void ResetAnchors() { }
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    private Color mColor = Color.white;
    private int mWidth = 100;
    private int mHeight = 100;

    public int depth;
    public Pivot rawPivot = Pivot.Center;

    public Color color { get { return mColor; } set { mColor = value; } }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    /// <summary>
    /// Any width is kept here; NGUI raises one below the widget's minWidth (2 for a plain widget)
    /// to it.
    /// </summary>
    public virtual int width { get { return mWidth; } set { mWidth = value; } }
    public virtual int height { get { return mHeight; } set { mHeight = value; } }

    public Vector2 localSize { get { return new Vector2(width, height); } }

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }

    // Places the widget so that it covers the rectangle (x, y, width, height) of its parent, as NGUI does for its pivot.
    public void SetRect(float x, float y, float width, float height)
    {
        int col = (int)rawPivot % 3, row = (int)rawPivot / 3;
        float fx = x + width * col * 0.5f;
        float fy = y + height * (2 - row) * 0.5f;
        transform.localPosition = new Vector3(Mathf.Floor(fx + 0.5f), Mathf.Floor(fy + 0.5f), transform.localPosition.z);
        this.width = Mathf.FloorToInt(width + 0.5f);
        this.height = Mathf.FloorToInt(height + 0.5f);
    }

    /// <summary>
    /// Does nothing here; NGUI's widget rounds its local position to whole pixels.
    /// </summary>
    public virtual void MakePixelPerfect() { }
}

public abstract class UIBasicSprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced }

    private float mFillAmount = 1f;

    public Type type;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}

public class UISprite : UIBasicSprite
{
    private string mSpriteName = "";

    public UIAtlas atlas;

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value ?? ""; }
    }

    // The sprite's own size, where the atlas holds it.
    public override void MakePixelPerfect()
    {
        UISpriteData sp = atlas != null ? atlas.GetSprite(mSpriteName) : null;
        if (sp != null && type != Type.Sliced && type != Type.Tiled) SetDimensions(sp.width, sp.height);
    }
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture;
    public Material material;

    // The texture's own size.
    public override void MakePixelPerfect()
    {
        if (mainTexture != null && type != Type.Sliced && type != Type.Tiled) SetDimensions(mainTexture.width, mainTexture.height);
    }
}

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline, Outline8 }

    private string mText = "";
    private string mOldText = "";

    public int fontSize = 16;
    public UIFont bitmapFont;
    public NGUIText.Alignment alignment;
    public Effect effectStyle;
    public Color effectColor = Color.black;
    public Color gradientTop = Color.white;
    public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);

    // This copy of NGUI shows a localization key set as the text in the key's text (the code sets keys, e.g.
    // "TEXT_ONLINE_02" for 领取); a text that is no key shows as itself.
    public string text
    {
        get { return mText; }
        set { mOldText = value ?? ""; mText = Localization.Get(mOldText) ?? ""; }
    }

    // The text as the code set it (this copy of NGUI keeps it beside the shown text).
    public string oldText
    {
        get { return mOldText; }
        set { mOldText = value ?? ""; text = mOldText; }
    }

    // The [url=...] under a point of the drawn text; nothing is drawn, so no link is under any point.
    public string GetUrlAtPosition(Vector3 worldPos)
    {
        return null;
    }
}

public class UIFont : MonoBehaviour
{
}

public class UISpriteData
{
    public string name = "Sprite";
    public int width;
    public int height;
}

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public UISpriteData GetSprite(string name)
    {
        return string.IsNullOrEmpty(name) ? null : spriteList.Find(s => s.name == name);
    }

    public List<string> GetListOfSprites()
    {
        return spriteList.ConvertAll(s => s.name);
    }
}

public class UIPanel : UIRect
{
    private float mAlpha = 1f;

    public int depth;
    public Vector2 clipOffset;
    public Vector4 baseClipRegion;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    // The size of the clipped area.
    public Vector2 GetViewSize()
    {
        // Always the clip region's size here; an NGUI panel that does not clip gives the screen
        // size.
        return new Vector2(baseClipRegion.z, baseClipRegion.w);
    }
}

public class UIRoot : MonoBehaviour
{
    public static List<UIRoot> list = new List<UIRoot>();

    public int manualHeight = 720;

    private void OnEnable() { list.Add(this); }
    private void OnDisable() { list.Remove(this); }
}

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }

    // Keeps "[" from being read as the start of a colour or other symbol.
    public static string EscapeSymbols(string text)
    {
        return text != null ? text.Replace("[", "[[]") : null;
    }
}

// Steps the sprite through the atlas sprites whose names start with namePrefix.
public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public string namePrefix = "";

    private readonly List<string> mSpriteNames = new List<string>();
    private int mIndex;
    private float mDelta;

    private void Start() { Reset(); }

    public void Reset()
    {
        UISprite sprite = GetComponent<UISprite>();
        mSpriteNames.Clear();
        if (sprite != null && sprite.atlas != null)
        {
            mSpriteNames.AddRange(sprite.atlas.GetListOfSprites().FindAll(n => string.IsNullOrEmpty(namePrefix) || n.StartsWith(namePrefix)));
            mSpriteNames.Sort();
        }
        mIndex = 0;
        mDelta = 0f;
        if (sprite != null && mSpriteNames.Count > 0) sprite.spriteName = mSpriteNames[0];
    }

    private void Update()
    {
        if (mSpriteNames.Count < 2 || framesPerSecond <= 0) return;
        mDelta += Time.deltaTime;
        float rate = 1f / framesPerSecond;
        while (mDelta >= rate)
        {
            mDelta -= rate;
            mIndex = (mIndex + 1) % mSpriteNames.Count;
            GetComponent<UISprite>().spriteName = mSpriteNames[mIndex];
        }
    }
}

public class UI2DSpriteAnimation : MonoBehaviour
{
    public int framerate = 20;
}
