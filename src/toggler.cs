using UnityEngine;

/// <summary>
/// Shows, hides or toggles GO on Start and/or OnEnable.
/// </summary>
public class toggler : MonoBehaviour {

    public GameObject GO;

    public bool onStart;
    public bool onEnable;

    public actionEnum action;
    public enum actionEnum { toggle, disable, enable }				// create the action enum

    void Start()
    {
        if (onStart)
            Action();
    }

    void OnEnable()
    {
        if (onEnable)
            Action();
    }

    public void Action()
    {
        // The three checks are exclusive because action has one value.
        if (action == actionEnum.toggle)                                                                        // if action is toggle
        {
            // Toggles based on GO's own active flag, not its hierarchy state.
            GO.SetActive(!GO.active);                                                                           // set the gameObject active to a toggled active
        }

        if (action == actionEnum.disable)                                                                       // if action is disable
        {
            GO.SetActive(false);                                                                                // set the gameObject active to false
        }

        if (action == actionEnum.enable)                                                                        // if action is enable
        {
            GO.SetActive(true);                                                                                 // set the gameObject active to true
        }
    }
}
