/*
 * Spins the object at SpinSpeed degrees per second per axis, keeping its own Euler angles instead
 * of reading them back from the rotation.
 */
using UnityEngine;

public class Spin : MonoBehaviour {

	public Vector3 SpinSpeed;
	private Transform _transform;
	private Vector3 _currentRotation;

	void Start () {
		_transform = transform;
		_currentRotation = transform.localRotation.eulerAngles;
	}

	// Update is called once per frame
	void Update () {
		// Scaling by deltaTime makes a y speed of 90 a quarter turn per second.
		_currentRotation += SpinSpeed * Time.deltaTime;
		
		if (_currentRotation.x > 360f) _currentRotation.x -= 360f;
		if (_currentRotation.y > 360f) _currentRotation.y -= 360f;
		if (_currentRotation.z > 360f) _currentRotation.z -= 360f;
		
		_transform.localRotation = Quaternion.Euler (_currentRotation);
	}
}
