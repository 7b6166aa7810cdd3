// Stand-in for NGUI's UISprite widget: keeps the atlas sprite name and fill amount it would draw (plus colour, alpha, size).
using System;
using System.Collections.Generic;
using UnityEngine;

public class UISprite : UIWidget
{
    public string spriteName = "";
    public float fillAmount = 1f;
}
