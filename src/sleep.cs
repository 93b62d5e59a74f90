/*
 * Interacting sleeps only when energy is below 50. Sleep disables the controller and runs time 30
 * times faster, and Sleeping then adds 0.35 energy per scaled second until energy reaches 99.6.
 * WakeUp then restores control, normal time and the screen.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Colorful;

public class sleep : MonoBehaviour {

    public playerStats PS;
    public FirstPersonController FPC;

    public void OnInteract()
    {
        if (PS.energy < 50)
        {
            Sleep();
        }
        else
        {
            globalVars.ITS.Show(0f, "I'm not tired at all. I can't sleep now.", 1f);
        }
    }

    public void Sleep()
    {
        FPC.enabled = false;
        NeoFader.toBlack(5f);
        InvokeRepeating("Sleeping", 0f, 1f);
        Time.timeScale = 30f;
    }

    public void Sleeping()
    {
        if (PS.energy < 99.6f)
        {
            PS.energy += 0.35f;
        }
        else
        {
            WakeUp();
        }
    }

    public void WakeUp()
    {
        FPC.enabled = true;
        Time.timeScale = 1f;
        NeoFader.toBright(1f);
        CancelInvoke("Sleeping");
    }
}
