/*
 * A left click adds foodValue to satiety, capped at 100, and removes this item from the parent
 * inventory by its object name.
 */
using UnityEngine;

public class eat : MonoBehaviour {
	public float foodValue;
	void Update () {
		if (Input.GetMouseButtonDown(0)){
			Eat ();
		}
	}
	public void Eat () {
		globalVars.PS.sat += foodValue;
		transform.parent.GetComponent<inventory>().Remove(gameObject.name);
		if (globalVars.PS.sat > 100f){
			globalVars.PS.sat = 100;
		}

	}
}
