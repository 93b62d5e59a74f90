using UnityEngine;
using System.Collections;

public class lampDamage : MonoBehaviour {

    public bool locked;

    /// <summary>
    /// Damage is given on every physics step spent in the trigger, limited by the lock.
    /// </summary>
    void OnTriggerStay(Collider col)                                                                                        // on collision trigger stay
    {
        if (col.CompareTag("Player") && !locked)                                                                              // if the other collided the player
        {
            col.gameObject.GetComponent<PlayerHP>().Damage(5," because you got electrocuted.");                                                   // apply 5 dmg
            // Lock gives at most 5 damage per half second of contact.
            StartCoroutine(Lock());
        }

        if (col.CompareTag("Staff") && !locked)                                                                               // if the other is a staff member
        {
            col.gameObject.GetComponent<staffHP>().Damage(5);                                                   // apply 5 dmg
            StartCoroutine(Lock());
        }
    }

    /// <summary>
    /// Shared by player and staff, so hitting one also blocks damage to the other for 0.5 s.
    /// </summary>
    public IEnumerator Lock()
    {
        locked = true;

        

        yield return new WaitForSeconds(0.5f);

        locked = false;
    }
}
