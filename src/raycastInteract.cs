using UnityEngine;

/// <summary>
/// Raycasts from this transform's forward axis when E, F or X is pressed and routes the hit object
/// by its multi-tag.
/// </summary>
public class raycastInteract : MonoBehaviour
{
    public LayerMask mask;
    public bool debug;
    public int rayMaxLength = 4;

    void Update()
    {

        if (Input.GetKeyDown(KeyCode.E)) // on interact with objects
        {
            // Interacting is blocked while paused, holding something or riding a vehicle, so E can
            // be reused by the trolley to dismount.
            if (globalVars.isPaused || globalVars.isHolding || globalVars.isInVehicle)
                return;

            Vector3 fwd = transform.TransformDirection(Vector3.forward);


            Debug.DrawRay(transform.position, fwd, Color.green);
            Ray ray = new Ray(transform.position, fwd);
            RaycastHit hit;
            // Triggers are included, so trigger-only colliders on the mask can still be interacted
            // with.
            if (Physics.Raycast(ray, out hit, rayMaxLength, mask, QueryTriggerInteraction.Collide))                                   // something is right in front of the player
            {

                if (MultiTagsHelperMethods.HasTag(hit.collider.gameObject, "Interactive"))                  // the block has an interactive tag
                {
                    // SendMessage requires a receiver by default, so an Interactive object without
                    // an OnInteract method logs an error.
                    hit.collider.gameObject.SendMessage("OnInteract");                                      // send a message to said object saying that its been interacted with
                }
                else
                {
                    globalVars.ITS.Show(0f, "Nothing to do here.", 1f);
                } 
            }
        }

        // Grabbing is only blocked while a UI is open, unlike interacting.
        if (Input.GetKeyDown(KeyCode.F) && !globalVars.isInUI) // on grab objects
        {

            Vector3 fwd = transform.TransformDirection(Vector3.forward);


            Debug.DrawRay(transform.position, fwd, Color.green);
            Ray ray = new Ray(transform.position, fwd);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, rayMaxLength, mask, QueryTriggerInteraction.Collide))                                   // something is right in front of the player
            {

                if (MultiTagsHelperMethods.HasTag(hit.collider.gameObject, "Pickup"))                  // the block has a pickup tag
                {
                    // Same rule as OnInteract: a Pickup object needs an OnPickup receiver.
                    hit.collider.gameObject.SendMessage("OnPickup");                                      // send a message to said object saying that its been picked up
                    
                }
                else
                {
                    globalVars.ITS.Show(0f, "Nothing to grab here.", 1f);
                }
            }
        }

        // Shows the name of whatever the ray hits, whatever its tag.
        if (Input.GetKeyDown(KeyCode.X)) // on block get
        {

            Vector3 fwd = transform.TransformDirection(Vector3.forward);
            Ray ray = new Ray(transform.position, fwd);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, rayMaxLength, mask, QueryTriggerInteraction.Collide))                                   // block is right in front of the player
            {

                MonoBehaviour.print(hit.collider.gameObject.name);
                globalVars.ITS.Show(0f, hit.collider.gameObject.name, 1f);
            }
        }
    }
}
