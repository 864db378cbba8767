/*
 * Destroys the object on the first frame its renderer is not visible to any camera.
 */
using UnityEngine;

public class OuterLimitsController : MonoBehaviour {

	void Update () {
		if ( !GetComponent<Renderer>().isVisible ) {
			Destroy ( gameObject );
		}
	}
}
