/*
 * Pressing H toggles hiding. When not hidden, a ray from this transform that hits a collider
 * tagged Hide fades the screen to black, sends OnHide to that object, remembers it and sets
 * hidden. When already hidden, the remembered object gets GetOut and the screen fades back.
 */
using UnityEngine;

public class hide : MonoBehaviour {

    public float rayMaxLength;
    public LayerMask mask;
    public bool hidden;


    GameObject hideGO;

    void Start()
    {
	    
	}
	
	void Update()
    {
        if (Input.GetKeyDown(KeyCode.H))
        {
            Vector3 fwd = transform.TransformDirection(Vector3.forward);
            Debug.DrawRay(transform.position, fwd, Color.green);
            Ray hideRay = new Ray(transform.position, fwd);

            if (!hidden)
            {
                RaycastHit hit;

                // Trigger colliders count as hits here, so a trigger volume tagged Hide can serve
                // as a hiding spot.
                if (Physics.Raycast(hideRay, out hit, rayMaxLength, mask, QueryTriggerInteraction.Collide))                                   // block is right in front of the player
                {

                    if (MultiTagsHelperMethods.HasTag(hit.collider.gameObject, "Hide"))
                    {
                        NeoFader.toBlack(0.3f);
                        hideGO = hit.collider.gameObject;
                        hideGO.SendMessage("OnHide");
                        hidden = true;
                    }
                }     
            }
            else
            {
                hideGO.SendMessage("GetOut");
                hidden = false;
                NeoFader.toBright(0.3f);
            }
        }
	}
}
