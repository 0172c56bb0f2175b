// Stand-in for NGUI: the widgets, buttons, event triggers, delegates and rotation tween that the project's scripts use.
// A touch reaches a widget as NGUI's messages: OnPress(true), OnPress(false), then OnClick for a tap.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Empty here. NGUI's UICamera raycasts touches and sends OnPress and OnClick itself; in the
/// player, Program.Press and Release send them.
/// </summary>
public class UICamera : MonoBehaviour
{
}

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public float alpha = 1;

    public override string ToString()
    {
        Vector3 p = transform.localPosition;
        return GetType().Name + string.Format(" at ({0:0}, {1:0})", p.x, p.y) + (enabled ? "" : " (hidden)") + (color != Color.white ? " " + color : "") + (alpha < 1 ? string.Format(" alpha {0:0.##}", alpha) : "");
    }
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;

    public override string ToString() { return base.ToString() + " " + spriteName; }
}

public class UILabel : UIWidget
{
    public string text = string.Empty;

    public override string ToString() { return base.ToString() + " \"" + text + "\""; }
}

public class UITexture : UIWidget
{
    public Texture mainTexture;

    public override string ToString() { return base.ToString() + " " + (mainTexture == null ? "no texture" : "texture " + mainTexture.name); }
}

[Serializable]
public class EventDelegate
{
    [Serializable]
    public class Parameter
    {
        public UnityEngine.Object obj;
    }

    public MonoBehaviour target;
    public string methodName;
    public Parameter[] parameters = new Parameter[0];

    // Calls the target's method by its name, private ones too, as NGUI does.
    public void Execute()
    {
        if (target)
        {
            MethodInfo m = Engine.FindMethod(target.GetType(), methodName);
            m.Invoke(target, Array.ConvertAll(parameters, p => (object)p.obj));
        }
    }

    public static void Execute(List<EventDelegate> _list)
    {
        foreach (EventDelegate e in _list.ToArray())
            e.Execute();
    }
}

public class UIButton : MonoBehaviour
{
    /// <summary>
    /// These colors are stored but never applied here; NGUI's UIButton tweens the widget color on
    /// hover and press.
    /// </summary>
    public Color defaultColor = Color.white;
    public Color hover = Color.white;
    public Color pressed = Color.white;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    public string normalSprite
    {
        get { return GetComponent<UISprite>().spriteName; }
        set { GetComponent<UISprite>().spriteName = value; }
    }

    void OnClick()
    {
        EventDelegate.Execute(onClick);
    }
}

public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onPress = new List<EventDelegate>();
    public List<EventDelegate> onRelease = new List<EventDelegate>();
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnPress(bool _isPressed)
    {
        EventDelegate.Execute(_isPressed ? onPress : onRelease);
    }

    void OnClick()
    {
        EventDelegate.Execute(onClick);
    }
}

public class UITweener : MonoBehaviour
{
    public enum Style
    {
        Loop,
    }

    public float duration = 1;
    public Style style = Style.Loop;
    protected float m_factor;

    void Update()
    {
        m_factor = (m_factor + Time.deltaTime / duration) % 1;
        OnUpdate(m_factor);
    }

    protected virtual void OnUpdate(float _factor)
    {
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float _factor)
    {
        transform.localEulerAngles = new Vector3(Mathf.Lerp(from.x, to.x, _factor), Mathf.Lerp(from.y, to.y, _factor), Mathf.Lerp(from.z, to.z, _factor));
    }
}
