using UnityEngine;

/// <summary>
/// On a press of key, enables, disables, destroys or toggles the target object GO, then optionally
/// removes this component so the action fires only once.
/// </summary>
public class actionOnKey : MonoBehaviour {
    
    public KeyCode key;
    public GameObject GO;
    public enum actionEnum { enable, disable, destroy, toggle };
    public actionEnum action;
    public bool destroySelfAfterwards;

    // Update is called once per frame
    void Update () {
        if (Input.GetKeyDown(key))
        {
            if (action == actionEnum.enable)
            {
                // The checks are separate ifs, but action holds one value, so only one branch
                // runs.
                GO.SetActive(true);
            }
            if (action == actionEnum.disable)
            {
                GO.SetActive(false);
            }
            if (action == actionEnum.destroy)
            {
                Destroy(GO);
            }
            if (action == actionEnum.toggle)
            {
                GO.SetActive(!GO.active);
            }

            if (destroySelfAfterwards)
            {
                // Removes only this script, not its GameObject, so later presses do nothing.
                Destroy(this);
            }
        }
	}
}
