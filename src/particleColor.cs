/*
 * Sets the material's color to dayColor at Start and on OnDay, and to nightColor on OnNight.
 */
using UnityEngine;

public class particleColor : MonoBehaviour {

    public Material mat;

    public Color dayColor;
    public Color nightColor;

    void Start()
    {
        mat.color = dayColor;
    }

    void OnDay ()
    {
        mat.color = dayColor;
    }
	
	void OnNight ()
    {
        mat.color = nightColor;
	}
}
