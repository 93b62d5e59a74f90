/*
 * Holds one food prefab, picked at random and rerolled every 600 seconds, and shows its name on a
 * label. Pressing g spawns it 2 units above dropPos, after which the store reads Empty until the
 * next roll.
 */
using UnityEngine;
using UnityEngine.UI;

public class foodStore : MonoBehaviour {
	public GameObject[] food;
	public Text foodText;
	GameObject chosenFood;
	public Transform dropPos;

	// Use this for initialization
	void Start () {
		RegenFood();
	}

	void OnEnable(){
		Invoke("UpdateText",0.1f);
	}

	public void UpdateText(){
		if (chosenFood != null){
			foodText.text = chosenFood.name;
		}
		else{
			foodText.text = "Empty";
		}
	}

	public void RegenFood(){
		chosenFood = food[Random.Range(0,food.Length)];
		UpdateText();

		Invoke ("RegenFood", 600); //Every 10 mins

	}

	void Update () {
		if (Input.GetKeyDown("g") && chosenFood != null){
			Instantiate(chosenFood,new Vector3(dropPos.position.x, 
				dropPos.position.y+2, dropPos.position.z), Quaternion.identity);
			chosenFood = null;
			UpdateText();
		}
	}
}
