using UnityEngine;

// The Slutspel (bonus round) object of the level scenes, inactive.
public static partial class LevelScene
{
    /// <summary>The bonus HUD (GameScript's bonusObject and bonusScoreLabel): a sibling of the
    /// Slutspel object, so the round's score stays shown after the round ends.</summary>
    static GameObject bonusHud;
    static UILabel bonusHudLabel;

    static GameObject Slutspel(GameObject parent)
    {
        bonusHud = Build.Go("BonusHUD", parent);
        bonusHudLabel = Build.Label(bonusHud, "BonusScoreLabel");

        GameObject slutspel = Build.Go("Slutspel", parent);
        Slutspelsscript script = Build.Add<Slutspelsscript>(slutspel);
        Build.Set(script, "buoy", Buoy());
        Build.Set(script, "allowedTimeToSpawn", 10f);
        // The spinner is turned and moved for each buoy; its points lie off screen on either side.
        GameObject spinner = Build.Go("Spinner", slutspel);
        Build.Add<SpinnerScript>(spinner);
        Build.Set(script, "rotationSpinner", spinner.transform);
        Build.Set(script, "startPos", Build.Go("SpinnerStart", spinner, -2000f).transform);
        Build.Set(script, "endPos", Build.Go("SpinnerEnd", spinner, 2000f).transform);
        // Replays its score splash each time the round's object turns on.
        SlutspelsBonusView view = Build.Add<SlutspelsBonusView>(Build.Go("SlutspelsBonusView", slutspel));
        Build.Set(view, "bonus", Build.Label(view.gameObject, "SlutspelsBonus"));
        slutspel.SetActive(false);
        return slutspel;
    }

    /// <summary>The buoy prefab: trigger collider (own kinematic Rigidbody), flare, sprite, value.</summary>
    static GameObject Buoy()
    {
        GameObject boj = Build.Prefab("Boj");
        Build.Add<Rigidbody>(boj).isKinematic = true;
        Build.Add<BoxCollider>(boj).size = new Vector3(90f, 90f, 1f);
        BojScript script = Build.Add<BojScript>(boj);
        MeshRenderer flare = Build.Add<MeshRenderer>(Build.Go("BojFlare", boj));
        flare.material = new Material("bojFlare");
        Build.Set(script, "flareRenderer", flare);
        script.mySprite = Build.Sprite(boj, "BojSprite", "targetTex");
        script.neutralColor = Color.white;
        script.playerColor = new Color(0f, 1f, 0f, 1f);
        script.enemyColor = Color.red;
        Build.Set(script, "bouyValue", 100);
        return boj;
    }
}
