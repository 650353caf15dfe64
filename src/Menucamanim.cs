using UnityEngine;

/// <summary>
/// On the menu camera. Each frame the field of view eases toward Fieldofviewvalue.
/// </summary>
public class Menucamanim : MonoBehaviour {

	public float Fieldofviewvalue;

	void Update () {
		Camera cam = GetComponent<Camera> ();
		cam.fieldOfView = Mathf.Lerp (cam.fieldOfView, Fieldofviewvalue, Time.deltaTime * 2f);
	}
}
