/*
 * Tracks HP, satiation and energy, each starting at 100. Each frame sizes three UI bars to value ×
 * 4 pixels and makes a photo filter denser as HP drops. Hunger runs every 8 seconds, draining
 * satiation and healing HP by sat / 20. Die fades out, destroys globalVars.PMS and globalVars.FPC,
 * then shows the death screen with the day number and cause.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Colorful;

public class playerStats : MonoBehaviour {

    public float HP = 100;
    public float sat = 100;
    public float energy = 100;

    public RectTransform HPBar;
    public RectTransform satBar;
    public RectTransform energyBar;

    public GameObject deathScreen;
    public Text scoreText;

    public PhotoFilter lowHealthEffect;

    string deathCause;

    void Start()
    {
        InvokeRepeating("Hunger", 0f, 8f);
    }

    public void OnJump()
    {
        energy -= 0.15f;
    }
	
	// Hunger change
	public void Hunger ()
    {
        sat -= 1;

        if (sat <= 0)                   // if the player is going to starve
        {
            Die(" because you starved.");
        }

        // Example: with sat 80 a tick adds 4 HP, and with sat 10 only 0.5. The result is clamped
        // to 100 below.
        HP += sat / 20;

        if (HP > 100)
        {
            HP = 100;
        }
    }

    public void ChangeEnergy(float a)
    {
        energy += a;

        if (energy <= 0)                   // if the player runs out of energy
        {
            Die(" because you fell asleep in an unsafe place.");
        }
    }

    void Update()
    {
        HPBar.sizeDelta = new Vector2(HP * 4, 15);
        satBar.sizeDelta = new Vector2(sat * 4, 15);
        energyBar.sizeDelta = new Vector2(energy * 4, 15);

        // Density is 0 at 100 HP, 0.75 at 50 HP and 1.5 at 0 HP.
        lowHealthEffect.Density = 1.5f - (HP * 0.015f);
    }
	
	public void Die(string cause)
    {
        print("die called");
        // Hunger stops with death, so starving does not call Die again.
        CancelInvoke("Hunger");
        // A paused game is resumed through Continue before that object is destroyed.
        if (globalVars.isPaused)
        {
            globalVars.PMS.Continue();
        }

        Destroy(globalVars.PMS);

        deathCause = cause;

        Destroy(globalVars.FPC);

        NeoFader.toBlack(1f);
        StartCoroutine(DeathScreen());
    }

    public IEnumerator DeathScreen()
    {
        yield return new WaitForSeconds(1f);

        deathScreen.SetActive(true);
        scoreText.text = "You died on day " + globalVars.DNC.dayNum.ToString() + deathCause;
        NeoFader.toBright(1f);
    }

    public void LoadMenu()
    {
        SceneManager.LoadScene("menu");
    }
}
