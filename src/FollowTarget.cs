using UnityEngine;

public class FollowTarget : MonoBehaviour {

	public Transform target;
	/// <summary>
	/// Set this to false to actually follow Y coordinates, too
	/// </summary>
	public bool onlyXZ;
	public Vector3 offset = new Vector3(0f, 7.5f, 0f);

	Vector3 newPos;

	/// <summary>
	/// Runs in LateUpdate so the target has finished moving this frame.
	/// </summary>
	void LateUpdate () {
		if (onlyXZ){
			// Keeps this object's own height and ignores offset in this mode.
			newPos = new Vector3(target.position.x,
				transform.position.y, target.position.z);
			transform.position = newPos;
		}
		else{
			transform.position = target.position+offset;
		}
	}
}
