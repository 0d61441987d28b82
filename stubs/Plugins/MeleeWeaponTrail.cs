// Stand-in for the Melee Weapon Trail asset (a sword-trail effect), in the game's modified form with
// setVisible/setColor: only what shows, so fields and no-ops.
using UnityEngine;

public class MeleeWeaponTrail : MonoBehaviour
{
    public Transform _base;
    public Transform _tip;

    public void setVisible(bool visible)
    {
    }

    public void setColor(Color color)
    {
    }
}
