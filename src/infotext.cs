/*
 * Shows timed on-screen hints. Show stores the message and schedules Text after a delay; Text
 * plays the show animation and schedules ClearAnim, which plays the hide animation and blanks the
 * label 0.2 seconds later. Only one message is stored, so a second Show before the first appears
 * replaces its text.
 */
using UnityEngine;
using UnityEngine.UI;

public class infotext : MonoBehaviour {
	public float waitTime;
	public float clearWaitTime = 1.0f;
	public float stayMultiplier; //stay on screen
	public string text;
	public bool blockNext; //block next instruction from popping up
	public bool blocked;
	public bool playSound;
	public AudioClip sound;
	public AudioSource audioSrc;

	
	public Text label;
	public GameObject BG;

	public void Start () {
		// The text speed preference maps 0 to 4 onto a stay multiplier from 1.3 down to 0.7; any
		// other value keeps the inspector value.
		float f = PlayerPrefs.GetFloat("text");
		if (f == 0.0f){
			stayMultiplier = 1.3f;
		}
		if (f == 1.0f){
			stayMultiplier = 1.15f;
		}
		if (f == 2.0f){
			stayMultiplier = 1.0f;
		}
		if (f == 3.0f){
			stayMultiplier = 0.85f;
		}
		if (f == 4.0f){
			stayMultiplier = 0.7f;
		}
	}
	public void Show(float w, string t, float e, bool b = false, bool p = false, AudioClip s = null) {
		blockNext = b;
		waitTime = w;
		text = t;
		clearWaitTime = e;
		
		playSound = p;
		sound = s;
		
		Invoke ("Text", w);
	}
	public void Text(){
		if (blockNext == true){
			blocked = true;
			blockNext = false;
			
		}
		if (playSound == true){
			audioSrc.PlayOneShot(sound,1);
		}
		
		BG.GetComponent<Animation>().Play("IT-show");
		label.text = text;
		// Cancels a pending hide and clear so a newer hint gets its full stay time, e.g. 2s at 1.15
		// stays 2.3s.
		CancelInvoke ("ClearAnim");
		CancelInvoke ("Clear");
		Invoke("ClearAnim", (clearWaitTime*stayMultiplier));
	}
	
	public void ClearAnim(){
		BG.GetComponent<Animation>().Play("IT-hide");
		Invoke("Clear", 0.2f);
	}
	
	public void Clear (){
		blocked = false;
		label.text = " ";
	}

	public void Disable(int t){
		label.enabled = false;
		Invoke ("Enable", t);
	}
	
	public void Enable(){
		label.enabled = true;
	}
}
