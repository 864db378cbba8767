/*
 * Tracks an object's energy; every change goes through the Energy setter, which scores an Enemy or
 * Pickup once, starts destruction at zero, otherwise updates the energy bar, and reports a Goal's
 * energy to parent handlers of CheckEnergy.
 */
using UnityEngine;

public class EnergyController : MonoBehaviour {

	public GameObject EnergyBarFront;
	public float _Energy = 100f;
		
	public float Energy {
		get {
			return _Energy;		
		}
		set {
			// Only the hit that crosses zero scores; later hits before destruction do not.
			bool wasAlive = _Energy > 0;
			_Energy = value;
			if ( _Energy <= 0 ) 
			{
				if ( wasAlive && (gameObject.tag == "Enemy" || gameObject.name == "Pickup")) {
					GameController.Instance.IncScore ( GetComponent<Score>().ScoreValue );
				}
				
				// A Goal enables its Destruction component 0.75 s later, while any other object
				// enables it at once.
				if ( tag == "Goal") {
					Invoke ( "EnableDestruction", 0.75f);
				} else {
					GetComponent<Destruction>().enabled = true;				
				}

			} else {
				if (EnergyBarFront != null ) {
					EnergyBarFront.GetComponent<EnergyBarController>().SetValue(_Energy);	
				}			
			}

			if ( tag == "Goal") {
				SendMessageUpwards( "CheckEnergy", _Energy);
			}

		}
	}

	private void EnableDestruction() {
		GetComponent<Destruction>().enabled = true;		
	}

	public void ApplyDamage(float n) {
		Energy-=n;
	}

}
