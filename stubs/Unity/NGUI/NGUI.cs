/*
 * Stand-in for the NGUI widgets the game's scripts use (global namespace, as NGUI has it): UILabel,
 * UIAnchor, UISlider and UIScrollBar (setting a new value runs onChange), UIInput, UIGrid, UITexture
 * and EventDelegate. Nothing is drawn.
 */
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = string.Empty;
    public Color color = new Color(1f, 1f, 1f);
    public Font trueTypeFont;
    public int fontSize;
}

public class UIAnchor : MonoBehaviour
{
    public Vector2 relativeOffset;
    public Vector2 pixelOffset;
}

public class UISlider : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    float current;

    public float value
    {
        get { return current; }
        set
        {
            float v = value < 0f ? 0f : value > 1f ? 1f : value;
            if (v != current)
            {
                current = v;
                EventDelegate.Execute(onChange);
            }
        }
    }
}

public class UIScrollBar : UISlider
{
}

public class UIInput : MonoBehaviour
{
    public string value = string.Empty;
}

public class UIGrid : MonoBehaviour
{
    public void Reposition()
    {
    }
}

public class UITexture : MonoBehaviour
{
    public Material material = new Material();
}

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback callback;

    EventDelegate(Callback callback)
    {
        this.callback = callback;
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        EventDelegate d = new EventDelegate(callback);
        list.Add(d);
        return d;
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray())
        {
            d.callback();
        }
    }
}
