// Stand-in for NGUI's UIWidget: keeps colour, size and alpha (alpha is color.a, as in NGUI). Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : UIRect
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    public override float alpha
    {
        get { return color.a; }
        set { Color c = color; c.a = value; color = c; }
    }
}
