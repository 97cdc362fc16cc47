// Stand-in for NGUI's controls: EventDelegate, UIButton, UIToggle, UIInput, UIProgressBar/UISlider (not the real NGUI).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>A callback, or a method named on a target behaviour (found by reflection, public or private, no arguments).</summary>
public class EventDelegate
{
    public delegate void Callback();

    Callback mCallback;
    public MonoBehaviour target { get; set; }
    public string methodName { get; set; }

    public EventDelegate() { }
    public EventDelegate(Callback call) { mCallback = call; }

    /// <summary>Runs the callback or the named method; an empty name or missing target does nothing.</summary>
    public bool Execute()
    {
        if (mCallback != null) { mCallback(); return true; }
        if (target == null || string.IsNullOrEmpty(methodName)) return false;
        const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            MethodInfo m = t.GetMethod(methodName, all, null, Type.EmptyTypes, null);
            if (m == null) continue;
            m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
            return true;
        }
        Debug.LogWarning("EventDelegate: no method " + methodName + " on " + target.GetType().Name);
        return false;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray()) if (d != null) d.Execute();
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        EventDelegate d = new EventDelegate(callback);
        list.Add(d);
        return d;
    }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    public void OnClick()
    {
        if (enabled) EventDelegate.Execute(onClick);
    }
}

/// <summary>A check box; toggles sharing a group above 0 are radio buttons (one on at a time).</summary>
public class UIToggle : MonoBehaviour
{
    static readonly List<UIToggle> list = new List<UIToggle>();

    public int group;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    bool mValue;

    public bool value
    {
        get { return mValue; }
        set
        {
            if (mValue == value) return;
            mValue = value;
            if (value && group > 0)
                foreach (UIToggle t in list.ToArray())
                    if (!ReferenceEquals(t, this) && t.group == group) t.value = false;
            EventDelegate.Execute(onChange);
        }
    }

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }

    public void OnClick()
    {
        if (enabled) value = group > 0 || !mValue;
    }
}

/// <summary>A text field; its value shows in the child "Label".</summary>
public class UIInput : MonoBehaviour
{
    string mValue = "";
    UILabel mLabel;

    public UILabel label
    {
        get
        {
            if (mLabel == null)
            {
                Transform t = transform.FindChild("Label");
                mLabel = t.GetComponent<UILabel>() ?? t.gameObject.AddComponent<UILabel>();
            }
            return mLabel;
        }
    }

    public string value
    {
        get { return mValue; }
        set { mValue = value ?? ""; label.text = mValue; }
    }
}

public class UIProgressBar : MonoBehaviour
{
    float mValue = 1f;
    public float value { get { return mValue; } set { mValue = Math.Clamp(value, 0f, 1f); } }
}

public class UISlider : UIProgressBar { }
