/*
 * Holds the points EnergyController adds to the score when this object's energy first reaches
 * zero.
 */
using UnityEngine;

public class Score : MonoBehaviour {

	public int ScoreValue = 100;	

}
