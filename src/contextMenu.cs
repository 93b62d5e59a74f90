/*
 * Opens or closes a menu UI, hiding the shared canvas and pausing player control while it is open.
 */
using UnityEngine;

public class contextMenu : MonoBehaviour {
	public GameObject UI;

	public void OnInteract (){
		globalVars.canvas.SetActive(!globalVars.canvas.active);
		UI.SetActive(!UI.active);
		globalVars.FPC.enabled = !UI.active;
		globalVars.isInUI = UI.active;
	}


}
