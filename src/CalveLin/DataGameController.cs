/*
 * Builds and migrates the saved game data held on a DataGameNinjaKnight object.
 * createFirstFileJSON fills a new save with a fresh market and level list, grants and equips the
 * first six market entries, then notifies the listener; readData only raises that same notice.
 * updateWorldsAndDataInNewVersion parses a saved JSON string and, only when its worlds use the
 * older keyed layout, rebuilds worlds and market, writes the converted JSON back to a file and
 * hands the results to the listener through onUpdateReader.
 */
using CalveLin;
using SimpleJSON;
using System.Collections.Generic;

using UnityEngine;

namespace CalveLin
{
    public class DataGameController
    {

        /// <summary>
        /// The market must hold at least six entries, because indices 0 to 5 are read directly, and
        /// index k is tied to one slot in the order helm, armour, hands, shoes, weapons, tomb, so
        /// reordering CreateMarketDataObjects changes which item is equipped where.
        /// </summary>
        public static void createFirstFileJSON(DataGameNinjaKnight DG, DataReaderInterface mDataReaderInterface)
        {
        
            DG.MARKET = SecureDataMarket.CreateMarketDataObjects();
            DG.WORLDS = WorldLevelsController.getFirstDataLevelsObjects();
            DG.VERSION_APP = 1f;
            // Entries are taken from DataGameNinjaKnight.Instance.MARKET; when DG is that instance
            // these are the objects created above, and the same objects are then added to ITEMS
            // and equipped.
            DataGameNinjaKnight.Instance.MARKET[0].STATE = true;
            DataGameNinjaKnight.Instance.MARKET[1].STATE = true;
            DataGameNinjaKnight.Instance.MARKET[2].STATE = true;
            DataGameNinjaKnight.Instance.MARKET[3].STATE = true;
            DataGameNinjaKnight.Instance.MARKET[4].STATE = true;
            DataGameNinjaKnight.Instance.MARKET[5].STATE = true;
            DG.ITEMS = new List<ItemSet>();
            DG.ITEMS.Add(DataGameNinjaKnight.Instance.MARKET[0]);
            DG.ITEMS.Add(DataGameNinjaKnight.Instance.MARKET[1]);
            DG.ITEMS.Add(DataGameNinjaKnight.Instance.MARKET[2]);
            DG.ITEMS.Add(DataGameNinjaKnight.Instance.MARKET[3]);
            DG.ITEMS.Add(DataGameNinjaKnight.Instance.MARKET[4]);
            DG.ITEMS.Add(DataGameNinjaKnight.Instance.MARKET[5]);

            PlayerPerson.Instance.addHelm(DataGameNinjaKnight.Instance.MARKET[0]);
            PlayerPerson.Instance.addArmour(DataGameNinjaKnight.Instance.MARKET[1]);
            PlayerPerson.Instance.addHands(DataGameNinjaKnight.Instance.MARKET[2]);
            PlayerPerson.Instance.addShoes(DataGameNinjaKnight.Instance.MARKET[3]);
            PlayerPerson.Instance.addWeapons(DataGameNinjaKnight.Instance.MARKET[4]);
            PlayerPerson.Instance.addTomb(DataGameNinjaKnight.Instance.MARKET[5]);

            // The listener is optional; with null the data is still built but nobody is notified.
            if (mDataReaderInterface != null)
            {
                mDataReaderInterface.onDataReader();
            }
        }

        /// <summary>
        /// Does no reading itself: DG is left as it is and the only effect is the onDataReader call
        /// when a listener is given.
        /// </summary>
        public static void readData(DataGameNinjaKnight DG, DataReaderInterface mDataReaderInterface)
        {
            if (mDataReaderInterface != null)
            {
                mDataReaderInterface.onDataReader();
            }
        }

        /// <summary>
        /// Returns true only after converting an old-layout save; otherwise it returns false and
        /// neither DG nor the file is touched. On the conversion path onUpdateReader is called
        /// without a null check, so a listener must be passed whenever conversion can happen.
        /// </summary>
        public static bool updateWorldsAndDataInNewVersion(DataGameNinjaKnight DG,string dataGame, DataReaderInterface mDataReaderInterface)
        {
            JSONNode N = JSONNode.Parse(dataGame);

            JSONArray worlds = N["WORLDS"].AsArray;

            JSONClass firstLevel = worlds[0].AsObject;

            bool isOldLayout = false;

            // A first world object carrying a key named "1" marks the old layout; the scan stops
            // at that key.
            foreach (string levelData in firstLevel.keys)
            {
                if (levelData.Equals("1"))
                {
                    isOldLayout = true;
                    break;
                }
            }

            if (isOldLayout)
            {
                JSONArray arrayWorldLevel = new JSONArray();
                List<LevelInWorld> levels = new List<LevelInWorld>();

                for (int c = 0; c < worlds.Count; c++)
                {
                    JSONClass world = new JSONClass();

                    LevelInWorld level = new LevelInWorld();

                    // Indices 9, 19 and 29 are boss worlds and keep only their first value, as
                    // Boss; every other world maps its first three values by position to prison1
                    // to prison3, so values true, false, true become prison1 true, prison2 false,
                    // prison3 true.
                    if (c == 9 || c == 19 || c == 29)
                    {
                        world.Add("Boss", worlds[c][0].Value);
                        level.Boss = worlds[c][0].AsBool;
                    }
                    else
                    {
                        world.Add("prison1", worlds[c][0].Value);
                        world.Add("prison2", worlds[c][1].Value);
                        world.Add("prison3", worlds[c][2].Value);
                        level.prison1 = worlds[c][0].AsBool;
                        level.prison2 = worlds[c][1].AsBool;
                        level.prison3 = worlds[c][2].AsBool;
                    }

                    arrayWorldLevel.Add(world);

                    levels.Add(level);
                }

                DG.WORLDS = levels;

                // Only WORLDS in N is replaced; MARKET stays as parsed, so the written file keeps
                // the original market JSON while DG.MARKET gets the rebuilt list.
                N["WORLDS"] = arrayWorldLevel;
                    
                JSONArray items = N["MARKET"].AsArray;

                List<ItemSet> updatedItemMarket = new List<ItemSet>();

                for (int c = 0; c < items.Count; c++)
                {
                    ItemSet itemSet = new ItemSet();

                    // Type 7 entries read Damage, damagePW, Hurt, isHeavy and POWER and get HP and
                    // Defense forced to 0; other types read HP and Defense and leave those combat
                    // fields at a new ItemSet's values.
                    if (items[c]["Type"].AsInt.Equals(7))
                    {
                        itemSet.blockLevel = items[c]["blockLevel"].AsInt;
                        itemSet.Damage = items[c]["Damage"].AsInt;
                        itemSet.damagePW = items[c]["damagePW"].AsInt;
                        itemSet.Description = items[c]["Description"].Value;
                        itemSet.Hurt = items[c]["Hurt"].AsInt;
                        itemSet.ID_Item = items[c]["ID_Item"].Value;
                        itemSet.isHeavy = items[c]["isHeavy"].AsInt;
                        itemSet.Mass = items[c]["Mass"].AsFloat;
                        itemSet.Name = items[c]["Name"].Value;
                        itemSet.POWER = items[c]["POWER"].AsInt;

                        if (items[c]["Price"].Value.Equals("Acquired")|| items[c]["Price"].AsInt.Equals(0))
                        {
                            itemSet.Price = items[c]["Price"].AsFloat;
                        }
                        else
                       {
                           itemSet.Price = items[c]["Price"].AsFloat;
                        }
                      
                        // STATE becomes true only for an integer value of 1; any other value gives
                        // false.
                        if (items[c]["STATE"].AsInt.Equals(1))
                        {
                            itemSet.STATE = true;
                        }
                        else
                        {
                            itemSet.STATE = false;
                        }
                        itemSet.Type = items[c]["Type"].AsInt;

                        itemSet.HP = 0;
                        itemSet.Defense = 0;
                    }
                    else
                    {
                        itemSet.blockLevel = items[c]["blockLevel"].AsInt;
                        itemSet.HP = items[c]["HP"].AsFloat;
                        itemSet.Defense = items[c]["Defense"].AsFloat;
                        itemSet.Description = items[c]["Description"].Value;
                        itemSet.ID_Item = items[c]["ID_Item"].Value;
                        itemSet.Mass = items[c]["Mass"].AsFloat;
                        itemSet.Name = items[c]["Name"].Value;

                      

                        if (items[c]["Price"].Value.Equals("Acquired") || items[c]["Price"].AsInt.Equals(0))
                        {
                            itemSet.Price = items[c]["Price"].AsFloat;
                        }
                        else
                        {
                            itemSet.Price = items[c]["Price"].AsFloat;
                        }

                        if (items[c]["STATE"].AsInt.Equals(1))
                        {
                            itemSet.STATE = true;
                        }
                        else
                        {
                            itemSet.STATE = false;
                        }
                        itemSet.Type = items[c]["Type"].AsInt;
                    }

                    updatedItemMarket.Add(itemSet);

                }


                // The list goes to SecureDataMarket before sorting, so the sort orders whatever
                // the list holds after that call.
                SecureDataMarket.addNewObjectsInMarket(updatedItemMarket);

                // Orders by Name with null names first: Sword, null and Axe become null, Axe,
                // Sword.
                updatedItemMarket.Sort(delegate (ItemSet x, ItemSet y)
                {
                    if (x.Name == null && y.Name == null) return 0;
                    else if (x.Name == null) return -1;
                    else if (y.Name == null) return 1;
                    else return x.Name.CompareTo(y.Name);
                });
           

                DG.MARKET = updatedItemMarket;

                GameControllerData.writeStringToFile(N.ToString(), "CHhTR1p4V0jhQUIDEQgBPQ88UNNJKNTqgPSxBLu0A2Q87NjKtnD1L82L3.png");

                mDataReaderInterface.onUpdateReader(levels, updatedItemMarket);
                return true;
            }

            return false;
        }

    }
}
