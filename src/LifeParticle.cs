using UnityEngine;

public class LifeParticle : MonoBehaviour {

	public float TimeDIE_Effect = 5.0f;
	
	
	void Start () {}
	
	
	/// <summary>
	/// Requests destruction after TimeDIE_Effect seconds; -1 keeps the object alive.
	/// </summary>
	void Update () {
		
		//Destroy Effect:
		if(TimeDIE_Effect != -1) {
			Destroy(gameObject,TimeDIE_Effect);
		}
		
	}
	
}//end class
