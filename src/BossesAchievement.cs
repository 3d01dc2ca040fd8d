/*
 * Unlocks the achievement chosen by Boss (1, 2 or 3). Other values unlock nothing, and an
 * exception from the unlock call is swallowed.
 */
using UnityEngine;
using System;

public class BossesAchievement : MonoBehaviour {
	
	public int Boss;
	
	public void showAchievement() {
		switch(Boss) {
		case 1:
			try {
				GameManagerData.getInstance().unlockAchievementMetalKnight();
			}catch(Exception){
				
			}
			break;
		case 2:
			try {
				GameManagerData.getInstance().unlockAchievementSpectralKnight();
			}catch(Exception){
				
			}
			break;
		case 3:
			try {
				GameManagerData.getInstance().unlockAchievementDarkKnight();
			}catch(Exception){
				
			}
			break;
		}
	}
}
