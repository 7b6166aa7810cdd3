// Stand-in for NGUI's UIButton: keeps its state and, on OnClick (SendMessage("OnClick") or a host click),
// runs the On Click handlers the scene gave it, when the button is enabled (as NGUI's isEnabled: the component
// is enabled and its collider, if it has one, is enabled).
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    public bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider col = GetComponent<Collider>();
            return col == null || col.enabled;
        }
    }

    public virtual void OnClick()
    {
        if (!isEnabled) return;
        foreach (EventDelegate del in new List<EventDelegate>(onClick))
        {
            if (del != null) del.Execute();
        }
    }
}
