/*
 * Places the object at the screen's left edge, vertically centred, at the camera's near clip
 * distance.
 */
using UnityEngine;

public class Test : MonoBehaviour {

	void Awake ( ) {

		transform.position = Camera.main.ScreenToWorldPoint( new Vector3 (0, Screen.height/2.0f, Camera.main.nearClipPlane ) );

	}

}
