using UnityEngine;

public class EnemyGenerator : MonoBehaviour {

	public GameObject Enemy1;					// GameObject creado
	public GameObject Enemy2;					// GameObject creado
	public GameObject Enemy3;					// GameObject creado
	public GameObject Enemy4;					// GameObject creado
	public GameObject Enemy5;					// GameObject creado
	public GameObject Enemy6;					// GameObject creado
	public GameObject Enemy7;					// GameObject creado
	public GameObject Enemy8;					// GameObject creado
	public GameObject Enemy9;					// GameObject creado
	public GameObject Enemy10;					// GameObject creado
	public GameObject Enemy11;					// GameObject creado
	public GameObject Enemy12;					// GameObject creado
	public GameObject Enemy13;					// GameObject creado
	public GameObject Enemy14;					// GameObject creado
	public GameObject Enemy15;					// GameObject creado
	public GameObject Enemy16;					// GameObject creado
	public GameObject Enemy17;					// GameObject creado
	public GameObject Enemy18;					// GameObject creado
	public GameObject Enemy19;					// GameObject creado
	public GameObject Enemy20;					// GameObject creado
	public GameObject Enemy21;					// GameObject creado
	public GameObject Enemy22;					// GameObject creado
	public GameObject Enemy23;					// GameObject creado
	public GameObject Enemy24;					// GameObject creado
	public GameObject Enemy25;					// GameObject creado
	public GameObject Enemy26;					// GameObject creado
	public GameObject Enemy27;					// GameObject creado
	public GameObject Enemy28;					// GameObject creado
	public GameObject Enemy29;					// GameObject creado
	public GameObject Enemy30;					// GameObject creado
	public GameObject Enemy31;					// GameObject creado
	public GameObject Enemy32;					// GameObject creado
	public GameObject Enemy33;					// GameObject creado
	public GameObject Enemy34;					// GameObject creado
	
	private float timer_Create;	// veces entre creación de enemigos
	private float timerStartIn;

	private Vector3 max_x = Vector3.zero;	// screen bounds
	/// <summary>
	/// The enemy rate starts at 3 s, matching GameController's starting Level until the first
	/// NewRate call.
	/// </summary>
	private float Level = 3.0f;
	private Vector3 pos = Vector3.zero;		// posicion generada

	// recalcula tasa de creacion de enemigos en relación a dificultad
	public void NewRate ( float n ) {
		
		// Restarting the timer makes the next spawn a full interval away.
		timer_Create = n;
		timerStartIn = 0;
	}

	
	void Start ()
	{

		timer_Create = Level;
		timerStartIn = 0;

		// dimenesiones de pantalla para rebotar
		max_x.Set( Screen.width, Screen.height, 0);
		max_x = Camera.main.ScreenToWorldPoint( max_x );

	}
	
	
	void Update ()
	{

		if ( GameController.GAMEOVER ) {
			return;
		}

		timerStartIn += Time.deltaTime;
		if ( timerStartIn > timer_Create ) {
			timerStartIn = 0;
			CreateEnemy ();
		}

	}
	
	
	void CreateEnemy()
	{

		// Random.Range excludes 34, so each of the 34 prefabs has an equal chance; adding a prefab
		// means raising the bound and adding a case.
		switch (Random.Range (0, 34)) {
		case 0: Instantiate (Enemy1, calcularPosicion(), transform.rotation); break;
		case 1: Instantiate (Enemy2, calcularPosicion(), transform.rotation); break;
		case 2: Instantiate (Enemy3, calcularPosicion(), transform.rotation); break;
		case 3: Instantiate (Enemy4, calcularPosicion(), transform.rotation); break;
		case 4: Instantiate (Enemy5, calcularPosicion(), transform.rotation); break;
		case 5: Instantiate (Enemy6, calcularPosicion(), transform.rotation); break;
		case 6: Instantiate (Enemy7, calcularPosicion(), transform.rotation); break;
		case 7: Instantiate (Enemy8, calcularPosicion(), transform.rotation); break;
		case 8: Instantiate (Enemy9, calcularPosicion(), transform.rotation); break;
		case 9: Instantiate (Enemy10, calcularPosicion(), transform.rotation); break;
		case 10: Instantiate (Enemy11, calcularPosicion(), transform.rotation); break;
		case 11: Instantiate (Enemy12, calcularPosicion(), transform.rotation); break;
		case 12: Instantiate (Enemy13, calcularPosicion(), transform.rotation); break;
		case 13: Instantiate (Enemy14, calcularPosicion(), transform.rotation); break;
		case 14: Instantiate (Enemy15, calcularPosicion(), transform.rotation); break;
		case 15: Instantiate (Enemy16, calcularPosicion(), transform.rotation); break;
		case 16: Instantiate (Enemy17, calcularPosicion(), transform.rotation); break;
		case 17: Instantiate (Enemy18, calcularPosicion(), transform.rotation); break;
		case 18: Instantiate (Enemy19, calcularPosicion(), transform.rotation); break;
		case 19: Instantiate (Enemy20, calcularPosicion(), transform.rotation); break;
		case 20: Instantiate (Enemy21, calcularPosicion(), transform.rotation); break;
		case 21: Instantiate (Enemy22, calcularPosicion(), transform.rotation); break;
		case 22: Instantiate (Enemy23, calcularPosicion(), transform.rotation); break;
		case 23: Instantiate (Enemy24, calcularPosicion(), transform.rotation); break;
		case 24: Instantiate (Enemy25, calcularPosicion(), transform.rotation); break;
		case 25: Instantiate (Enemy26, calcularPosicion(), transform.rotation); break;
		case 26: Instantiate (Enemy27, calcularPosicion(), transform.rotation); break;
		case 27: Instantiate (Enemy28, calcularPosicion(), transform.rotation); break;
		case 28: Instantiate (Enemy29, calcularPosicion(), transform.rotation); break;
		case 29: Instantiate (Enemy30, calcularPosicion(), transform.rotation); break;
		case 30: Instantiate (Enemy31, calcularPosicion(), transform.rotation); break;
		case 31: Instantiate (Enemy32, calcularPosicion(), transform.rotation); break;
		case 32: Instantiate (Enemy33, calcularPosicion(), transform.rotation); break;
		case 33: Instantiate (Enemy34, calcularPosicion(), transform.rotation); break;
		} 

	}
	
	Vector3 calcularPosicion() {

		float y_pos;
		
		// X is 80% of the right world bound, e.g. 4.0 when the bound is 5.0.
		pos.x = max_x.x - max_x.x*0.2f;	// crear a izquierda en pantalla
		y_pos = Random.Range (-0.5f, 0.5f); // margem superior e inferior en relação à tela
		
		// Only the sign of the roll matters, so enemies always spawn at the top or bottom edge.
		if (y_pos > 0) {
			pos.y = max_x.y;
		} else {
			pos.y = -max_x.y;
		}
		
		pos.z = 0;
		
		return pos;
	}
	
}
