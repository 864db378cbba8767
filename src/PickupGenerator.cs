/*
 * Spawns a random ammo pickup on a timer that GameController shortens through NewRate as
 * difficulty rises. Update accumulates frame time and stops while the game is over. Generate picks
 * a spot ahead of the player and rolls which pickup, if any, appears.
 */
using UnityEngine;

public class PickupGenerator : MonoBehaviour {
	
	public GameObject Pickup1;
	public GameObject Pickup2;
	public GameObject Pickup3;
	public GameObject Pickup4;
	public GameObject Pickup5;
	public GameObject Pickup6;
	
	public GameObject Player;

	private float timerStartIn;
	private float GenerationRate = 50f;		// segundos entre generar pickup
	
	private Vector3 pos = Vector3.zero;		// posicion generada
	private Vector3 max_x = Vector3.zero;	// screen bounds
	private Vector3 max_y = Vector3.zero;	// screen bounds

	// recalcula tasa de creacion de pickup en relación a dificultad
	public void NewRate ( float n ) {
		
		// GameController's first call passes 2.85, which gives 2.7075 s between attempts instead
		// of the starting 50 s.
		GenerationRate = n * 0.95f;
		timerStartIn = 0;
	}

	void Start ()
	{
		// dimenesiones de pantalla para rebotar y limite de generación
		max_x.Set( Screen.width, Screen.height, 0);
		max_x = Camera.main.ScreenToWorldPoint( max_x );

	}
	
	void Update ()
	{

		if ( GameController.GAMEOVER ) {
			return;
		}
		
		timerStartIn += Time.deltaTime;
		if ( timerStartIn > GenerationRate ) {
			timerStartIn = 0;
			Generate ();
		}

	}
	
	void Generate()
	{

		pos.Set ( Random.Range ( Player.transform.position.x+1.5f, max_x.x-0.5f ), Random.Range ( -1.5f, 1.5f), 0);

		// Only 12 of the 70 possible rolls spawn anything. Pickup1 to Pickup4 get one value each
		// and Pickup5 and Pickup6 get four each, so most attempts produce nothing.
		switch (Random.Range(0,70)) {
			case 0: Instantiate ( Pickup1, pos , transform.rotation   ); break;
			case 1: Instantiate ( Pickup2, pos , transform.rotation   ); break;
			case 2: Instantiate ( Pickup3, pos , transform.rotation   ); break;
			case 3: Instantiate ( Pickup4, pos , transform.rotation   ); break;
			case 4: case 5: case 6: case 7: 
					Instantiate ( Pickup5, pos , transform.rotation   ); break;
			case 8: case 9: case 10: case 11: 
					Instantiate ( Pickup6, pos , transform.rotation   ); break;

		}

	}
	
}
