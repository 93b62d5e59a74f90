/*
 * At startup, spawns one unrotated copy of GO, using this object's local position as the world
 * position.
 */
using UnityEngine;

public class debugInstantiate : MonoBehaviour {
    public GameObject GO;

    public Vector3 offset;

    private void Start() {
        // Overwrites any offset set in the Inspector.
        offset = new Vector3(
            transform.localPosition.x,
            transform.localPosition.y,
            transform.localPosition.z);
        Instantiate(GO, offset,Quaternion.identity);
    }
}
