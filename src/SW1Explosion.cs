using UnityEngine;

public class SW1Explosion : MonoBehaviour {

	public LayerMask EnemyLayer;

	public int Damage = 100;
	public float DamageRadius = 0.8f;

	/// <summary>
	/// Damage is applied once, on spawn, to every enemy-layer collider within the radius.
	/// </summary>
	void Start () {

		// Dispara el sonido de la explosión 
		if ( GameController.SOUND ) {
			GameController.Instance.PlayExplosion(Random.Range (0, 5));				// Objetos de ataque ( disparos, choques, bombas, .. )
		}

		Vector2	spawnPosition = transform.position;

		Collider2D[] col = Physics2D.OverlapCircleAll(spawnPosition,
		                                              DamageRadius,
		                                              EnemyLayer);
		
		// apply damage
		for ( int i = 0; i < col.Length; i++ ) {
			// Delivered by message, so targets without an ApplyDamage receiver are skipped
			// silently.
			col[i].SendMessage("ApplyDamage", Damage);
		}
	}

}
