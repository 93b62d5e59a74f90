/*
 * OnHide disables player movement and, when a 0 to 99 roll exceeds successChance, deactivates
 * AIPoint and sets hidden; GetOut restores movement and AIPoint.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class hideObject : MonoBehaviour {

    public float successChance;
    public FirstPersonController FPC;
    public GameObject AIPoint;
    public bool hidden;

	// Use this for initialization
	void Start () {

    }
	
	public void OnHide()
    {
        FPC.enabled = false;

        // Higher successChance lowers the odds: 70 hides only on rolls 71 to 99.
        if (Random.Range(0, 100) > successChance)
        {
            AIPoint.SetActive(false);
            hidden = true;
        }

        print("Is hidden? " + AIPoint.active);
    }

    public void GetOut()
    {
        FPC.enabled = true;
        AIPoint.SetActive(true);
        hidden = false;
    }
}
