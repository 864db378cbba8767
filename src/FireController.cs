using UnityEngine;

public class FireController : MonoBehaviour {

	/// <summary>
	/// Each value picks which ammo counter Fire decrements; SIMPLE spends none.
	/// </summary>
	public enum SHOOTTYPE {SIMPLE = 0, SIMPLETRIPLE = 1, CANNON = 2 };

	public SHOOTTYPE ShootType;

	public GameObject muzzle;
	public GameObject projectile;
	public GameObject FX;
	public float FireRate = 0.25f;

	/// <summary>
	/// Seconds left until the next shot; Shoot counts it down only while held.
	/// </summary>
	private float time_2_create_shoot; // tiempo restante para crear nuevo disparo

	public float StartIn;				// triple shot on simple shot - delay time
	private float timerStartIn;
	private bool bStarted = true;

	// Use this for initialization
	void Start () 
	{

		// The triple shot stays idle until StartIn seconds of held fire have passed.
		if (ShootType == SHOOTTYPE.SIMPLETRIPLE) {
			bStarted = false;		// inactivo de inicio, se activa a gusto
		}

	}


	// Update is called once per frame
	void Update () {

		// modo cannon y triple
		if ( FX.activeInHierarchy ) {
			// The effect object is hidden once its particle system stops, so Fire can reactivate
			// it next time.
			if ( FX.GetComponent<ParticleSystem>().isStopped ) {
				FX.SetActive(false);
			}
		}

	}


	/// <summary>
	/// Called when the touch ends, so each burst starts fresh: a simple shot fires on the first
	/// frame, the triple one waits StartIn and then FireRate.
	/// </summary>
	public void Restart() {

		if (ShootType == SHOOTTYPE.SIMPLETRIPLE) {
			bStarted = false;			// inactivo de inicio, se activa a gusto
			timerStartIn = 0;
			time_2_create_shoot = FireRate;
		} else {
			bStarted = true;
			timerStartIn = 0;
			time_2_create_shoot = 0;
		}

	}

	/// <summary>
	/// Must be called every frame the fire is held, because the timers advance by Time.deltaTime
	/// only here.
	/// </summary>
	public void Shoot() {

		if ( bStarted) 
		{
			// dispara con intervalo FireRate
			time_2_create_shoot -= Time.deltaTime;
			
			if ( time_2_create_shoot <= 0) {
				time_2_create_shoot = FireRate;
				Fire ();
			}	
		} 
		else 
		{
			// temporizador para activacion de disparo
			timerStartIn+= Time.deltaTime;
			if ( timerStartIn > StartIn ) {
				timerStartIn = 0;
				bStarted = true;
			}
		}
	}

	private void Fire() {

		// decrementa munición
		if (ShootType == SHOOTTYPE.CANNON) {
			// Ammo is spent per shot; at zero GameController switches the player back to the first
			// weapon.
			GameController.Instance.IncAmmo_W3(-1);
		}
		else if (ShootType == SHOOTTYPE.SIMPLETRIPLE) {
			GameController.Instance.IncAmmo_W2(-1);
		}

		Instantiate ( projectile, muzzle.transform.position, muzzle.transform.rotation );	// crea objeto disparo

		FX.SetActive(true);
		FX.GetComponent<ParticleSystem>().Play ();
	}

}
