/*
 * Removes only this object's Rigidbody destroyTime seconds after start, leaving the object in
 * place.
 */
using UnityEngine;

public class destroyRigidbody : MonoBehaviour {
    public float destroyTime = 120f;

    private void Start() {
        Invoke("Destroy", destroyTime);
    }

    private void Destroy() {
        Destroy(GetComponent<Rigidbody>());
    }
}
