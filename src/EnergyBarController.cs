using UnityEngine;

/// <summary>
/// Shows energy as the bar's fill: its x scale is energy over MaxValue.
/// </summary>
public class EnergyBarController : MonoBehaviour {

	public float MaxValue = 100f;		// energía con la barra llena

	public void SetValue ( float value ) {
		Vector3 scale = transform.localScale;
		scale.x = value / MaxValue;
		transform.localScale = scale;
	}
}
