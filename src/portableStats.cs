/*
 * Holds carry settings and hit points for a movable object; DamageFurniture subtracts damage and
 * destroys the whole object at zero or below.
 */
using UnityEngine;

public class portableStats : MonoBehaviour {

    public bool collidersAreChildren;
    public float mass = 5, moveSpeedMultiplier = 0.75f, holdDistance = 2;
    public int HP = 100;

    public void DamageFurniture (int dmg)
    {
        // A negative dmg raises HP.
        HP = HP - dmg;

        if (HP <= 0)
        {
            Destroy(this.gameObject);
        }
    }
}
