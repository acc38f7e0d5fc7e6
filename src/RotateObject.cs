/*
 * Spins the object every frame at speedRotate degrees per second about one axis. The first set
 * flag wins, and _x, _y and _z select the z, y and x axes respectively.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour {
	public bool _x;
	public bool _y;
	public bool _z;

	public int speedRotate = 20;
	
	void Update() {
		if (_x) {
			transform.Rotate (new Vector3 (0, 0, speedRotate) * Time.deltaTime);
		} else if (_y) {
			transform.Rotate (new Vector3 (0, speedRotate, 0) * Time.deltaTime);
		} else if (_z) {
			transform.Rotate (new Vector3 (speedRotate, 0, 0) * Time.deltaTime);
		}
	}
}
