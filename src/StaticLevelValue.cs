/*
 * Per-level record of freed prisoners, registered with ExecutorSingleton in Start and again from
 * FixedUpdate whenever the singleton's reference is empty. If no target player exists, Start
 * spawns DontDestroyPrefab. Otherwise it resets the existing player to the origin with zero
 * velocity and shows its TCKCANVAS; any exception there is swallowed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StaticLevelValue : MonoBehaviour {

	private GameObject PLAYER;
	public GameObject DEBUG_PLAYER;
	public bool prisoners1;
	public bool prisoners2;
	public bool prisoners3;

	private int scene;
	private int finalScene;

	public int levelCoinsEarned;
	public int levelEnemyKilled;
	
	[SerializeField]
	public GameObject DontDestroyPrefab;
	void Start () {
		scene=SceneManager.GetActiveScene().buildIndex;
		// WORLDS is indexed by build index minus one; for example, scene 3 writes to WORLDS[2].
		finalScene=scene-1;

		CalveLin.ExecutorSingleton.Instance.setStaticLevelValue(this);
		
		try{
			PLAYER=CalveLin.ExecutorSingleton.Instance.TARGET;
			if(PLAYER==null){
				
				Instantiate (DontDestroyPrefab, transform.position, transform.rotation);
			}else{
				
				Vector3 pos=new Vector3(0f,0f,0f);
				PLAYER.transform.position=pos;
				PLAYER.GetComponent<Rigidbody2D>().velocity=new Vector2(0f,0f);
				PLAYER.GetComponent<ControllerPlayer2D>().TCKCANVAS.gameObject.SetActive(true);
			}	
		}
		catch(System.Exception ex){
		
		}
		
		

		
	}

	public void onFreePrisoners(int prison){
		// Only prison numbers 0 to 2 set a flag; other values are ignored.
		switch(prison){
		case 0:
			prisoners1=true;
			break;
		case 1:
			prisoners2=true;
			break;
		case 2:
			prisoners3=true;
			break;
		}
	}
	/// <summary>
	/// Flags are only ever set to true here, so a prison already saved as freed stays freed.
	/// </summary>
	public void saveDataPrisoners(){
		if(prisoners1){
			DataGameNinjaKnight.Instance.WORLDS[finalScene].prison1=true; 
		}
		if(prisoners2){
			DataGameNinjaKnight.Instance.WORLDS[finalScene].prison2=true; 
		}
		if(prisoners3){
			DataGameNinjaKnight.Instance.WORLDS[finalScene].prison3=true; 
		}
	}

	void FixedUpdate(){
		if(CalveLin.ExecutorSingleton.Instance.mStaticLevelValue==null){
			CalveLin.ExecutorSingleton.Instance.setStaticLevelValue(this);
		}
	}
}
