using UnityEngine;

/// <summary>
/// Moves its enemy left at its current speed; OilController switches it to the slow speed and back.
/// </summary>
public class EnemySpeedController : MonoBehaviour {

	public float OldSpeed = 1.5f;		// velocidad normal
	public float NewSpeed = 0.5f;		// velocidad dentro del aceite

	private float Speed;

	void Awake () {
		Speed = OldSpeed;
	}

	void Update () {
		transform.position = transform.position - new Vector3( Speed * Time.deltaTime, 0, 0 );
	}

	public void SetNewSpeed () {
		Speed = NewSpeed;
	}

	public void SetOldSpeed () {
		Speed = OldSpeed;
	}
}
