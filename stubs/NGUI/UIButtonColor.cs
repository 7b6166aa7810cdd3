// Stand-in for NGUI's UIButtonColor: keeps the button's visual state (Normal, Hover, Pressed, Disabled); no colour tweening.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }

    protected State mState = State.Normal;

    public State state
    {
        get { return mState; }
        set { SetState(value, false); }
    }

    public virtual void SetState(State state, bool instant)
    {
        mState = state;
    }
}
