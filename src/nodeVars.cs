/*
 * Copies the inspector module list into a static array at Start so nodeSpawn can pick modules
 * without a reference; it is null until then.
 */
using UnityEngine;

public class nodeVars : MonoBehaviour {

    public static GameObject [] modules;
    public GameObject[] modulesArray;

    // Use this for initialization
    void Start () {
        modules = modulesArray;
	}
}
