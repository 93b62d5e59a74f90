using UnityEngine;

/// <summary>
/// Sets the local position once at start, overriding where the object was placed.
/// </summary>
public class positionInit : MonoBehaviour {
	public Vector3 pos;
	// Use this for initialization
	void Start () {
		transform.localPosition = pos;
	}
}
