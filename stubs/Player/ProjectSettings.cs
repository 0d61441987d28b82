// Stand-in for the Unity project's settings that the scripts rely on but do not hold: the physics layer collision
// matrix (ProjectSettings/DynamicsManager). The player's shots (layer PlayerBullet) leave the player's own body, and
// the enemies' shots (layer EnemyBullet) their shooter and the other enemies on the default layer; shots pass each
// other and a body on the DeathObj layer (a corpse, or the player while knocked down). Shots fly clear of the
// ground (Terrain): they leave the weapon above it, while the stand-in's skeletons have no heights.
using UnityEngine;

public static class StandInProjectSettings
{
    /// <summary>Sets the engine's physics settings as the project has them.</summary>
    public static void Apply()
    {
        int terrain = LayerMask.NameToLayer("Terrain"), player = LayerMask.NameToLayer("Player");
        int death = LayerMask.NameToLayer("DeathObj"), defaultLayer = LayerMask.NameToLayer("Default");
        int playerShot = LayerMask.NameToLayer("PlayerBullet"), enemyShot = LayerMask.NameToLayer("EnemyBullet");

        Physics.IgnoreLayerCollision(playerShot, player);
        Physics.IgnoreLayerCollision(enemyShot, defaultLayer);
        foreach (int shot in new int[] { playerShot, enemyShot })
        {
            Physics.IgnoreLayerCollision(shot, playerShot);
            Physics.IgnoreLayerCollision(shot, enemyShot);
            Physics.IgnoreLayerCollision(shot, death);
            Physics.IgnoreLayerCollision(shot, terrain);
        }
    }
}
