// Stand-in for NGUI (global namespace, as NGUI): the rects and widgets src uses (UIRect with its
// anchors, UIWidget, UILabel, UISprite, UITexture, UIAtlas) and the globals UIRoot and UICamera.
// Nothing is drawn: widgets hold what is set (text, colour, size, sprite, texture). State lives in
// [SerializeField] fields so Instantiate copies it, as NGUI's serialized fields are.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    // One side of a rect's anchoring: the target it follows and the offset in virtual pixels.
    [System.Serializable]
    public class AnchorPoint
    {
        public Transform target;
        public int absolute;

        public AnchorPoint() { }
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint();
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint();

    // The nearest rect above this one in the hierarchy (a widget's panel or parent widget), or null.
    public UIRect parent
    {
        get
        {
            for (Transform t = transform.parent; t != null; t = t.parent)
            {
                UIRect r = t.GetComponent<UIRect>();
                if (r != null) return r;
            }
            return null;
        }
    }
}

public class UIWidget : UIRect
{
    [SerializeField] Color mColor = Color.white;
    [SerializeField] int mWidth = 100;
    [SerializeField] int mHeight = 100;

    [SerializeField] bool mAutoResize;

    // While set, the widget's BoxCollider follows its size.
    public bool autoResizeBoxCollider { get { return mAutoResize; } set { mAutoResize = value; ResizeCollider(); } }

    public Color color { get { return mColor; } set { mColor = value; } }
    public float alpha { get { return mColor.a; } set { mColor.a = value; } }

    public int width { get { return mWidth; } }
    public int height { get { return mHeight; } }

    public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

    void ResizeCollider()
    {
        if (!mAutoResize) return;
        BoxCollider box = GetComponent<BoxCollider>();
        if (box != null) box.size = new Vector3(mWidth, mHeight, box.size.z);
    }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    [SerializeField] Font mTrueTypeFont;

    public string text { get { return mText; } set { mText = value ?? ""; } }
    public Font trueTypeFont { get { return mTrueTypeFont; } set { mTrueTypeFont = value; } }
}

public class UISprite : UIWidget
{
    [SerializeField] string mSpriteName = "";
    [SerializeField, HideInInspector] UIAtlas mAtlas;

    public string spriteName { get { return mSpriteName; } set { mSpriteName = value ?? ""; } }
    public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
}

public class UITexture : UIWidget
{
    [SerializeField] Texture mTexture;
    [SerializeField] Material mMat;
    [SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);

    public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
    public Material material { get { return mMat; } set { mMat = value; } }
    public Rect uvRect { get { return mRect; } set { mRect = value; } }
}

// A sprite sheet; src only passes atlases around (UISprite.atlas).
public class UIAtlas : MonoBehaviour { }

// The UI root: the virtual height the UI is laid out in. Every enabled root is in UIRoot.list.
public class UIRoot : MonoBehaviour
{
    public static List<UIRoot> list = new List<UIRoot>();

    public int manualHeight = 720;

    protected virtual void OnEnable() { list.Add(this); }
    protected virtual void OnDisable() { list.Remove(this); }
}

// The UI event camera. currentCamera is the camera of the UICamera that last processed events
// (each enabled UICamera does so every frame, in its Update); null until then.
public class UICamera : MonoBehaviour
{
    public static Camera currentCamera;
    // The object under the pointer: the drop surface when a drag ends.
    public static GameObject hoveredObject;
    // Where the last press was on screen (the host presses no point: zero).
    public static Vector2 lastTouchPosition;

    void Update()
    {
        Camera cam = GetComponent<Camera>();
        if (cam != null) currentCamera = cam;
    }

    void OnDisable()
    {
        if (currentCamera != null && currentCamera == GetComponent<Camera>()) currentCamera = null;
    }
}
