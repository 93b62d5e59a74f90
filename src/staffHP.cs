using UnityEngine;

public class staffHP : MonoBehaviour {
    public int HP;

    public AudioSource AS;

    public AudioClip dmgSound;

    /// <summary>
    /// Each hit plays dmgSound; at zero or below the staff is destroyed. For example, 3 HP minus 5
    /// damage leaves -2.
    /// </summary>
    public void Damage(int dmg) {
        HP -= dmg;
        AS.PlayOneShot(dmgSound);
        if (HP <= 0) {
            Destroy(gameObject);
        }
    }
}
