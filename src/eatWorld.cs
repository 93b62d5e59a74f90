/*
 * On interact, adds satiety capped at 100 and destroys the eaten object.
 */
using UnityEngine;

public class eatWorld : MonoBehaviour {

	public float foodValue;
	void OnInteract () {
		globalVars.PS.sat += foodValue;
		if (globalVars.PS.sat > 100f){
			globalVars.PS.sat = 100;
		}
		Destroy(gameObject);

	}
}
