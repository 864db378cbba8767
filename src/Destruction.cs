using UnityEngine;

/// <summary>
/// Sits disabled on whatever can be destroyed; once enabled, it destroys its game object, which runs that
/// object's OnDestroy.
/// </summary>
public class Destruction : MonoBehaviour {

	void Start () {
		Destroy ( gameObject );
	}
}
