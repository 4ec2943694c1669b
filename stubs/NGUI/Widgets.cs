// Stand-in for NGUI's widgets and containers: UIWidget, UILabel, UISprite, UI2DSprite, UITexture,
// UIPanel, UIInput, UIGrid, UIScrollView and UIButtonMessage. They hold their state; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;

    public Color color { get { return mColor; } set { mColor = value; } }
    public float alpha { get { return mColor.a; } set { mColor.a = value; } }

    public void SetDimensions(int w, int h)
    {
        mWidth = w;
        mHeight = h;
    }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    [SerializeField] Color mEffectColor = new Color(0f, 0f, 0f);

    public string text { get { return mText; } set { mText = value ?? ""; } }
    public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; } }
}

public class UISprite : UIWidget
{
    [SerializeField] float mFillAmount = 1f;
    [SerializeField] Color mGradientTop = Color.white;
    [SerializeField] Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);

    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
    public Color gradientTop { get { return mGradientTop; } set { mGradientTop = value; } }
    public Color gradientBottom { get { return mGradientBottom; } set { mGradientBottom = value; } }
}

public class UI2DSprite : UIWidget
{
    [SerializeField] Sprite mSprite;

    public Sprite sprite2D { get { return mSprite; } set { mSprite = value; } }
}

public class UITexture : UIWidget
{
    [SerializeField] Texture mTexture;

    public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}

public class UIPanel : MonoBehaviour
{
    [SerializeField] float mAlpha = 1f;
    [SerializeField] Vector2 mClipOffset;

    public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
    public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }
}

public class UIInput : MonoBehaviour
{
    [SerializeField] string mValue = "";

    public string value { get { return mValue; } set { mValue = value ?? ""; } }
}

/// <summary>Lays its children out in cells, row by row (or column by column); as NGUI, it does so at Start and on the frame after it is enabled.</summary>
public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = false;

    void Start()
    {
        Reposition();
        enabled = false;
    }

    void Update()
    {
        Reposition();
        enabled = false;
    }

    public void Reposition()
    {
        int x = 0, y = 0;
        foreach (Transform t in transform)
        {
            if (hideInactive && !t.gameObject.activeSelf) continue;
            float depth = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, depth)
                : new Vector3(cellWidth * y, -cellHeight * x, depth);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    public float scrollWheelFactor = 0.25f;
    [SerializeField] Vector2 mDragAmount;

    public void ResetPosition() { SetDragAmount(0f, 0f, false); }

    /// <summary>
    /// The pair is only stored and updateScrollbars is ignored in this stub. NGUI's SetDragAmount
    /// moves the scroll view's contents to that relative position, so nothing shifts here, and
    /// ResetPosition leaves every child where it was.
    /// </summary>
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        mDragAmount = new Vector2(x, y);
    }
}

/// <summary>When clicked, sends functionName to target (or to its own object), with the clicked object as argument.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    /// <summary>
    /// Only the click is answered in this stub. NGUI's UIButtonMessage can also be set to fire on
    /// press, release, hover or double click, and can send to the target's children too.
    /// </summary>
    void OnClick()
    {
        if (!enabled || string.IsNullOrEmpty(functionName)) return;
        GameObject receiver = target != null ? target : gameObject;
        receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
