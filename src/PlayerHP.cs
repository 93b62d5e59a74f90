/*
 * Applies damage to the player, plays a hit effect, copies HP into PS, and calls PS.Die once HP
 * reaches zero or below.
 */
using UnityEngine;

public class PlayerHP : MonoBehaviour {
	public playerStats PS;
	public Animator anim;
	public string deathCause;
	public int HP = 100;

	public void Damage (int dmg, string cause){
		deathCause = cause;
		// Normalized time 0 restarts the effect from its first frame on each hit.
		anim.Play ("playerDamageFX",-1,0f);
		HP -= dmg;
		 PS.HP = HP;
		if (HP <= 0){
			PS.Die (deathCause);
		}
	}
}
