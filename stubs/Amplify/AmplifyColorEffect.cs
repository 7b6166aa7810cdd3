// Stand-in for Amplify Color's camera effect (AmplifyColorEffect): keeps the colour-grading lookup texture; no rendering.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AmplifyColorEffect : MonoBehaviour
{
    public Texture LutTexture;
}
