/*
 * Turns a pickup into ammo when a player shot hits it. The PICKUP value selects which
 * GameController counter grows by IncrementBy, and both the shot and the pickup are destroyed.
 */
using UnityEngine;

public class PickupController : MonoBehaviour {

	public enum PICKUP { W2 = 0, W3 = 1, SW1 = 2, SW2 = 3, SW3 = 4, SW4 = 5  };

	public PICKUP Pickup;
	public GameObject CollectedFX;
	public int IncrementBy = 1;

	void OnTriggerEnter2D( Collider2D other) {

		// destruye el objeto cuando toca misiles o dispare
		if ( other.CompareTag("PlayerShoot") ) {
			
			Instantiate ( CollectedFX, transform.position, transform.rotation );
			
			switch (Pickup) 
			{
				case PICKUP.W2: GameController.Instance.IncAmmo_W2 ( IncrementBy ); break;
				case PICKUP.W3: GameController.Instance.IncAmmo_W3 ( IncrementBy ); break;
				case PICKUP.SW1: GameController.Instance.IncAmmo_SW1 ( IncrementBy ); break;
				case PICKUP.SW2: GameController.Instance.IncAmmo_SW2 ( IncrementBy ); break;
				case PICKUP.SW3: GameController.Instance.IncAmmo_SW3 ( IncrementBy ); break;
				case PICKUP.SW4: GameController.Instance.IncAmmo_SW4 ( IncrementBy ); break;
			}

			// The projectile is consumed along with the pickup, after the collected effect has
			// spawned at the pickup's position.
			Destroy( other.gameObject );
			Destroy ( gameObject );		// destroy Pickup
		} 
	}
	

}
