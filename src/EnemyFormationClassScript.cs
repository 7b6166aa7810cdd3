/*
 * Formation base type with an overridable, empty EngageBattle hook.
 */
using UnityEngine;

public class EnemyFormationClassScript : MonoBehaviour {

    public virtual void EngageBattle(){

    }
}
