/*
 * Each left-click schedules Attack after delay seconds. Attack casts a ray from origin, and on
 * hitting an object tagged HP it sends that object a damage message. It then blocks further hits
 * until Unlock runs lockTime seconds later.
 */
using UnityEngine;

public class melee : MonoBehaviour {

    public int bodyDamage = 10;
    public int furnitureDamage = 5;
    public float delay = 0.25f;
    public bool canDestroyFurniture;
    public float lockTime = 1f;

	public Transform origin;
    public LayerMask mask;

    public float rayMaxLength = 1f;
    bool locked;

    Vector3 fwd;
    Ray ray;
    public RaycastHit hit;
	
	void Update () {
	    
        if (Input.GetMouseButtonDown(0))
        {
            Invoke("Attack", delay);
        }
	}

    public void Attack()
    {
        fwd = origin.TransformDirection(Vector3.forward);
        ray = new Ray(origin.position, fwd);

        // When canDestroyFurniture is set, this branch sets locked, so the body-damage check below
        // is skipped for the same attack; each attack sends at most one message.
        if (canDestroyFurniture && !locked && Physics.Raycast(ray, out hit, rayMaxLength, mask, QueryTriggerInteraction.Ignore) && MultiTagsHelperMethods.HasTag(hit.collider.gameObject,"HP"))
        {
            locked = true;
            Invoke("Unlock", lockTime);
            hit.collider.gameObject.SendMessage("DamageFurniture",furnitureDamage);
        }

        if (!locked && Physics.Raycast(ray, out hit, rayMaxLength, mask, QueryTriggerInteraction.Ignore) && MultiTagsHelperMethods.HasTag(hit.collider.gameObject, "HP"))
        {
            locked = true;
            Invoke("Unlock", lockTime);
            hit.collider.gameObject.SendMessage("Damage", bodyDamage);
        }
    }

    public void Unlock()
    {
        locked = false;
    }
}
