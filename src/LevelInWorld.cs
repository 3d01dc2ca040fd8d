using System;
using UnityEngine;


//save the bool states of BEING2D of each level
[System.Serializable]
public class LevelInWorld {

	//being2D para cada level
	public bool prison1,prison2,prison3,Boss;

	/// <summary>
	/// All four flags start false.
	/// </summary>
	public LevelInWorld() {}




	public override string ToString (){
		return string.Format ("prison1 = " + prison1 + "; prison2 = " + prison2 + "; prison3 = " + prison3 + "; Boss = " + Boss);
	}



}//end class
