using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pressing g in this menu breaks the lamp only once. It swaps the normal model for the broken one,
/// marks the power check as broken, rewrites the Desc text and closes the menu through the parent
/// contextMenu.
/// </summary>
public class lampMenu : MonoBehaviour {

	public GameObject normalLamp, brokenLamp;

	public powerCheckOnly PC;

	void Update () {
		if (Input.GetKeyDown("g")){
			if (PC.broken){
				return;
			}
			Destroy(normalLamp);
			brokenLamp.SetActive(true);
			PC.broken = true;

			Text[] texts = GetComponentsInChildren<Text>();
			foreach (Text text in texts){
				if (text.gameObject.name == "Desc"){
					text.text = "The lamp is broken.\nBefore it breaks completely, it can be used as a weapon/trap.";
					
				}
			}
			transform.parent.gameObject.GetComponent<contextMenu>().OnInteract();
		}
		
	}
}
