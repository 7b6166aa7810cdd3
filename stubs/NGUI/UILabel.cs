// Stand-in for NGUI's UILabel widget: keeps the text it would draw (plus the widget's colour, alpha and size).
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILabel : UIWidget
{
    public string text = "";
}
