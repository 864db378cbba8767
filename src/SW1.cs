/*
 * Activates four explosion child objects one after another, at timer1 through timer4 seconds after
 * Start. With the defaults, that is 0, 0.25, 0.5 and 0.75 s.
 */
using UnityEngine;

public class SW1 : MonoBehaviour {

	public GameObject Explosion1;
	public GameObject Explosion2;
	public GameObject Explosion3;
	public GameObject Explosion4;

	public float timer1;
	public float timer2 = 0.25f;
	public float timer3 = 0.5f;
	public float timer4 = 0.75f;

	void Start () {
		Invoke ( "Explosion_1", timer1);
		Invoke ( "Explosion_2", timer2);
		Invoke ( "Explosion_3", timer3);
		Invoke ( "Explosion_4", timer4);
	}

	void Explosion_1() {
		Explosion1.SetActive(true);
	}
	void Explosion_2() {
		Explosion2.SetActive(true);
	}
	void Explosion_3() {
		Explosion3.SetActive(true);
	}
	void Explosion_4() {
		Explosion4.SetActive(true);
	}


}
