/*
 * Destroys this object's parent a random 0 to 0.1 seconds after its trigger touches a different
 * object.
 */
using UnityEngine;

public class checkOtherGO : MonoBehaviour {
    private GameObject colGO;

    private void Start() {
    }

    private void OnTriggerEnter(Collider col) {
        colGO = col.gameObject;
        if (colGO != gameObject) {
            print("destroying because " + col.gameObject.name + " is not " + gameObject.name);
            Invoke("DestroyThis", Random.Range(0f, 0.1f));
        }
    }

    public void DestroyThis() {
        // Cancels the other object's pending DestroyThis, so only the first of the pair to fire
        // removes its parent.
        colGO.GetComponent<checkOtherGO>().CancelInvoke();
        Destroy(transform.parent.gameObject);
    }
}
