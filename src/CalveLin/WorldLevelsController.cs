/*
 * Builds the default level-progress data for 30 levels, with static methods and no shared state.
 * getFirstDataLevels and updateDataLevelsFromOldSession produce the same JSON array: most entries
 * map the keys "1", "2" and "3" to the string "false", while every tenth entry instead holds a
 * single boss key. getFirstDataLevelsObjects gives the same defaults as 30 LevelInWorld objects
 * with every flag false.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;

namespace CalveLin
{
	public class WorldLevelsController  
	{
		const string Boss= "Boss";

		const string strFalse="false";

		public WorldLevelsController ()
		{
		}
		
		public static JSONArray getFirstDataLevels()
		{
			
			JSONArray jsonArray  = new JSONArray ();
			// y numbers the boss slots, so it runs from 1 to 3 across the loop.
			int y = 1;
			
			for (int i = 0; i <=29; i++) {
				
				JSONClass jsonLevel = new JSONClass ();
                
				for (int j = 1; j <= 3; j++) {
                    
					jsonLevel.Add (j.ToString (), strFalse);
					
				}
                
				// At i = 9 the entry is {"Boss1":"false"}, at 19 it uses Boss2 and at 29 Boss3.
				// For these indices the three-key jsonLevel built above is dropped.
				if (i == 9 || i == 19 || i == 29) {
                   
                    JSONClass jsonBoss = new JSONClass();

                    jsonBoss.Add(Boss + y.ToString(), strFalse);
					
					y++;
					
					jsonArray.Add (jsonBoss);
                    
				}
				else {
					jsonArray.Add (jsonLevel);
				}
                
			}
			
			return jsonArray;
			
			
		}

        public static JSONArray updateDataLevelsFromOldSession()
        {

            JSONArray jsonArray = new JSONArray();
            int y = 1;

            for (int i = 0; i <= 29; i++)
            {

                JSONClass jsonLevel = new JSONClass();

                for (int j = 1; j <= 3; j++)
                {
                    jsonLevel.Add(j.ToString(), strFalse);

                }

                if (i == 9 || i == 19 || i == 29)
                {
                    JSONClass jsonBoss = new JSONClass();

                    jsonBoss.Add(Boss + y.ToString(), strFalse);

                    y++;

                    jsonArray.Add(jsonBoss);

                }
                else
                {
                    jsonArray.Add(jsonLevel);
                }

            }

            return jsonArray;


        }

		/// <summary>
		/// Unlike the JSON versions, boss slots get no special shape here: each object carries all
		/// three prison flags and a Boss flag.
		/// </summary>
		public static List<LevelInWorld>  getFirstDataLevelsObjects ()
		{
            UnityEngine.Debug.Log("IM HERE....");

            List<LevelInWorld> levels = new List<LevelInWorld>();


			for (int i = 0; i <= 29; i++) {
				LevelInWorld level = new LevelInWorld();
                level.prison1 = false;
                level.prison2 = false;
                level.prison3 = false;
                level.Boss = false;

                levels.Add(level);
				
			}
			
			return levels;
			
			
		}
		



   }
}
