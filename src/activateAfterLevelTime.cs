/*
 * Waits until the level has run for levelTime seconds, then applies the chosen action to GO once.
 * It then removes this component, so the time check stops running every frame.
 */
using UnityEngine;

public class activateAfterLevelTime : MonoBehaviour {

	public enum actionEnum {
		enable,
		disable,
		destroy,
		toggle
	};

	public actionEnum action;
	public GameObject GO;
	public float levelTime = 5;



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.timeSinceLevelLoad >= levelTime){
			if (action == actionEnum.enable){
				GO.SetActive(true);
				Destroy(this);
			}
			
			if (action == actionEnum.disable){
				GO.SetActive(false);
				Destroy(this);
			}

			if (action == actionEnum.destroy){
				Destroy(GO);
				Destroy(this);
			}

			if (action == actionEnum.toggle){
				GO.SetActive(!GO.active);
				Destroy(this);
			}
		}
	}
}
