// Replacement for the NGUI UI library (the version with UICheckbox and UIDraggablePanel): widgets
// hold their state, grids lay out their children, tweens move their value over time, and clicks are
// delivered as NGUI does (OnClick sent to the object, UIEventListener, UIButtonMessage).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
    public Color color = Color.white;
    public Pivot pivot = Pivot.Center;
    public int depth;
    public int width = 100;
    public int height = 100;
    public float alpha { get { return color.a; } set { color.a = value; } }
    /// <summary>
    /// Does nothing in this stub. In NGUI it rounds the widget to whole pixels, and sprites and
    /// textures take their art's size.
    /// </summary>
    public virtual void MakePixelPerfect() { }
    /// <summary>
    /// Does nothing here. In NGUI it marks the widget so that its panel rebuilds its geometry.
    /// </summary>
    public void MarkAsChanged() { }
}

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline }
    string mText = "";
    public Effect effectStyle = Effect.None;
    public Color effectColor;
    public int maxLineCount;
    public int lineWidth;
    /// <summary>Shown as asterisks.</summary>
    public bool password;
    /// <summary>The text's size in its own units.</summary>
    public Vector2 relativeSize = Vector2.one;
    public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UISprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled }
    public Type type = Type.Simple;
    public string spriteName;
    public float fillAmount = 1f;
    /// <summary>The sprite's size in its own units.</summary>
    public Vector2 relativeSize = Vector2.one;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIPanel : MonoBehaviour
{
    public Vector4 clipRange;
    public float alpha = 1f;
    public int depth;
    public void Refresh() { }
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
}

public class UIInput : MonoBehaviour
{
    public UILabel label;
    public string defaultText = "";
    public bool selected;
    public int maxChars;
    string mText = "";
    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; if (label != null) label.text = mText; }
    }
    public string value { get { return text; } set { text = value; } }

    /// <summary>An input always shows its text through a label: the one below it, else a new one.</summary>
    void Awake()
    {
        if (label != null) return;
        label = GetComponentInChildren<UILabel>();
        if (label != null) return;
        var go = new GameObject("Label");
        go.transform.parent = transform;
        label = go.AddComponent<UILabel>();
        label.text = mText;
    }
}

public class UICheckbox : MonoBehaviour
{
    public delegate void OnStateChange(bool state);
    public OnStateChange onStateChange;
    public bool startsChecked;
    public UISprite checkSprite;
    public GameObject eventReceiver;
    public string functionName = "OnActivate";
    public int radioButtonRoot;
    bool mChecked;
    bool mStarted;

    void Start() { if (!mStarted) { mStarted = true; mChecked = startsChecked; } }

    public bool isChecked
    {
        get { return mChecked; }
        set
        {
            mStarted = true;
            if (mChecked == value) return;
            mChecked = value;
            if (checkSprite != null) checkSprite.gameObject.SetActive(value);
            onStateChange?.Invoke(value);
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
                eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
        }
    }
    void OnClick() { if (enabled) isChecked = !isChecked; }
}

/// <summary>Lays its active children out in rows and columns of fixed cells on Reposition.</summary>
public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool sorted;
    public bool hideInactive = true;
    public bool repositionNow;

    void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }

    public void Reposition()
    {
        var list = transform.Cast<Transform>().Where(t => !hideInactive || t.gameObject.activeSelf).ToList();
        if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        int x = 0, y = 0;
        foreach (var t in list)
        {
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
    }
}

/// <summary>Lays its active children out in columns, each row as high as its first child's cell.</summary>
public class UITable : MonoBehaviour
{
    public int columns;
    public Vector2 padding = Vector2.zero;
    public bool sorted;
    public bool hideInactive = true;
    public float cellWidth = 100f, cellHeight = 100f;
    public bool repositionNow;

    void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }

    public void Reposition()
    {
        var list = transform.Cast<Transform>().Where(t => !hideInactive || t.gameObject.activeSelf).ToList();
        if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        int col = 0, row = 0;
        foreach (var t in list)
        {
            // Each child sits on a fixed grid of cellWidth and cellHeight plus twice the padding,
            // where NGUI's table measures each child's bounds. For example, with cellWidth 100 and
            // padding.x 5, the third column starts at x = 2 × 110 = 220.
            t.localPosition = new Vector3(col * (cellWidth + padding.x * 2), -row * (cellHeight + padding.y * 2), t.localPosition.z);
            if (++col >= columns && columns > 0) { col = 0; ++row; }
        }
    }
}

/// <summary>A panel whose content is dragged: its position is the scroll offset.</summary>
public class UIDraggablePanel : MonoBehaviour
{
    public UIScrollBar horizontalScrollBar;
    public UIScrollBar verticalScrollBar;
    public Vector3 scale = new Vector3(0, 1, 0);
    public bool restrictWithinPanel = true;
    /// <summary>
    /// Only the panel's own position goes back to zero here. NGUI's ResetPosition drags the content
    /// to the start of its bounds instead.
    /// </summary>
    public void ResetPosition() { transform.localPosition = Vector3.zero; }
    /// <summary>
    /// Only the position moves here. NGUI also shifts the panel's clipRange by the opposite amount
    /// and updates the scroll bars.
    /// </summary>
    public void MoveRelative(Vector3 relative) { transform.localPosition += relative; }
    /// <summary>
    /// Does nothing here, so the scroll bars keep whatever values they were given. NGUI sets them
    /// from the content's bounds.
    /// </summary>
    public void UpdateScrollbars(bool recalculateBounds) { }
}

public class UIDragPanelContents : MonoBehaviour
{
    /// <summary>
    /// Only holds the reference in this stub. NGUI's component passes presses, drags and scrolls on
    /// this object on to the panel.
    /// </summary>
    public UIDraggablePanel draggablePanel;
}

public class UIScrollBar : MonoBehaviour
{
    public delegate void OnScrollBarChange(UIScrollBar sb);
    /// <summary>Raised when scrollValue changes.</summary>
    public OnScrollBarChange onChange;
    float mValue;
    public float scrollValue
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == mValue) return;
            mValue = v;
            if (onChange != null) onChange(this);
        }
    }
    public float barSize = 1f;
}

/// <summary>
/// Holds settings only, and nothing moves tweenTarget here. NGUI offsets it by hover or pressed
/// over duration.
/// </summary>
public class UIButtonOffset : MonoBehaviour
{
    public Transform tweenTarget;
    public Vector3 hover = Vector3.zero;
    public Vector3 pressed = new Vector3(2f, -2f);
    public float duration = 0.2f;
}

/// <summary>Moves a value from 'from' to 'to' over 'duration' seconds; calls its finished callbacks at the end.</summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
    public delegate void OnFinished(UITweener tween);
    public OnFinished onFinished;
    public Style style = Style.Once;
    public Method method = Method.Linear;
    public float duration = 1f;
    public float delay;
    public int tweenGroup;
    public GameObject eventReceiver;
    public string callWhenFinished;
    float mStart = -1f;
    float mFactor;
    float mDirection = 1f;

    public float tweenFactor { get { return mFactor; } }
    public UITweener.Direction direction { get { return mDirection < 0 ? Direction.Reverse : Direction.Forward; } }
    public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }

    void Update()
    {
        if (mStart < 0) mStart = Time.time + delay;
        if (Time.time < mStart) return;
        float step = duration > 0 ? Time.deltaTime / duration : 1f;
        mFactor += step * mDirection;
        bool finished = false;
        if (style == Style.Loop) { if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor); }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f) { mFactor = 1f - (mFactor - 1f); mDirection = -1f; }
            else if (mFactor < 0f) { mFactor = -mFactor; mDirection = 1f; }
        }
        else if (mFactor > 1f || mFactor < 0f) { mFactor = Mathf.Clamp01(mFactor); finished = true; }
        Sample(mFactor, finished);
        if (finished)
        {
            enabled = false;
            onFinished?.Invoke(this);
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void Sample(float factor, bool isFinished)
    {
        float v = Mathf.Clamp01(factor);
        if (method == Method.EaseIn) v = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - v));
        else if (method == Method.EaseOut) v = Mathf.Sin(0.5f * Mathf.PI * v);
        else if (method == Method.EaseInOut) v = v - Mathf.Sin(v * 2f * Mathf.PI) / (2f * Mathf.PI);
        OnUpdate(v, isFinished);
    }
    protected abstract void OnUpdate(float factor, bool isFinished);

    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        mStart = -1f;
        enabled = true;
    }
    public void Play() { Play(true); }
    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }
    public void Reset() { ResetToBeginning(); }
    public void ResetToBeginning() { mStart = -1f; mFactor = mDirection < 0 ? 1f : 0f; Sample(mFactor, false); }
    public void Toggle() { mDirection = -mDirection; enabled = true; }

    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        var comp = go.GetComponent<T>() ?? go.AddComponent<T>();
        comp.mStart = -1f; comp.mFactor = 0f; comp.mDirection = 1f;
        comp.duration = duration;
        comp.enabled = true;
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    public Vector3 position { get { return transform.localPosition; } set { transform.localPosition = value; } }
    protected override void OnUpdate(float f, bool finished) { position = from * (1f - f) + to * f; }
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        var t = Begin<TweenPosition>(go, duration);
        t.from = t.position; t.to = pos;
        if (duration <= 0f) { t.Sample(1f, true); t.enabled = false; }
        return t;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    public Vector3 scale { get { return transform.localScale; } set { transform.localScale = value; } }
    protected override void OnUpdate(float f, bool finished) { scale = from * (1f - f) + to * f; }
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    public float alpha
    {
        get { var w = GetComponent<UIWidget>(); return w != null ? w.alpha : 1f; }
        set { var w = GetComponent<UIWidget>(); if (w != null) w.alpha = value; }
    }
    protected override void OnUpdate(float f, bool finished) { alpha = Mathf.Lerp(from, to, f); }
}

/// <summary>Handlers for the NGUI events an object receives.</summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public object parameter;
    public VoidDelegate onClick;
    public VoidDelegate onDoubleClick;
    public BoolDelegate onPress;
    public BoolDelegate onHover;
    public BoolDelegate onSelect;

    void OnClick() { onClick?.Invoke(gameObject); }
    void OnDoubleClick() { onDoubleClick?.Invoke(gameObject); }
    void OnPress(bool isPressed) { onPress?.Invoke(gameObject, isPressed); }
    void OnHover(bool isOver) { onHover?.Invoke(gameObject, isOver); }
    void OnSelect(bool selected) { onSelect?.Invoke(gameObject, selected); }

    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }
}

/// <summary>Sends functionName to target (or to its own object) when clicked.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }
    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;
    /// <summary>
    /// Ignored in this stub. In NGUI it sends the message to every child of the target as well.
    /// </summary>
    public bool includeChildren;

    /// <summary>
    /// Only the click and double-click triggers send anything here, so the hover and press triggers
    /// that NGUI supports never fire.
    /// </summary>
    void OnClick() { if (trigger == Trigger.OnClick) Send(); }
    void OnDoubleClick() { if (trigger == Trigger.OnDoubleClick) Send(); }
    void Send()
    {
        if (string.IsNullOrEmpty(functionName)) return;
        (target ?? gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

public class UICamera : MonoBehaviour
{
    public static Vector2 lastTouchPosition;
    /// <summary>The layers whose objects get touches.</summary>
    public int eventReceiverMask = -1;
    /// <summary>
    /// This stub returns Camera.main. NGUI's mainCamera is the camera of its first UICamera, which
    /// is the UI camera.
    /// </summary>
    public static Camera mainCamera { get { return Camera.main; } }
    public static GameObject hoveredObject;
    public static GameObject selectedObject;

    /// <summary>Delivers an NGUI event the way NGUI does: a message to the object's components.</summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }
    public static void SetActiveSelf(GameObject go, bool state) { if (go != null) go.SetActive(state); }
    public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }
    public static GameObject AddChild(GameObject parent)
    {
        var go = new GameObject();
        if (parent != null) { go.transform.parent = parent.transform; go.layer = parent.layer; }
        go.transform.localPosition = Vector3.zero; go.transform.localScale = Vector3.one;
        return go;
    }
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var go = UnityEngine.Object.Instantiate(prefab);
        go.name = prefab.name;
        if (parent != null) { go.transform.parent = parent.transform; go.layer = parent.layer; }
        go.transform.localPosition = Vector3.zero; go.transform.localScale = Vector3.one;
        return go;
    }
    public static void Destroy(UnityEngine.Object obj) { if (obj != null) UnityEngine.Object.Destroy(obj); }
}

public static class NGUIMath
{
    /// <summary>0xRRGGBB to an opaque colour darkened by the given share (0 none).</summary>
    public static Color HexToColorEx(int rgb, float darken)
    {
        float k = (1f - darken) / 255f;
        return new Color(((rgb >> 16) & 0xff) * k, ((rgb >> 8) & 0xff) * k, (rgb & 0xff) * k, 1f);
    }

    /// <summary>"RRGGBB" or "RRGGBBAA" to a colour; white when the text is not hex.</summary>
    public static Color HexToColor(string hex)
    {
        if (hex == null || (hex.Length != 6 && hex.Length != 8)) return Color.white;
        try
        {
            uint v = Convert.ToUInt32(hex, 16);
            if (hex.Length == 6) v = (v << 8) | 0xFF;
            return new Color(((v >> 24) & 0xFF) / 255f, ((v >> 16) & 0xFF) / 255f, ((v >> 8) & 0xFF) / 255f, (v & 0xFF) / 255f);
        }
        catch (FormatException) { return Color.white; }
    }
}
