/*
 * Explodes on contact with an object tagged Enemy. It spawns the explosion effect, plays one of
 * the first five sounds at random and removes the mine.
 */
using UnityEngine;

public class MineController : MonoBehaviour {

	public GameObject Explosion;

	void OnTriggerEnter2D( Collider2D other) {

		if ( other.CompareTag("Enemy") ) 
		{
			Instantiate ( Explosion, transform.position, transform.rotation );

			// sonido explosión
			if ( GameController.SOUND ) {
				GameController.Instance.PlayExplosion(Random.Range (0, 5));
			}

			Destroy ( gameObject );
		}
	}
}
