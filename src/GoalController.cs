/*
 * Breaks down a base's protective barrier as its energy falls and plays a staged explosion at the
 * end. Start stores the starting energy as the maximum. EnergyController then calls CheckEnergy
 * through SendMessageUpwards on each change, which destroys one barrier piece per threshold
 * crossed and fades the base sprite. When the object is destroyed with no energy left, it tells
 * the UI that the goal was destroyed.
 */
using UnityEngine;

public class GoalController : MonoBehaviour {

	public GameObject Base;
	public GameObject Goal1;
	public GameObject Goal2;
	public GameObject Goal3;
	public GameObject Goal4;
	public GameObject Goal5;
	public GameObject FXTotalDestruction;
	public Transform Exp1;
	public Transform Exp2;
	public Transform Exp3;
	public Transform Exp4;
	public Transform Exp5;
	public Transform Exp6;

	private float MaxEnergy;
	private Color newcolor;

	public GameObject UI;

	void Awake() {
		UI = GameObject.Find ( "UI" );
	}

	void Start ( ) {

		// This must be read before any damage, because every threshold is a fraction of it. With
		// 100 energy, Goal1 breaks below 95 and Goal3 below 80.
		MaxEnergy = GetComponent<EnergyController>().Energy;
	}

	// si baja la energía de la base principal actualiza el estado visual de la barrera protectora
	void CheckEnergy( float currentEnergy ) {

		Debug.Log ( currentEnergy );
		// Thresholds are tested from the lowest upward, so one call enables at most one piece's
		// Destruction. Once a piece compares equal to null, the next higher threshold is tried
		// instead. With a maximum of 100 and energy of 30, Goal4 needs less than 20, so if Goal2
		// is still present it breaks at below 40.
		if ( Goal4 != null && currentEnergy < (MaxEnergy*0.20f) ) {
			Goal4.GetComponent<Destruction>().enabled = true;
			newcolor = Base.GetComponent<SpriteRenderer>().color;
			newcolor.a = 0.2f;			
			Base.GetComponent<SpriteRenderer>().color = newcolor;			
		} 
		else if ( Goal2 != null && currentEnergy < (MaxEnergy*0.4f) ) {
			Goal2.GetComponent<Destruction>().enabled = true;
			newcolor = Base.GetComponent<SpriteRenderer>().color;
			newcolor.a = 0.4f;			
			Base.GetComponent<SpriteRenderer>().color = newcolor;	

		}
		else if ( Goal5 != null && currentEnergy < (MaxEnergy*0.6f) ) {
			Goal5.GetComponent<Destruction>().enabled = true;		
			newcolor = Base.GetComponent<SpriteRenderer>().color;
			newcolor.a = 0.6f;			
			Base.GetComponent<SpriteRenderer>().color = newcolor;	

		}
		else if ( Goal3 != null && currentEnergy < (MaxEnergy*0.8f) ) {
			Goal3.GetComponent<Destruction>().enabled = true;	
			newcolor = Base.GetComponent<SpriteRenderer>().color;
			newcolor.a = 0.8f;			
			Base.GetComponent<SpriteRenderer>().color = newcolor;	
		}
		else if ( Goal1 != null && currentEnergy < (MaxEnergy*0.95f) ) {
			Goal1.GetComponent<Destruction>().enabled = true;		
			newcolor = Base.GetComponent<SpriteRenderer>().color;
			newcolor.a = 0.95f;			
			Base.GetComponent<SpriteRenderer>().color = newcolor;	
		}

		// efecto de muerte
		if ( currentEnergy <= 1) {
			Invoke("E1", 0);
			Invoke("E2", 0.15f);
			Invoke("E3",0.25f);
			Invoke("E4",0.4f);
			Invoke("E5",0.6f);
			Invoke("E6",0.8f);
			newcolor = Base.GetComponent<SpriteRenderer>().color;
			newcolor.a = 0f;			
			Base.GetComponent<SpriteRenderer>().color = newcolor;	
		}


	}

	void E1() { Instantiate (	FXTotalDestruction, Exp1.position, Exp1.rotation ); }
	void E2() { Instantiate (	FXTotalDestruction, Exp2.position, Exp2.rotation ); }
	void E3() { Instantiate (	FXTotalDestruction, Exp3.position, Exp3.rotation ); }
	void E4() { Instantiate (	FXTotalDestruction, Exp4.position, Exp4.rotation ); }
	void E5() { Instantiate (	FXTotalDestruction, Exp5.position, Exp5.rotation ); }
	void E6() { Instantiate (	FXTotalDestruction, Exp6.position, Exp6.rotation ); }

	// game over - invoca a la UI para mostrar menú de opciones (reanudar, salir, reiniciar)
	void OnDestroy () {

		if ( GetComponent<EnergyController>().Energy <= 0 ) {
			Debug.Log ( "GAME OVER - GOAL DESTROYED" );
			if ( UI != null) {
				UI.GetComponent<UIGameActions>().GoalDestroyed(); 
			}
		}

	}

}
