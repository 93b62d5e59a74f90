/*
 * Tracks whether a spot is clear: canBeDropped stays false while a solid collider with another
 * parent overlaps this trigger, and turns true when one leaves.
 */
using UnityEngine;

public class collisionCheck : MonoBehaviour {
    public bool canBeDropped = true;

    private void OnTriggerStay(Collider col) {
        if (!col.isTrigger && col.transform.parent != transform.parent) {
            canBeDropped = false;
        }
    }

    private void OnTriggerExit(Collider col) {
        if (!col.isTrigger && col.transform.parent != transform.parent) {
            canBeDropped = true;
        }
    }
}
