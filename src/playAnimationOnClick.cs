using UnityEngine;

public class playAnimationOnClick : MonoBehaviour {

	public Animation anim;
    public string animName;


	// Update is called once per frame
	void Update () {

        if (Input.GetMouseButtonDown(0))
        {
            // Restarts the named clip on every left click, even mid-play.
            anim.Play(animName);
        }
	}
}
