/*
 * Moves the player to the first touch along a fixed vertical line. Each frame the touch lies
 * outside the screen-edge button zones, it also fires the weapon for the current ShootMode. Ending
 * the touch resets every FireController, so the next burst starts from its initial delay.
 * PlayerInstance exposes the live instance, and when the player is destroyed with no energy, the
 * UI is told the player died.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

	// tipos de disparo
	public enum SHOOTMODE {MODE1 = 0, MODE2 = 1, MODE3 = 2};
	public SHOOTMODE ShootMode;

	// position
	private float XPosition;
	
	public GameObject PlayerSingle;
	public GameObject PlayerFast;
	public GameObject PlayerCannon;

	private Transform ThisTransform;
	
	public GameObject UI;
	
	public GameObject SimpleFire;
	public GameObject RapidFire;
	public GameObject CannonFire;


	void Awake() {

		ThisTransform = GetComponent<Transform> ();

		UI = GameObject.Find( "UI" );

		PlayerInstance = this;
	}
	
	// Use this for initialization
	void Start () {
		// capture X position
		XPosition = transform.position.x;

	}
	
	// Update is called once per frame
	void Update () {
		
		// Input is skipped while the time scale is below 0.1, as well as after game over.
		if ( Time.timeScale < 0.1f ) return;

		if ( GameController.GAMEOVER ) {
			return;
		}

		if ( Input.touchCount > 0 ) {
			
			Vector3 forcedTargetPosition = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
				
			// evitar choque con botones 
			if ( Input.mousePosition.x < Screen.width - 60 ) {

				forcedTargetPosition.z = 0;		// only X and Y
				forcedTargetPosition.x = XPosition; // no moves backwards
				
				// evitar choque con botones arriba y abajo
				if ( !( Input.mousePosition.y > Screen.height - 55 ) ) {
					if ( !( Input.mousePosition.y < 55 ) ) {
	
						// Only Y follows the finger, because X stays at the starting position. A
						// touch at y = 40 px neither moves the ship nor fires.
						ThisTransform.position = forcedTargetPosition;
						
						Shoot ();
					}
				}
			
			}
		}

		// reset hasta último disparo para ráffagas
		if ( Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended ) {

			// Every gun is reset, not just the active mode's. SIMPLETRIPLE guns go back to waiting
			// StartIn, and the others fire on the next touch.
			SimpleFire.GetComponent<FireController>().Restart();
			RapidFire.GetComponents<FireController>()[0].Restart();
			RapidFire.GetComponents<FireController>()[1].Restart();
			RapidFire.GetComponents<FireController>()[2].Restart();
			CannonFire.GetComponent<FireController>().Restart();

		}

	}
	
	
	private void Shoot() {
		
		switch ( ShootMode ) {
		case SHOOTMODE.MODE1: PlayerSingle.GetComponent<FireController>().Shoot(); break;
		case SHOOTMODE.MODE2: 
			// MODE2 fires three FireControllers on one object, indexed by their order in
			// GetComponents.
			PlayerFast.GetComponents<FireController>()[0].Shoot(); 
			PlayerFast.GetComponents<FireController>()[1].Shoot();
			PlayerFast.GetComponents<FireController>()[2].Shoot();
			break;
		case SHOOTMODE.MODE3: PlayerCannon.GetComponent<FireController>().Shoot(); break;
		}
	}
	
	public void SetShootMode( SHOOTMODE mode ) {
		ShootMode = mode;
	}

	public static PlayerController PlayerInstance = null;		// para buscarlo

	void OnDestroy() {

		PlayerInstance = null;		// referencia pública

		if ( GetComponent<EnergyController>().Energy <= 0 ) {
			Debug.Log ("GAME OVER - PLAYE DEATH");
			if (UI != null) {
				UI.GetComponent<UIGameActions>().PlayerDestroyed(); 
			}
		}

	}

}
