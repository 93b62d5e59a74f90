using UnityEngine;

/// <summary>
/// Puts an item into the player's inventory on pickup and then cleans up the pickup.
/// </summary>
public class invPickup : MonoBehaviour {
	public inventory inv;
	public string itemName;

	public enum destroyPickup{
		doNotDestroy,
		script,
		GO,
		hide
	}
	public destroyPickup destroyMode;

	public bool untag;



	void Start () {
		//Let's find the player's inventory
		inventory[] foundInv = FindObjectsOfType(typeof(inventory)) as inventory[];
		// Keeps the last inventory found, so the scene should contain only one.
		foreach (var stuff in foundInv){
			inv = stuff;
		}

	}
	
	void OnPickup(){
		// A full inventory leaves the pickup where it is.
		if (System.Array.IndexOf(inv.slots, "") == -1)
			return;
		inv.Store(itemName);
		Clear();
		
	}
	
	public void Clear(){
		if (destroyMode == destroyPickup.script){
			DestroyScript();
		}

		if (destroyMode == destroyPickup.GO){
			DestroyGO();
		}

		if (destroyMode == destroyPickup.hide){
			// Hide leaves the collider, so the pickup can still be picked up again unless it is
			// untagged.
			GetComponent<MeshRenderer>().enabled = false;
		}

		if (untag){
			MultiTagsHelperMethods.RemoveTag(gameObject, "Interactive");
		}
	}

	/// <summary>
	/// Removes only this component; the object and its menu stay.
	/// </summary>
	public void DestroyScript(){ //doesn't destroy the menu - use with caution!
		Destroy(this);
	}

	void DestroyGO(){
		Destroy(gameObject);
	}
}
