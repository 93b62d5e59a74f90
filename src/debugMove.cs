/*
 * Pressing V toggles a noclip mode, but only when debug is set. On zeroes global gravity and turns
 * off collisions between layers 0 and 2, and Off restores the gravity saved in Start and turns
 * those collisions back on.
 */
using UnityEngine;
using Colorful;

public class debugMove : MonoBehaviour {

    infotext ITS;
    public bool debug;
    GameObject player;

    bool active = false;

    /// <summary>
    /// Gravity is captured once in Start so that Off can restore it after On has set it to zero.
    /// </summary>
    Vector3 originalGravity;

	void Start()
    {
        player = globalVars.PLY;
        ITS = globalVars.ITS;

        originalGravity = Physics.gravity;
    }

    void CheckConfig()
    {

    }
	
	void Update ()
    {
	    if (Input.GetKeyDown(KeyCode.V))
        {
            if (!active)
            {
                On();
            }
            else
            {
                Off();
            }
        }
	}

    void On()
    {
        if (debug)
        {
            active = true;
            Physics.gravity = Vector3.zero;
            Physics.IgnoreLayerCollision(0, 2, true);
            ITS.Show(0f, "Noclip activated.", 1.1f);
        }
    }

    void Off()
    {
        if (debug && active)
        {
            active = false;
            Physics.gravity = originalGravity;
            Physics.IgnoreLayerCollision(0, 2, false);
            ITS.Show(0f, "Noclip deactivated.", 1f);
        }
    }
}
