/*
 * Runs a sprint stamina meter each physics step. Holding Left Shift outside a vehicle drains
 * currentEnergy and a little player energy while the run speed is set, and drops run speed to walk
 * speed once stamina is gone. Without Shift, stamina refills at 70% of the drain rate.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class sprintTimer : MonoBehaviour {

    public FirstPersonController FPC;
    public playerStats PS;

    public float reducePerFrame = 0.02f;
    public float currentEnergy;
    public float maxEnergy;
    public float runSpeed = 9f;
    public float walkSpeed = 4f;

    public RectTransform bar;

    public float multiplier = 1;
    public bool disableSprint;

    void Start()
    {    
        currentEnergy = maxEnergy;            
    }

    void FixedUpdate()
    {
        if (Input.GetKey(KeyCode.LeftShift) && !globalVars.isInVehicle)
        {
            if (currentEnergy > 0 && FPC.m_RunSpeed == runSpeed * multiplier)
            {
                currentEnergy -= reducePerFrame;
                PS.ChangeEnergy(-0.001f);
            }
            else
                FPC.m_RunSpeed = walkSpeed * multiplier;
        }
        else
        {
            if (currentEnergy < maxEnergy)
            {
                currentEnergy += reducePerFrame * 0.7f;
            }
        }

        // Run speed comes back only above 2 stamina, so an empty meter needs a short refill first.
        // Example: with the default 0.02 drain, refill is 0.014 per step, so about 143 steps.
        if (FPC.m_RunSpeed == walkSpeed * multiplier && currentEnergy > 2f)
        {
            FPC.m_RunSpeed = runSpeed * multiplier;
        }

        bar.sizeDelta = new Vector2(currentEnergy * 40, 15);
    }

    public void UpdateSpeed()
    {
        FPC.m_RunSpeed = runSpeed * multiplier;
        FPC.m_WalkSpeed = walkSpeed * multiplier;
    }
}
