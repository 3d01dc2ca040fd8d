using UnityEngine;

public class CHealthText : MonoBehaviour
{
	public UnityEngine.UI.Scrollbar HealthBar;
	public float Health = 150f;
	private float maxHealth = 100f;
	
	public void Damage(float value)
	{
		// maxHealth is 100 while Health starts at 150, so the bar size starts above 1 and reaches
		// 0 at zero health.
		Health -= value;
		float d = Health / maxHealth * 100;
		HealthBar.size = d / 100;
	}
}
