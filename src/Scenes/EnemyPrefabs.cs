using UnityEngine;

// Owner: combat issue. The enemy prefabs (EnemyHandlerScript.enemyType) and the enemy ammunition
// prefabs (EnemyAmmunitionManager).
public static class EnemyPrefabs
{
    public static void Wire(EnemyHandlerScript handler, EnemyAmmunitionManager ammunition)
    {
    }
}
