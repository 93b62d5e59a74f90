/*
 * Lets the player ride a trolley. Interacting with an upright trolley moves the player to dropPos,
 * parents the player to it, swaps the player's controllers for the car controllers and marks it in
 * use after one second; E while in use reverses all of this. A coroutine drains 0.33 player energy
 * per second while in use, and a flipped trolley is turned back over instead of entered.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.Vehicles.Car;
using UnityStandardAssets.Characters.FirstPerson;
using Colorful;

public class trolleyController : MonoBehaviour {

    Transform player;
    public Transform dropPos;

    public CarController CC;
    public CarUserControl CUC;

    public bool inUse;

	// Use this for initialization
	void Start ()
    {
        player = globalVars.PLY.transform;
        StartCoroutine(ReduceEnergy());
	}

    public bool isFlipped
    {
        get
        {
            float x = transform.rotation.eulerAngles.x;
            float z = transform.rotation.eulerAngles.z;

            // Flipped means the x or z Euler angle lies within 5 degrees of 180; for example z =
            // 178 counts and z = 170 does not.
            return ((x >= 175 && x <= 185) || (z >= 175 && z <= 185));    
        }
    }

    IEnumerator ReduceEnergy()
    {
        if (inUse)
        {
            globalVars.PS.energy -= 0.33f;
        }

        yield return new WaitForSeconds(1f);
        // The coroutine restarts itself each second instead of looping, so energy is checked once
        // per second for as long as it keeps running.
        StartCoroutine(ReduceEnergy());
    }
	
	// Update is called once per frame
	void Update () {

        if (inUse)
        {
            if (Input.GetKeyDown(KeyCode.E))
            {
                CC.enabled = false;
                CUC.enabled = false;
                globalVars.PCAM.transform.eulerAngles = transform.eulerAngles;
                player.parent = null;

                // After unparenting, a player below y 0.5 is lifted to y 0.8.
                if (player.position.y < 0.5f)
                {
                    player.position = new Vector3(player.position.x, 0.8f, player.position.z);
                }

                globalVars.FPC.enabled = true;
                globalVars.CC.enabled = true;
                inUse = false;
                globalVars.isInVehicle = inUse;
            }
        }
	}

    void OnInteract()
    {
        if (inUse)
            return;

        if (!isFlipped)
        {  
            player.position = dropPos.position;
            player.parent = transform;
            player.localEulerAngles = Vector3.zero;
            globalVars.PCAM.transform.localEulerAngles = Vector3.zero;
            globalVars.FPC.enabled = false;
            globalVars.CC.enabled = false;
            CC.enabled = true;
            CUC.enabled = true;

            // The one-second delay keeps the same E press that caused OnInteract from being read
            // by Update as an exit in the same frame.
            StartCoroutine(SetInUse());
        }
        else
        {
            Debug.Log("flipped!");
            transform.Rotate(0, 0, 180);
        }
    }

    public IEnumerator SetInUse()
    {
        yield return new WaitForSeconds(1f);
        inUse = true;
        globalVars.isInVehicle = inUse;
    }
}
