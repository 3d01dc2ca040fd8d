using UnityEngine;

/// <summary>
/// While shake is above 0 the camera jolts and shake dies down; then the camera goes back and the
/// component switches itself off.
/// </summary>
public class CameraShake : MonoBehaviour {

	public Transform camTransform;
	public float shake = 0f;
	public float shakeAmount = 0.3f;
	public float decreaseFactor = 1.0f;

	Vector3 originalPos;

	void OnEnable () {
		if (camTransform == null) {
			camTransform = transform;
		}
		originalPos = camTransform.localPosition;
	}

	void Update () {
		if (shake > 0) {
			camTransform.localPosition = originalPos + (Vector3)Random.insideUnitCircle * shakeAmount;
			shake -= Time.deltaTime * decreaseFactor;
		} else {
			shake = 0f;
			camTransform.localPosition = originalPos;
			enabled = false;
		}
	}
}
