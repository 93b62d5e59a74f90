/*
 * Damages a Player-tagged collider that touches this trigger, then ignores further touches for
 * timeout seconds.
 */
using UnityEngine;

public class staffHit : MonoBehaviour {
    public int dmg;

    private PlayerHP PHP;

    public AudioSource AS;

    public AudioClip hitSound;

    private bool locked;

    public float timeout = 0.4f;

    private void Start() {
        PHP = globalVars.PHP;
    }

    private void OnTriggerEnter(Collider col) {
        if (locked || !col.CompareTag("Player")) {
            return;
        }
        // Takes PlayerHP from the struck collider, replacing the value set from globalVars in
        // Start.
        PHP = col.gameObject.GetComponent<PlayerHP>();
        PHP.Damage(dmg, " because the staff tore you apart.");
        AS.PlayOneShot(hitSound);
        // With a timeout of 0.4, the staff deals damage at most once every 0.4 seconds.
        locked = true;
        Invoke("TimeOut", timeout);
    }

    public void TimeOut() {
        locked = false;
    }
}
