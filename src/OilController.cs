/*
 * Creates a slick that slows enemies while they are inside it: entering calls SetNewSpeed and
 * leaving calls SetOldSpeed. After TimeSpan seconds the sprite fades at DecreaseSpeed per second.
 * Once alpha drops below zero, the slick restores the speed of the enemies still within its radius
 * and destroys itself.
 */
using UnityEngine;

public class OilController : MonoBehaviour {

	public LayerMask EnemyLayer;
	private float alpha = 1.0f;
	private Color newcolor = new Color(1f,1f,1f,1f);
	private SpriteRenderer spriterenderer;

	public float TimeSpan = 5;
	public float DecreaseSpeed = 0.25f;						// alpha decrease speed

	private bool bStarted = false;
	public float OilRadius = 0.8f;		// radius to activate

	void Awake () {
		spriterenderer = GetComponent<SpriteRenderer>();
	}

	void Start () {

		Invoke ( "StartAlphaDecrease", TimeSpan);

	}
	
	void Update () {

		if ( bStarted ) {
			// With the default of 0.25, alpha falls from 1 to below 0 about 4 s after fading
			// starts.
			alpha -= Time.deltaTime* DecreaseSpeed;		
			newcolor.a = alpha;
			if ( alpha < 0 ) {
				EndOil();
			} else {
				spriterenderer.color = newcolor;		
			}
		}

	}

	void StartAlphaDecrease() {
		bStarted = true;	
	}


	void OnTriggerEnter2D( Collider2D other ) {

		if ( other.CompareTag ( "Enemy") ) {
			other.GetComponent<EnemySpeedController>().SetNewSpeed();
		}
	}

	void OnTriggerExit2D( Collider2D other ) {

		if ( other.CompareTag ( "Enemy") ) {
			other.GetComponent<EnemySpeedController>().SetOldSpeed();
		}
	}


	void EndOil() {

		// restore speed of contained enemies
		Vector2	spawnPosition = transform.position;
		// Enemies on EnemyLayer within OilRadius get their old speed back before the slick is
		// removed.
		Collider2D[] col = Physics2D.OverlapCircleAll(spawnPosition,
		                                              OilRadius,
		                                              EnemyLayer);

		for ( int i = 0; i < col.Length; i++ ) {
			col[i].GetComponent<EnemySpeedController>().SetOldSpeed();
		}

		Destroy ( gameObject);

	}

}
