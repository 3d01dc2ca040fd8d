/*
 * Fills the level-select buttons for one world. World 0 maps to levels 0-9, world 1 to 10-19, and
 * any other value to 20-29. Levels up to the saved Level are unlocked, numbered, wired to load
 * their scene and marked with prison icons. getList registers this controller with
 * ExecutorSingleton and builds the page only once, while updateControllerWorldData rebuilds it for
 * the remembered world.
 */
using CalveLin;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ControllerWorldData : MonoBehaviour
{
    public Button[] buttons;

    public int LEVEL;

    public Sprite locked;
    public Sprite unLocked;
    public Sprite actualUnLocked;
    public Sprite BossLocked;
    public Sprite BossunLocked;

    bool loaded = false;
    int myWorld;
    Text txt;

    public void updateControllerWorldData()
    {
        initList(myWorld);
        loaded = true;
    }

    public void getList(int world)
    {

        ExecutorSingleton.Instance.setControllerWorldData(this);

        myWorld = world;

        if (!loaded)
        {
            loaded = true;
            initList(world);
        }
    }

    public void initList(int world)
    {
        LEVEL = DataGameNinjaKnight.Instance.Level;
        // WORLDS is indexed by the global level j, so it needs an entry for each unlocked non-boss
        // level.
        List<LevelInWorld> _WORLDS = DataGameNinjaKnight.Instance.WORLDS;

		// element is the button index: it stays 0 for the first level and then rises by one, so it
		// always equals j - minLevel.
		int maxLevel =0;
		int minLevel =0;
		int element=0;
		bool first = true;

		if (world == 0)
        {
			maxLevel = 9; // 10
            minLevel = 0;
        }
		else if (world == 1)
        {
			maxLevel =19; // 20
            minLevel = 10;
        }
        else
        {
			maxLevel =29; //30
            minLevel = 20;
        }

		for(int j = minLevel; j <= maxLevel; j++)
        {
			if(!first)
            {
				element++;
			}
			else
            {
				first = false;
			}

			// Example: LEVEL 12 in world 1 unlocks j 10, 11 and 12, labeled 1, 2 and 3, and j 12
			// gets actualUnLocked. Higher levels keep whatever sprite they already had.
			if(LEVEL + 1 > j)
            {
                //IF CAN SEE NEXT BUTTON

				buttons [element].GetComponent<Image> ().sprite = unLocked;

				txt = buttons [element].GetComponentInChildren<Text> ();
				if (txt != null)
                {
					txt.enabled = true;
					txt.text = (element + 1).ToString();
				}
				// AddListener replaces the button's listener, so a rebuild leaves one click handler.
				AddListener (buttons[element], j);

				// The world's last level is the boss: it gets BossunLocked, skips the prison icons
				// and ends the loop.
				if (j != maxLevel)
                {
					if (_WORLDS [j].prison1)
                    {
						// GetComponentsInChildren lists the button's own Image first, so indices 1
						// to 3 are the prison icons and each button needs at least four Images.
						buttons [element].GetComponentsInChildren<Image> () [1].enabled = true;
					}

					if (_WORLDS [j].prison2)
                    {
						buttons [element].GetComponentsInChildren<Image> () [2].enabled = true;
					}

					if (_WORLDS [j].prison3)
                    {
						buttons [element].GetComponentsInChildren<Image> () [3].enabled = true;
					}
					
					if (j == LEVEL)
                    {
						buttons[element].GetComponent<Image>().sprite = actualUnLocked;				
					}
				}
				else
                {
					buttons [element].GetComponent<Image> ().sprite = BossunLocked;
					break;
				}
			}
		}
    }

    public void AddListener(Button b, int value)
    {
        // Level j loads build scene j + 1, so level 0 loads scene 1.
        value++;
        b.onClick.RemoveAllListeners();
        b.onClick.AddListener(() => loadScene(value));
    }

    public void loadScene(int value)
    {
        // Indexes past the last scene in the build are ignored; only scene 1 passes true to
        // onProgress.
        int scenes = SceneManager.sceneCountInBuildSettings - 1;
        if (value <= scenes)
        {
            if (value == 1)
            {
                ExecutorSingleton.Instance.loadingSCRIPT.onProgress(value, true);
            }
            else
            {                
				ExecutorSingleton.Instance.loadingSCRIPT.onProgress(value, false);
            }
        }
    }
}
