// Stand-in for NGUI's UIRect: the base of every NGUI rectangle; here only its alpha, which each widget keeps.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}
