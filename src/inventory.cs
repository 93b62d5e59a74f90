using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inventory of named item slots; the empty string marks a free slot.
/// </summary>
public class inventory : MonoBehaviour 
{
	public string[] slots;
	public Sprite[] sprites;
	public Sprite emptySprite;

	public string[] objectsToActivate;
	public GameObject[] FPObjects;

	public GameObject[] worldItems; // used for Drop()

	public Text label; 

	public RectTransform selector; //Image
	int lastSelected; // last selected item

	int firstEmpty;

	// UI References
	Image slot1; // slot 1
	Image slot2; // slot 2
	Image slot3;
	Image slot4;
	Image slot5;
	Image slot6;
	Image slot7;
	Image slot8;
	Image slot9;
	Image slot10;


	// Use this for initialization
	public void Start () 
	{
		// AssignSprite shows slots 0 to 2 on these images.
		slot1 = GameObject.Find("Slot (1)").GetComponent<Image>();
		slot2 = GameObject.Find("Slot (2)").GetComponent<Image>();
		slot3 = GameObject.Find("Slot (3)").GetComponent<Image>();
		AssignSprite(0);
		AssignSprite(1);
		
	}

	public void Store (string name)
	{
		// IndexOf returns -1 when no slot is empty, which makes the write throw; invPickup checks
		// for a free slot first.
		firstEmpty = System.Array.IndexOf(slots, "");
		slots[firstEmpty] = name;
		// The label tracks the selected slot, not the slot just filled.
		label.text = slots[lastSelected].ToUpper();
		AssignSprite(firstEmpty);
		Check(lastSelected);
	}

	public void Drop(){
		// An empty slot has nothing to drop.
		if (slots[lastSelected] == "")
			return;
		for(int i = 0; i < worldItems.Length; i++){
			// Spawns the first world prefab whose name matches the selected item at this object's
			// position.
			if (worldItems[i].name == slots[lastSelected]){
				GameObject item = Instantiate(worldItems[i], new Vector3(0,0,0), Quaternion.identity);
				item.transform.position = transform.position;
				break; // break when we've found what we want
			}
		}
		// Removes the item even when no matching world prefab is found.
		Remove(slots[lastSelected]);
		Check(lastSelected);

	}

	//Remove an used item from the inventory
	public void Remove (string itemToRemove)
	{
		// Clears only the first slot holding this name, so duplicates stay.
		for (var i = 0; i < slots.Length; i++){
			if (slots[i] == itemToRemove){
				print ("Removing " + itemToRemove + " from slot " + i);
				slots[i] = "";
				AssignSprite(i);
				label.text = slots[lastSelected].ToUpper();
				// Expects a child object named after the item.
				transform.Find(itemToRemove).gameObject.SetActive(false);
				break; //break when we've found what we want
			}

		}
	}

	/// <summary>
	/// Shows the sprite whose name matches slot n, or the empty sprite when the slot is empty.
	/// </summary>
	public void AssignSprite (int n)
	{
		bool found = false;
		if (n == 0){
			int i = 0; // Iterator
			// Loops until a match, so a name with no sprite runs past the end of sprites and
			// throws.
			while (!found){
				if (slots[n] == ""){
					slot1.sprite = emptySprite;
					found = true;
				}
				if (slots[n] == sprites[i].name){
					slot1.sprite = sprites[i];
					found = true;
				}
				i++;
			}
		}

		if (n == 1){
			int i = 0; // Iterator
			while (!found){
				if (slots[n] == ""){
					slot2.sprite = emptySprite;
					found = true;
				}
				if (slots[n] == sprites[i].name){
					slot2.sprite = sprites[i];
					found = true;
				}
				i++;
			}
		}

		if (n == 2){
			int i = 0; // Iterator
			while (!found){
				if (slots[n] == ""){
					slot3.sprite = emptySprite;
					found = true;
				}
				if (slots[n] == sprites[i].name){
					slot3.sprite = sprites[i];
					found = true;
				}
				i++;
			}
		}
	}

	void Update ()
	{
		// Any scroll direction flips the selection between slots 0 and 1.
		if (Input.GetAxis("Mouse ScrollWheel") != 0){
				if (lastSelected == 1){
					Check(0);
					label.text = slots[0].ToUpper();
					// Selector x positions 563.5 and 612 line up with slots 0 and 1.
					selector.localPosition = new Vector3 (563.5f , 25);
					lastSelected = 0;
				}
				else{
					Check(1);
					label.text = slots[1].ToUpper();
					selector.localPosition = new Vector3 (612, 25);
					lastSelected = 1;
				}
		}

		if (Input.GetKeyDown(KeyCode.Alpha1)){
			Check(0);
			label.text = slots[0].ToUpper();
			selector.localPosition = new Vector3 (563.5f, 25);
			lastSelected = 0;
		}
		
		if (Input.GetKeyDown(KeyCode.Alpha2)){
			Check(1);
			label.text = slots[1].ToUpper();
			selector.localPosition = new Vector3 (612, 25);
			lastSelected = 1;
		}

		if (Input.GetKeyDown("q")){
			Drop();
		}

	}

	/// <summary>
	/// Activate a predefined FP object based on the string in slots[]
	/// </summary>
	public void Check (int slot)
	{
		// Hides all first-person objects so only the selected item's object can be shown.
		DisableAll();
		// Only names listed in objectsToActivate show a child object.
		if (System.Array.IndexOf(objectsToActivate, slots[slot] )!= -1){
			transform.Find(slots[slot]).gameObject.SetActive(true);
		}

	}
	/// <summary>
	/// Disable all predefined FP objects
	/// </summary>
	public void DisableAll(){
		foreach (GameObject FPObject in FPObjects) {
			FPObject.SetActive(false);
		}
	}
}
