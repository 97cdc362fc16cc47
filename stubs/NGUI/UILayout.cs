// Stand-in for NGUI's layout and motion parts: UIGrid, UIScrollView, UICenterOnChild, SpringPanel, UISpriteAnimation, UICamera, NGUITools (not the real NGUI).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }

    internal static Vector3 Lerp(Vector3 a, Vector3 b, float t)
    {
        return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
    }
}

/// <summary>Lays out its children (only the active ones with hideInactive) in cells, maxPerLine to a line (0 = one line), when enabled; then disables itself.</summary>
public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;
    public bool sorting;
    public bool hideInactive;

    void Start() { Reposition(); enabled = false; }
    void Update() { Reposition(); enabled = false; }

    public void Reposition()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        if (sorting) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        int per = maxPerLine > 0 ? maxPerLine : int.MaxValue;
        for (int i = 0; i < list.Count; i++)
        {
            int a = i % per, b = i / per;
            if (arrangement == Arrangement.Vertical) { int c = a; a = b; b = c; }
            list[i].localPosition = new Vector3(cellWidth * a, cellHeight * -b, list[i].localPosition.z);
        }
    }
}

/// <summary>A panel moved by dragging it; onDragFinished fires when the press ends.</summary>
public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();
    public OnDragNotification onDragFinished;
    Vector3 mLast;

    void OnPress(bool pressed)
    {
        if (pressed) mLast = Input.mousePosition;
        else if (onDragFinished != null) onDragFinished();
    }

    void OnDrag()
    {
        Vector3 m = Input.mousePosition, p = transform.localPosition;
        transform.localPosition = new Vector3(p.x + m.x - mLast.x, p.y + m.y - mLast.y, p.z);
        mLast = m;
    }
}

/// <summary>Sits on the grid inside a scroll view (its parent) and springs the view so a child is at its centre.</summary>
public class UICenterOnChild : MonoBehaviour
{
    public float springStrength = 8f;
    GameObject mCentered;

    public GameObject centeredObject { get { return mCentered; } }

    /// <summary>Centres on the active child nearest to the view's centre.</summary>
    public void Recenter()
    {
        Transform view = transform.parent;
        if (view == null) return;
        float cx = -view.localPosition.x - transform.localPosition.x, cy = -view.localPosition.y - transform.localPosition.y;
        Transform best = null;
        float bd = float.MaxValue;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeSelf) continue;
            float dx = t.localPosition.x - cx, dy = t.localPosition.y - cy, d = dx * dx + dy * dy;
            if (d < bd) { bd = d; best = t; }
        }
        if (best != null) CenterOn(best);
    }

    public void CenterOn(Transform target)
    {
        if (target == null) return;
        mCentered = target.gameObject;
        Transform view = transform.parent;
        if (view == null) return;
        Vector3 g = transform.localPosition, c = target.localPosition;
        SpringPanel.Begin(view.gameObject, new Vector3(-g.x - c.x, -g.y - c.y, view.localPosition.z), springStrength);
    }
}

/// <summary>Moves its object's localPosition towards target, faster with strength, then disables itself.</summary>
public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        Vector3 p = NGUITools.Lerp(transform.localPosition, target, 1f - (float)Math.Exp(-strength * Time.deltaTime));
        float dx = target.x - p.x, dy = target.y - p.y, dz = target.z - p.z;
        if (dx * dx + dy * dy + dz * dz < 0.01f) { p = target; enabled = false; }
        transform.localPosition = p;
    }
}

/// <summary>Steps the UISprite beside it through the atlas sprites named namePrefix...; a sheet without them counts as one frame.</summary>
public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public bool loop = true;
    public string namePrefix = "";
    bool mActive = true;
    int mIndex;
    float mDelta;

    public bool isPlaying { get { return mActive; } }

    void Update()
    {
        if (!mActive || framesPerSecond <= 0) return;
        UISprite s = GetComponent<UISprite>();
        List<string> frames = new List<string>();
        if (s != null && s.atlas != null)
            foreach (string n in s.atlas.spriteList) if (n.StartsWith(namePrefix ?? "")) frames.Add(n);
        frames.Sort(string.CompareOrdinal);
        mDelta += Time.deltaTime;
        for (float rate = 1f / framesPerSecond; mDelta >= rate; mDelta -= rate)
        {
            if (++mIndex < Math.Max(1, frames.Count)) continue;
            if (!loop) { mActive = false; return; }
            mIndex = 0;
        }
        if (frames.Count > 0) s.spriteName = frames[mIndex];
    }
}

public class UICamera : MonoBehaviour
{
    static Camera mCam;

    /// <summary>The UI camera, on a hidden object of its own.</summary>
    public static Camera currentCamera
    {
        get
        {
            if (mCam == null)
            {
                GameObject go = new GameObject("UICamera");
                go.hideFlags = HideFlags.HideInHierarchy;
                mCam = go.AddComponent<Camera>();
            }
            return mCam;
        }
    }
}
