/*
 * Applies one configured action to GO on interaction, optionally adding a tag or removing the
 * Interactive tag first. With onlyOnce set, the first call sets hasBeenActivated and every later
 * call returns at once.
 */
using UnityEngine;

public class interactAction : MonoBehaviour {
	public enum IAction {Toggle, Activate, Disable, Hide, Destroy};
	public IAction action;
	public bool addTag;
	public bool onlyOnce;
	public bool removeInteractiveTag;
	bool hasBeenActivated;

	public string tagToAdd = "Untagged";
	public GameObject GO;


	void Start () {
		// Without a target, the action applies to this object itself.
		if (GO == null){
			GO = this.gameObject;
		}
	}

	public void OnInteract () {

		if (hasBeenActivated){
			return;
		}
		else {
			if (onlyOnce){
				hasBeenActivated = true;
			}

			if(addTag){
        		MultiTagsHelperMethods.AddTag(GO, tagToAdd);
			}

			if (removeInteractiveTag){
				MultiTagsHelperMethods.RemoveTag(GO, "Interactive");
			}

			switch (action){
				case IAction.Toggle:
					GO.SetActive(!GO.active);
					break;
				
				case IAction.Activate:
					GO.SetActive(true);
					break;

				case IAction.Disable:
					GO.SetActive(false);
					break;
				
				case IAction.Hide:
					// Hide only turns off the MeshRenderer, so colliders and scripts stay active.
					GO.GetComponent<MeshRenderer>().enabled = false;
					break;

				case IAction.Destroy:
					Destroy(GO);
					break;
			}
			
		}
	}
}
