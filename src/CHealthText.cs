using UnityEngine;

public class CHealthText : MonoBehaviour
{
	public UnityEngine.UI.Scrollbar HealthBar;
	public float Health = 150f;
	private float maxHealth = 150f;
	
	public void Damage(float value)
	{
		// maxHealth is the starting Health, so the bar size starts at 1 and reaches 0 at zero
		// health.
		Health -= value;
		float d = Health / maxHealth * 100;
		HealthBar.size = d / 100;
	}
}
