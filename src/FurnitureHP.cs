/*
 * Subtracts damage from hit points, destroying the GameObject at zero or below.
 */
using UnityEngine;

public class FurnitureHP : MonoBehaviour
{
    public int HP = 100;

    public void DamageFurniture(int dmg)
    {
        HP -= dmg;

        if (HP <= 0)
        {
            Destroy(gameObject);
        }
    }
}
