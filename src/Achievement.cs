/*
 * When enabled, unlocks each achievement whose flag is set. Each unlock has its own try, so an
 * exception skips only that one.
 */
using UnityEngine;
using System;

public class Achievement : MonoBehaviour {

	public bool princess;
	public bool prepareToDie;
	public bool welcomeDead;

	void OnEnable () {
	
		if(princess) {
			try{
				GameManagerData.getInstance().unlockAchievementWinterPrincess();
			}catch(Exception){}
		}
		if(prepareToDie) {
			try{
				GameManagerData.getInstance().unlockAchievementPrepareToDie();
			}catch(Exception){}
		}
		if(welcomeDead) {
			try{
				GameManagerData.getInstance().unlockAchievementWelcomeDead();
			}catch(Exception){}
		}
	}
}
