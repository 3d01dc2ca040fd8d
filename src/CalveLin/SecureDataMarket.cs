/*
 * Builds the shop catalogue as a List of ItemSet rows and edits rows in the shared catalogue held
 * by DataGameNinjaKnight.Instance.MARKET. CreateMarketDataObjects fills a new list, and
 * addNewObjectsInMarket appends a fixed batch to a list the caller passes in. Both send every row
 * through saveObject, so list order is exactly call order. onUpdateITEM reads and writes
 * DataGameNinjaKnight.Instance.MARKET instead of a returned list, so that list must already be
 * filled when it is called. None of these methods checks what a list already holds before adding
 * to it.
 */
using System;
using System.Collections.Generic;

namespace CalveLin
{
	/// <summary>
	/// Holds no fields of its own; the only state it touches outside its arguments is
	/// DataGameNinjaKnight.Instance.MARKET, used by onUpdateITEM.
	/// </summary>
	public static class SecureDataMarket
	{
		/// <summary>
		/// Marks one catalogue row as owned and free. It scans DataGameNinjaKnight.Instance.MARKET
		/// from index 0, and at the first row whose Name equals name it sets STATE to true and
		/// Price to 0, both on that row and on the ITEM argument, so the caller's object and the
		/// shared row end up with the same two values. If no row matches, neither the list nor ITEM
		/// changes and nothing signals the miss.
		/// </summary>
		public static void onUpdateITEM(string name,ItemSet ITEM)
		{
			// Linear search: with the 150 rows CreateMarketDataObjects builds, a name near the end
			// takes up to 150 comparisons.
			for(int i=0;i<DataGameNinjaKnight.Instance.MARKET.Count;i++)
			{
				// For strings, Equals is ordinal and case-sensitive, so "ninja helm" would not
				// match "Ninja Helm". A row whose Name is null throws NullReferenceException here,
				// before any later row is checked.
				if(DataGameNinjaKnight.Instance.MARKET[i].Name.Equals(name))
				{
					// The shared row is written before ITEM, so if ITEM is null the row has
					// already been changed when the NullReferenceException occurs on the next
					// line.
					DataGameNinjaKnight.Instance.MARKET[i].STATE=true;
					ITEM.STATE=true;
					
					// Price is zeroed together with STATE on both objects, so the two fields
					// change as a pair.
					DataGameNinjaKnight.Instance.MARKET[i].Price=0;
					ITEM.Price=0;
					
					// Stops at the first match, so if the list holds two rows with the same Name
					// (for example after addNewObjectsInMarket appends rows already present), only
					// the earlier row is updated.
					break;
				}
			}
		}

		/// <summary>
		/// Single funnel for every row: passes its first fifteen arguments to the ItemSet
		/// constructor in the same order and appends the result to MARKET. Callers use positional
		/// arguments only, so swapping two parameters of the same type in a call (defense and HP
		/// are both float, damage and hurt both int) still compiles but silently changes the data.
		/// A null MARKET makes Add throw after the ItemSet is built.
		/// </summary>
		static void saveObject (int blockLevel, string ID_Item, string name, int type, int damage, int hurt, float mass, string description,int isHeavy,int POWER,int damagePW, float price,string isBought, float defense, float HP, List<ItemSet> MARKET)
		{
			// price is a float parameter, so callers may pass either 6500f or 6500; the int
			// literal converts implicitly with no change in value.
			ItemSet item=new ItemSet(blockLevel,ID_Item,name, type, damage, hurt, mass, description, isHeavy, POWER, damagePW, price, isBought, defense, HP );
			MARKET.Add(item);
		}

		/// <summary>
		/// Appends 30 fixed rows to the caller's list: ten tomb rows Z001_0 to Z010_0, the four
		/// armour rows of the Fallen Ninja, Mercenary Ninja, Mercenary Knight and Fallen Knight
		/// sets, then those four sets' weapons. Every row repeats, argument for argument, a row in
		/// CreateMarketDataObjects. Nothing is checked first, so running it on a list that already
		/// has these rows, including one from CreateMarketDataObjects, leaves two rows per ID_Item,
		/// and each further call adds 30 more.
		/// </summary>
		public static void addNewObjectsInMarket(List<ItemSet> MARKET)
		{
			// Z001_0 is the only row in this batch with price 0 and isBought "1"; the other 29
			// pass a price and "0".
			saveObject(0,"Z001_0","Z001_0",8,0,0,0f,"Normal Tomb",0,0,0,0,"1",0f,0f,MARKET);
			saveObject(0,"Z002_0","Z002_0",8,0,0,0f,"Cross Tomb",0,0,0,2000,"0",0f,0f,MARKET);
			saveObject(0,"Z003_0","Z003_0",8,0,0,0f,"Big Cross Tomb",0,0,0,2500,"0",0f,0f,MARKET);
			saveObject(0,"Z004_0","Z004_0",8,0,0,0f,"Tombstone",0,0,0,3000,"0",0f,0f,MARKET);
			saveObject(0,"Z005_0","Z005_0",8,0,0,0f,"Eagle Tomb",0,0,0,4000,"0",0f,0f,MARKET);
			saveObject(0,"Z006_0","Z006_0",8,0,0,0f,"Sword Tomb",0,0,0,5000,"0",0f,0f,MARKET);
			saveObject(0,"Z007_0","Z007_0",8,0,0,0f,"Knight Tomb",0,0,0,6000,"0",0f,0f,MARKET);
			saveObject(0,"Z008_0","Z008_0",8,0,0,0f,"Katana Tomb",0,0,0,6000,"0",0f,0f,MARKET);
			saveObject(0,"Z009_0","Z009_0",8,0,0,0f,"Samurai Tomb",0,0,0,8000,"0",0f,0f,MARKET);
			saveObject(0,"Z010_0","Z010_0",8,0,0,0f,"Great Sword Tomb",0,0,0,8000,"0",0f,0f,MARKET);

			// Reading one row by position: blockLevel 0, ID_Item FallenNinjaITEM_0, name
			// A008_FallenNinja_7, type 1, damage 0, hurt 0, mass 0.6, description Fallen Ninja
			// Helm, isHeavy 0, POWER 0, damagePW 0, price 8500, isBought "0", defense 1.2, HP 25.
			saveObject(0,"FallenNinjaITEM_0","A008_FallenNinja_7",1,0,0,0.6f,"Fallen Ninja Helm",0,0,0,8500,"0",1.2f,25f,MARKET);
			saveObject(0,"FallenNinjaITEM_1","A008_FallenNinja_0",2,0,0,1.4f,"Fallen Ninja Coat",0,0,0,10000,"0",2.5f,30f,MARKET);
			saveObject(0,"FallenNinjaITEM_2","A008_FallenNinja_4",3,0,0,0.6f,"Fallen Ninja Hands",0,0,0,5500,"0",0.5f,20f,MARKET);
			saveObject(0,"FallenNinjaITEM_3","A008_FallenNinja_2",5,0,0,0.6f,"Fallen Ninja Legs",0,0,0,5500,"0",0.5f,20f,MARKET);

			saveObject(0,"MercenaryNinjaITEM_0","A009_MercenaryNinja_7",1,0,0,0.55f,"Mercenary Ninja Helm",0,0,0,8500,"0",1.2f,25f,MARKET);
			saveObject(0,"MercenaryNinjaITEM_1","A009_MercenaryNinja_0",2,0,0,1.45f,"Mercenary Ninja Coat",0,0,0,10000,"0",2.2f,35f,MARKET);
			saveObject(0,"MercenaryNinjaITEM_2","A009_MercenaryNinja_4",3,0,0,0.6f,"Mercenary Ninja Hands",0,0,0,5500,"0",0.5f,20f,MARKET);
			saveObject(0,"MercenaryNinjaITEM_3","A009_MercenaryNinja_2",5,0,0,0.6f,"Mercenary Ninja Legs",0,0,0,5500,"0",0.5f,20f,MARKET);

			// The knight sets use blockLevel 10 while the two ninja sets above use 0, the same
			// values these sets have in CreateMarketDataObjects.
			saveObject(10,"MercenaryKnightITEM_0","B009_MercenaryKnight_3",1,0,0,2.5f,"Mercenary Helm",0,0,0,10000,"0",2.8f,30f,MARKET);
			saveObject(10,"MercenaryKnightITEM_1","B009_MercenaryKnight_1",2,0,0,3.5f,"Mercenary Armour",0,0,0,12500,"0",6.2f,40f,MARKET);
			saveObject(10,"MercenaryKnightITEM_2","B009_MercenaryKnight_6",3,0,0,2.7f,"Mercenary Hands",0,0,0,6750,"0",2.5f,30f,MARKET);
			saveObject(10,"MercenaryKnightITEM_3","B009_MercenaryKnight_4",5,0,0,2.7f,"Mercenary Legs",0,0,0,6750,"0",2.5f,30f,MARKET);

			saveObject(10,"FallenKnightITEM_0","B010_FallenKnight_3",1,0,0,2.8f,"Fallen Helm",0,0,0,10000,"0",2.5f,35f,MARKET);
			saveObject(10,"FallenKnightITEM_1","B010_FallenKnight_1",2,0,0,3.2f,"Fallen Armour",0,0,0,12500,"0",5.5f,45f,MARKET);
			saveObject(10,"FallenKnightITEM_2","B010_FallenKnight_6",3,0,0,2.5f,"Fallen Hands",0,0,0,6750,"0",2.5f,30f,MARKET);
			saveObject(10,"FallenKnightITEM_3","B010_FallenKnight_4",5,0,0,2.5f,"Fallen Legs",0,0,0,6750,"0",2.5f,30f,MARKET);
			
			
			// Weapon rows use type 7 with non-zero hurt and leave defense and HP at 0; armour rows
			// do the reverse, keeping damage and hurt at 0 and filling HP.
			saveObject(10,"MercenaryKnightITEM_4","B009_MercenaryKnight_8",7,80,2000,4.5f,"Mercenary Sword",2,0,0,35000,"0",0f,0f,MARKET);
			// Differs from Mercenary Sword only in the numbers, with POWER 2 and damagePW 30.
			// Across both builders, POWER 0 always comes with damagePW 0, and every non-zero POWER
			// (1 to 4) comes with a non-zero damagePW.
			saveObject(10,"FallenKnightITEM_4","B010_FallenKnight_8",7,50,1700,4.5f,"Fallen Sword",2,2,30,35000,"0",0f,0f,MARKET);
			
			// Katana rows pass isHeavy 1 where the two swords above pass 2.
			saveObject(0,"MercenaryNinjaITEM_4","A009_MercenaryNinja_6",7,45,1300,2f,"Mercenary Katana",1,0,0,12500,"0",0f,0f,MARKET);
			saveObject(0,"FallenNinjaITEM_4","A008_FallenNinja_6",7,25,1000,2.5f,"Fallen Katana",1,2,20,12500,"0",0f,0f,MARKET);
		}
		
		/// <summary>
		/// Returns a new list with new ItemSet objects on each call, so two calls never share rows.
		/// Order: six starter rows, then 27 armour sets of four rows each, then the 27 weapons in
		/// the same set order, then tombs Z002_0 to Z010_0, 150 rows in all. Each ID_Item appears
		/// once in the result.
		/// </summary>
		public static List<ItemSet> CreateMarketDataObjects()
		{
			List<ItemSet> MARKET = new List<ItemSet>();

			// Starter rows: price 0 and isBought "1", a pair no later row uses except Z001_0. The
			// five A001_ninja_character rows use type codes 1, 2, 3, 5 and 7, the same codes each
			// armour set and weapon below use for helm, coat, hands, legs and blade.
			saveObject(0,"NinjaITEM_0","A001_ninja_character_7",1,0,0,0f,"Ninja Helm",0,0,0,0,"1",0f,0f,MARKET);
			saveObject(0,"NinjaITEM_1","A001_ninja_character_0",2,0,0,0f,"Ninja Coat",0,0,0,0,"1",0f,0f,MARKET);
			saveObject(0,"NinjaITEM_2","A001_ninja_character_4",3,0,0,0f,"Ninja Hands",0,0,0,0,"1",0f,0f,MARKET);
			saveObject(0,"NinjaITEM_3","A001_ninja_character_2",5,0,0,0f,"Ninja Shoes",0,0,0,0,"1",0f,0f,MARKET);
			// Standard Katana passes mass 0 and isHeavy 0, while every other katana row passes
			// isHeavy 1 and a positive mass.
			saveObject(0,"NinjaITEM_4","A001_ninja_character_6",7,10,450,0f,"Standard Katana",0,0,0,0,"1",0f,0f,MARKET);

			// The free tomb sits with the starter rows; the priced tombs come at the end of the
			// list. Tomb rows use type 8 and leave every combat field at 0.
			saveObject(0,"Z001_0","Z001_0",8,0,0,0f,"Normal Tomb",0,0,0,0,"1",0f,0f,MARKET);

			// Each armour set is four rows in the order type 1, 2, 3, 5, with ID_Item suffixes _0
			// to _3 in that same order. The suffix on the name argument follows its own per-set
			// pattern (here _7, _0, _4, _2) and is passed exactly as written.
			saveObject(0,"IceDragonITEM_0","A002_IceDragon_7",1,0,0,0.25f,"Ice Dragon Helm",0,0,0,6500f,"0",0f,10f,MARKET);
			saveObject(0,"IceDragonITEM_1","A002_IceDragon_0",2,0,0,0.8f,"Ice Dragon Coat",0,0,0,7500f,"0",0f,15f,MARKET);
			saveObject(0,"IceDragonITEM_2","A002_IceDragon_4",3,0,0,0.25f,"Ice Dragon Hands",0,0,0,3500f,"0",0f,10f,MARKET);
			saveObject(0,"IceDragonITEM_3","A002_IceDragon_2",5,0,0,0.3f,"Ice Dragon Legs",0,0,0,3500f,"0",0f,10f,MARKET);

			saveObject(0,"RedDragonITEM_0","A003_RedDragon_7",1,0,0,0.5f,"Red Dragon Helm",0,0,0,5500f,"0",0f,12f,MARKET);
			saveObject(0,"RedDragonITEM_1","A003_RedDragon_0",2,0,0,0.8f,"Red Dragon Coat",0,0,0,7500f,"0",0f,16f,MARKET);
			saveObject(0,"RedDragonITEM_2","A003_RedDragon_4",3,0,0,0.4f,"Red Dragon Hands",0,0,0,3500f,"0",0f,12f,MARKET);
			saveObject(0,"RedDragonITEM_3","A003_RedDragon_2",5,0,0,0.4f,"Red Dragon Legs",0,0,0,3500f,"0",0f,12f,MARKET);
			
			saveObject(0,"MetalNinjaITEM_0","A004_MetalNinja_7",1,0,0,0.65f,"Metal Ninja Helm",0,0,0,6500f,"0",1f,15f,MARKET);
			saveObject(0,"MetalNinjaITEM_1","A004_MetalNinja_0",2,0,0,1.25f,"Metal Ninja Coat",0,0,0,8500f,"0",1f,21f,MARKET);
			saveObject(0,"MetalNinjaITEM_2","A004_MetalNinja_4",3,0,0,0.65f,"Metal Ninja Hands",0,0,0,4500f,"0",0.5f,15f,MARKET);
			saveObject(0,"MetalNinjaITEM_3","A004_MetalNinja_2",5,0,0,0.65f,"Metal Ninja Legs",0,0,0,4500f,"0",0.5f,15f,MARKET);

			saveObject(0,"BloodNinjaITEM_0","A005_BloodNinja_7",1,0,0,0.55f,"Blood Ninja Helm",0,0,0,6500f,"0",0f,14f,MARKET);
			saveObject(0,"BloodNinjaITEM_1","A005_BloodNinja_0",2,0,0,1f,"Blood Ninja Coat",0,0,0,7500f,"0",0f,19f,MARKET);
			saveObject(0,"BloodNinjaITEM_2","A005_BloodNinja_4",3,0,0,0.55f,"Blood Ninja Hands",0,0,0,4500f,"0",0f,14f,MARKET);
			saveObject(0,"BloodNinjaITEM_3","A005_BloodNinja_2",5,0,0,0.55f,"Blood Ninja Legs",0,0,0,4500f,"0",0f,14f,MARKET);

			saveObject(0,"NightNinjaITEM_0","A006_NightNinja_7",1,0,0,0.45f,"Night Ninja Helm",0,0,0,8000f,"0",0f,12f,MARKET);
			saveObject(0,"NightNinjaITEM_1","A006_NightNinja_0",2,0,0,1f,"Night Ninja Coat",0,0,0,7500f,"0",0f,19f,MARKET);
			saveObject(0,"NightNinjaITEM_2","A006_NightNinja_4",3,0,0,0.45f,"Night Ninja Hands",0,0,0,4500f,"0",0f,12f,MARKET);
			saveObject(0,"NightNinjaITEM_3","A006_NightNinja_2",5,0,0,0.45f,"Night Ninja Legs",0,0,0,4500f,"0",0f,12f,MARKET);

			saveObject(0,"DarkNinjaITEM_0","A007_DarkNinja_7",1,0,0,0.5f,"Dark Ninja Helm",0,0,0,7500f,"0",0f,15f,MARKET);
			saveObject(0,"DarkNinjaITEM_1","A007_DarkNinja_0",2,0,0,1.15f,"Dark Ninja Coat",0,0,0,8500f,"0",0f,20f,MARKET);
			saveObject(0,"DarkNinjaITEM_2","A007_DarkNinja_4",3,0,0,0.5f,"Dark Ninja Hands",0,0,0,4500f,"0",0f,15f,MARKET);
			saveObject(0,"DarkNinjaITEM_3","A007_DarkNinja_2",5,0,0,0.5f,"Dark Ninja Legs",0,0,0,4500f,"0",0f,15f,MARKET);

			// These eight rows, and the Mercenary and Fallen Knight rows further down, are the
			// armour rows addNewObjectsInMarket also appends.
			saveObject(0,"FallenNinjaITEM_0","A008_FallenNinja_7",1,0,0,0.6f,"Fallen Ninja Helm",0,0,0,8500,"0",1.2f,25f,MARKET);
			saveObject(0,"FallenNinjaITEM_1","A008_FallenNinja_0",2,0,0,1.4f,"Fallen Ninja Coat",0,0,0,10000,"0",2.5f,30f,MARKET);
			saveObject(0,"FallenNinjaITEM_2","A008_FallenNinja_4",3,0,0,0.6f,"Fallen Ninja Hands",0,0,0,5500,"0",0.5f,20f,MARKET);
			saveObject(0,"FallenNinjaITEM_3","A008_FallenNinja_2",5,0,0,0.6f,"Fallen Ninja Legs",0,0,0,5500,"0",0.5f,20f,MARKET);

			saveObject(0,"MercenaryNinjaITEM_0","A009_MercenaryNinja_7",1,0,0,0.55f,"Mercenary Ninja Helm",0,0,0,8500,"0",1.2f,25f,MARKET);
			saveObject(0,"MercenaryNinjaITEM_1","A009_MercenaryNinja_0",2,0,0,1.45f,"Mercenary Ninja Coat",0,0,0,10000,"0",2.2f,35f,MARKET);
			saveObject(0,"MercenaryNinjaITEM_2","A009_MercenaryNinja_4",3,0,0,0.6f,"Mercenary Ninja Hands",0,0,0,5500,"0",0.5f,20f,MARKET);
			saveObject(0,"MercenaryNinjaITEM_3","A009_MercenaryNinja_2",5,0,0,0.6f,"Mercenary Ninja Legs",0,0,0,5500,"0",0.5f,20f,MARKET);

			// blockLevel stays 0 through the Spectral set; from Blood Knight on it is 10, then 20
			// for the samurai group, Infernal and Spectral Knight, and 29 for the last set.
			saveObject(0,"KnightITEM_0","B001_Knight_3",1,0,0,2.2f,"Knight Helm",0,0,0,9500,"0",2f,24f,MARKET);
			saveObject(0,"KnightITEM_1","B001_Knight_1",2,0,0,2.68f,"Knight Armour",0,0,0,10500,"0",5f,30f,MARKET);
			saveObject(0,"KnightITEM_2","B001_Knight_6",3,0,0,2.2f,"Knight Hands",0,0,0,5500,"0",2f,24f,MARKET);
			saveObject(0,"KnightITEM_3","B001_Knight_4",5,0,0,2.2f,"Knight Legs",0,0,0,5500,"0",2f,24f,MARKET);
			
			saveObject(0,"RoyalKnightITEM_0","B002_RoyalKnight_3",1,0,0,2.45f,"Royal Helm",0,0,0,10000,"0",2.4f,25f,MARKET);
			saveObject(0,"RoyalKnightITEM_1","B002_RoyalKnight_1",2,0,0,2.75f,"Royal Armour",0,0,0,11800,"0",5.7f,31f,MARKET);
			saveObject(0,"RoyalKnightITEM_2","B002_RoyalKnight_6",3,0,0,2.45f,"Royal Hands",0,0,0,6500,"0",2.4f,25f,MARKET);
			saveObject(0,"RoyalKnightITEM_3","B002_RoyalKnight_4",5,0,0,2.45f,"Royal Legs",0,0,0,6500,"0",2.4f,25f,MARKET);
			
			saveObject(0,"SpectralITEM_0","B003_SpectralArmour_1",1,0,0,0.6f,"Spectral Helm",0,0,0,7800,"0",1f,12f,MARKET);
			saveObject(0,"SpectralITEM_1","B003_SpectralArmour_0",2,0,0,2f,"Spectral Coat",0,0,0,9500,"0",3.5f,24f,MARKET);
			saveObject(0,"SpectralITEM_2","B003_SpectralArmour_4",3,0,0,0.5f,"Spectral Hands",0,0,0,4500,"0",1f,15f,MARKET);
			saveObject(0,"SpectralITEM_3","B003_SpectralArmour_2",5,0,0,0.5f,"Spectral Legs",0,0,0,4500,"0",1f,15f,MARKET);
			
			
			// Within a set, the type 2 row carries the highest price and HP: here Blood Knight
			// Armour has 15000 and 50, against 9500 or 7000 and 35 for the other three pieces.
			saveObject(10,"BloodKnightITEM_0","B004_BloodKnight_3",1,0,0,3.2f,"Blood Knight Helm",0,0,0,9500,"0",3.2f,35f,MARKET);
			saveObject(10,"BloodKnightITEM_1","B004_BloodKnight_1",2,0,0,4.5f,"Blood Knight Armour",0,0,0,15000,"0",7.5f,50f,MARKET);
			saveObject(10,"BloodKnightITEM_2","B004_BloodKnight_6",3,0,0,3.2f,"Blood Knight Hands",0,0,0,7000,"0",3f,35f,MARKET);
			saveObject(10,"BloodKnightITEM_3","B004_BloodKnight_4",5,0,0,3.2f,"Blood Knight Legs",0,0,0,7000,"0",3f,35f,MARKET);
			
			saveObject(10,"DragonKnightITEM_0","B005_DragonKnight_3",1,0,0,2.5f,"Dragon Knight Helm",0,0,0,11000,"0",2.6f,30f,MARKET);
			saveObject(10,"DragonKnightITEM_1","B005_DragonKnight_1",2,0,0,3.9f,"Dragon Knight Armour",0,0,0,16000,"0",7f,47f,MARKET);
			saveObject(10,"DragonKnightITEM_2","B005_DragonKnight_6",3,0,0,2.5f,"Dragon Knight Hands",0,0,0,7500,"0",2.6f,30f,MARKET);
			saveObject(10,"DragonKnightITEM_3","B005_DragonKnight_4",5,0,0,2.5f,"Dragon Knight Legs",0,0,0,7500,"0",2.6f,30f,MARKET);
			
			saveObject(10,"WolfKnightITEM_0","B006_WolfKnight_3",1,0,0,2.3f,"Wolf Knight Helm",0,0,0,10000,"0",2.4f,28f,MARKET);
			saveObject(10,"WolfKnightITEM_1","B006_WolfKnight_1",2,0,0,3.5f,"Wolf Knight Armour",0,0,0,15000,"0",6.3f,44f,MARKET);
			saveObject(10,"WolfKnightITEM_2","B006_WolfKnight_6",3,0,0,2.3f,"Wolf Knight Hands",0,0,0,6500,"0",2.4f,28f,MARKET);
			saveObject(10,"WolfKnightITEM_3","B006_WolfKnight_4",5,0,0,2.3f,"Wolf Knight Legs",0,0,0,6500,"0",2.4f,28f,MARKET);
			
			saveObject(10,"ThunderNinjaITEM_0","B007_ThunderNinja_6",1,0,0,1.2f,"Thunder Helm",0,0,0,10000,"0",2f,20f,MARKET);
			saveObject(10,"ThunderNinjaITEM_1","B007_ThunderNinja_0",2,0,0,1.2f,"Thunder Coat",0,0,0,10000,"0",3f,25f,MARKET);
			saveObject(10,"ThunderNinjaITEM_2","B007_ThunderNinja_4",3,0,0,1.2f,"Thunder Hands",0,0,0,6500,"0",1.5f,20f,MARKET);
			saveObject(10,"ThunderNinjaITEM_3","B007_ThunderNinja_2",5,0,0,1.2f,"Thunder Legs",0,0,0,6500,"0",1.5f,20f,MARKET);
			
			saveObject(10,"AbyssalNinjaITEM_0","B008_AbyssalNinja_6",1,0,0,1.2f,"Abyssal Helm",0,0,0,10000,"0",0f,20f,MARKET);
			saveObject(10,"AbyssalNinjaITEM_1","B008_AbyssalNinja_0",2,0,0,1.2f,"Abyssal Coat",0,0,0,10000,"0",3f,25f,MARKET);
			saveObject(10,"AbyssalNinjaITEM_2","B008_AbyssalNinja_4",3,0,0,1.2f,"Abyssal Hands",0,0,0,6500,"0",2f,20f,MARKET);
			saveObject(10,"AbyssalNinjaITEM_3","B008_AbyssalNinja_2",5,0,0,1.2f,"Abyssal Legs",0,0,0,6500,"0",2f,20f,MARKET);
			
			saveObject(10,"MercenaryKnightITEM_0","B009_MercenaryKnight_3",1,0,0,2.5f,"Mercenary Helm",0,0,0,10000,"0",2.8f,30f,MARKET);
			saveObject(10,"MercenaryKnightITEM_1","B009_MercenaryKnight_1",2,0,0,3.5f,"Mercenary Armour",0,0,0,12500,"0",6.2f,40f,MARKET);
			saveObject(10,"MercenaryKnightITEM_2","B009_MercenaryKnight_6",3,0,0,2.7f,"Mercenary Hands",0,0,0,6750,"0",2.5f,30f,MARKET);
			saveObject(10,"MercenaryKnightITEM_3","B009_MercenaryKnight_4",5,0,0,2.7f,"Mercenary Legs",0,0,0,6750,"0",2.5f,30f,MARKET);
			
			saveObject(10,"FallenKnightITEM_0","B010_FallenKnight_3",1,0,0,2.8f,"Fallen Helm",0,0,0,10000,"0",2.5f,35f,MARKET);
			saveObject(10,"FallenKnightITEM_1","B010_FallenKnight_1",2,0,0,3.2f,"Fallen Armour",0,0,0,12500,"0",5.5f,45f,MARKET);
			saveObject(10,"FallenKnightITEM_2","B010_FallenKnight_6",3,0,0,2.5f,"Fallen Hands",0,0,0,6750,"0",2.5f,30f,MARKET);
			saveObject(10,"FallenKnightITEM_3","B010_FallenKnight_4",5,0,0,2.5f,"Fallen Legs",0,0,0,6750,"0",2.5f,30f,MARKET);
			
			saveObject(10,"GhostNinjaITEM_0","B100_GhostNinja_6",1,0,0,1.2f,"Ghost Helm",0,0,0,9000,"0",2f,20f,MARKET);
			saveObject(10,"GhostNinjaITEM_1","B100_GhostNinja_0",2,0,0,1.2f,"Ghost Coat",0,0,0,7500,"0",3f,25f,MARKET);
			saveObject(10,"GhostNinjaITEM_2","B100_GhostNinja_4",3,0,0,1.2f,"Ghost Hands",0,0,0,6000,"0",1.5f,20f,MARKET);
			saveObject(10,"GhostNinjaITEM_3","B100_GhostNinja_2",5,0,0,1.2f,"Ghost Legs",0,0,0,6000,"0",1.5f,20f,MARKET);
			
			saveObject(10,"SilverKnightITEM_0","B102_SilverKnight_2",1,0,0,2.4f,"Silver Helm",0,0,0,20000,"0",4.7f,37f,MARKET);
			saveObject(10,"SilverKnightITEM_1","B102_SilverKnight_0",2,0,0,3.45f,"Silver Armour",0,0,0,35000,"0",9f,55f,MARKET);
			saveObject(10,"SilverKnightITEM_2","B102_SilverKnight_5",3,0,0,2.4f,"Silver Hands",0,0,0,12000,"0",4.7f,37f,MARKET);
			saveObject(10,"SilverKnightITEM_3","B102_SilverKnight_3",5,0,0,2.4f,"Silver Legs",0,0,0,12000,"0",4.7f,37f,MARKET);

			saveObject(10,"AssassinNinjaITEM_0","B101_AssassinNinja_6",1,0,0,1.2f,"Assassin Helm",0,0,0,8500,"0",0f,20f,MARKET);
			saveObject(10,"AssassinNinjaITEM_1","B101_AssassinNinja_0",2,0,0,1.2f,"Assassin Coat",0,0,0,7500,"0",0f,25f,MARKET);
			saveObject(10,"AssassinNinjaITEM_2","B101_AssassinNinja_4",3,0,0,1.2f,"Assassin Hands",0,0,0,6000,"0",0f,20f,MARKET);
			saveObject(10,"AssassinNinjaITEM_3","B101_AssassinNinja_2",5,0,0,1.2f,"Assassin Legs",0,0,0,6000,"0",0f,20f,MARKET);

			// First blockLevel 20 group; the three samurai sets pass identical numbers and differ
			// only in IDs and descriptions.
			saveObject(20,"DragonSamuraiITEM_0","C001_DragonSamurai_3",1,0,0,2.7f,"Dragon Samurai Helm",0,0,0,12000f,"0",4f,38f,MARKET);
			saveObject(20,"DragonSamuraiITEM_1","C001_DragonSamurai_1",2,0,0,3.9f,"Dragon Samurai Armour",0,0,0,25000f,"0",9f,55f,MARKET);
			saveObject(20,"DragonSamuraiITEM_2","C001_DragonSamurai_6",3,0,0,2.7f,"Dragon Samurai Hands",0,0,0,10000f,"0",3f,38f,MARKET);
			saveObject(20,"DragonSamuraiITEM_3","C001_DragonSamurai_4",5,0,0,2.7f,"Dragon Samurai Legs",0,0,0,10000f,"0",3f,38f,MARKET);
			
			saveObject(20,"DemonSamuraiITEM_0","C002_DemonSamurai_3",1,0,0,2.7f,"Demon Samurai Helm",0,0,0,12000f,"0",4f,38f,MARKET);
			saveObject(20,"DemonSamuraiITEM_1","C002_DemonSamurai_1",2,0,0,3.9f,"Demon Samurai Armour",0,0,0,25000f,"0",9f,55f,MARKET);
			saveObject(20,"DemonSamuraiITEM_2","C002_DemonSamurai_6",3,0,0,2.7f,"Demon Samurai Hands",0,0,0,10000f,"0",3f,38f,MARKET);
			saveObject(20,"DemonSamuraiITEM_3","C002_DemonSamurai_4",5,0,0,2.7f,"Demon Samurai Legs",0,0,0,10000f,"0",3f,38f,MARKET);
			
			saveObject(20,"CristalSamuraiITEM_0","C003_CristalSamurai_3",1,0,0,2.7f,"Cristal Samurai Helm",0,0,0,12000f,"0",4f,38f,MARKET);
			saveObject(20,"CristalSamuraiITEM_1","C003_CristalSamurai_1",2,0,0,3.9f,"Cristal Samurai Armour",0,0,0,25000f,"0",9f,55f,MARKET);
			saveObject(20,"CristalSamuraiITEM_2","C003_CristalSamurai_6",3,0,0,2.7f,"Cristal Samurai Hands",0,0,0,10000f,"0",3f,38f,MARKET);
			saveObject(20,"CristalSamuraiITEM_3","C003_CristalSamurai_4",5,0,0,2.7f,"Cristal Samurai Legs",0,0,0,10000f,"0",3f,38f,MARKET);
			
			saveObject(20,"InfernalNinjaITEM_0","C006_InfernalNinja_6",1,0,0,1.2f,"Infernal Helm",0,0,0,10000,"0",2f,20f,MARKET);
			saveObject(20,"InfernalNinjaITEM_1","C006_InfernalNinja_0",2,0,0,1.2f,"Infernal Coat",0,0,0,10000,"0",3f,25f,MARKET);
			saveObject(20,"InfernalNinjaITEM_2","C006_InfernalNinja_4",3,0,0,1.2f,"Infernal Hands",0,0,0,6500,"0",1.5f,20f,MARKET);
			saveObject(20,"InfernalNinjaITEM_3","C006_InfernalNinja_2",5,0,0,1.2f,"Infernal Legs",0,0,0,6500,"0",1.5f,20f,MARKET);
			
			saveObject(20,"SpectralKnightITEM_0","H011_SpectralKnight_3",1,0,0,2.8f,"Spectral Helm Knight",0,0,0,25000,"0",5.2f,40f,MARKET);
			saveObject(20,"SpectralKnightITEM_1","H011_SpectralKnight_1",2,0,0,4.1f,"Spectral Armour Knight",0,0,0,40000,"0",10f,60f,MARKET);
			saveObject(20,"SpectralKnightITEM_2","H011_SpectralKnight_6",3,0,0,2.8f,"Spectral Knight Hands",0,0,0,15000,"0",5.2f,40f,MARKET);
			saveObject(20,"SpectralKnightITEM_3","H011_SpectralKnight_4",5,0,0,2.8f,"Spectral Knight Legs",0,0,0,15000,"0",5.2f,40f,MARKET);
			
			// Only set with blockLevel 29; its weapon below, priced 100000, is the most expensive
			// row in the list.
			saveObject(29,"BlackKnightITEM_0","H012_BlackKnight_3",1,0,0,3.35f,"Great Black Knight's Helm",0,0,0,35000,"0",6f,50f,MARKET);
			saveObject(29,"BlackKnightITEM_1","H012_BlackKnight_1",2,0,0,4.65f,"Great Black Armour",0,0,0,55000,"0",12f,70f,MARKET);
			saveObject(29,"BlackKnightITEM_2","H012_BlackKnight_6",3,0,0,3.35f,"Great Black Knight's Hands",0,0,0,20000,"0",6f,50f,MARKET);
			saveObject(29,"BlackKnightITEM_3","H012_BlackKnight_4",5,0,0,3.35f,"Great Black Knight's Legs",0,0,0,20000,"0",6f,50f,MARKET);

			
			// Weapons come after all armour, one per set, each with its set's blockLevel and
			// ID_Item prefix plus suffix _4. isHeavy groups by blade: 1 for katanas, 2 for swords
			// and nodachi, 3 for greatswords. Example: Ice Katana passes damage 15, hurt 850, mass
			// 0.9, isHeavy 1, POWER 2, damagePW 15, price 6500.
			saveObject(0,"IceDragonITEM_4","A002_IceDragon_6",7,15,850,0.9f,"Ice Katana",1,2,15,6500,"0",0f,0f,MARKET);
			saveObject(0,"RedDragonITEM_4","A003_RedDragon_6",7,15,850,0.9f,"Fire Katana",1,1,15,6500,"0",0f,0f,MARKET);
			saveObject(0,"MetalNinjaITEM_4","A004_MetalNinja_6",7,36,1250,1.4f,"Metal Katana",1,0,0,7000,"0",0f,0f,MARKET);
			saveObject(0,"BloodNinjaITEM_4","A005_BloodNinja_6",7,32,950,1.1f,"Blood Katana",1,0,0,6000,"0",0f,0f,MARKET);
			saveObject(0,"NightNinjaITEM_4","A006_NightNinja_6",7,10,1300,1.2f,"Storm Wind Katana",1,3,25,7500,"0",0f,0f,MARKET);
			saveObject(0,"DarkNinjaITEM_4","A007_DarkNinja_6",7,10,1000,1.8f,"Dark Katana",1,4,25,8000,"0",0f,0f,MARKET);
			saveObject(0,"MercenaryNinjaITEM_4","A009_MercenaryNinja_6",7,45,1300,2f,"Mercenary Katana",1,0,0,12500,"0",0f,0f,MARKET);
			saveObject(0,"FallenNinjaITEM_4","A008_FallenNinja_6",7,25,1000,2.5f,"Fallen Katana",1,2,20,12500,"0",0f,0f,MARKET);
			
			saveObject(0,"KnightITEM_4","B001_Knight_8",7,52,1650,2.9f,"Knight Sword",2,0,0,15000,"0",0f,0f,MARKET);
			saveObject(0,"RoyalKnightITEM_4","B002_RoyalKnight_8",7,60,1500,3.7f,"Royal Sword",2,0,0,18000,"0",0f,0f,MARKET);
			saveObject(0,"SpectralITEM_4","B003_SpectralArmour_6",7,25,1800,3.2f,"Dark Sword",2,4,30,18000,"0",0f,0f,MARKET);
			saveObject(10,"BloodKnightITEM_4","B004_BloodKnight_8",7,20,2000,3.7f,"Infernal Sword",2,1,40,25000,"0",0f,0f,MARKET);
			saveObject(10,"DragonKnightITEM_4","B005_DragonKnight_8",7,30,1800,3.7f,"Abyssal Ice Sword",2,2,30,25000,"0",0f,0f,MARKET);
			// Passes damage 0, as Cristal GreatSword does further down; on both rows damagePW (60
			// and 100) is then the only non-zero damage-type value besides hurt.
			saveObject(10,"WolfKnightITEM_4","B006_WolfKnight_8",7,0,2100,3.6f,"Thunderstorm Sword",2,3,60,25000,"0",0f,0f,MARKET);
			saveObject(10,"ThunderNinjaITEM_4","B007_ThunderNinja_7",7,15,1900,2.5f,"Thunder Nodachi",2,3,60,60000,"0",0f,0f,MARKET);
			saveObject(10,"AbyssalNinjaITEM_4","B008_AbyssalNinja_7",7,15,1900,2.5f,"Abyssal Nodachi",2,4,60,60000,"0",0f,0f,MARKET);
			saveObject(10,"MercenaryKnightITEM_4","B009_MercenaryKnight_8",7,80,2000,4.5f,"Mercenary Sword",2,0,0,35000,"0",0f,0f,MARKET);
			saveObject(10,"FallenKnightITEM_4","B010_FallenKnight_8",7,50,1700,4.5f,"Fallen Sword",2,2,30,35000,"0",0f,0f,MARKET);
			saveObject(10,"GhostNinjaITEM_4","B100_GhostNinja_7",7,85,2800,4.9f,"GreatSword",3,0,0,35000,"0",0f,0f,MARKET);
			saveObject(10,"AssassinNinjaITEM_4","B101_AssassinNinja_7",7,90,2700,6.2f,"Assassin GreatSword",3,0,0,45000,"0",0f,0f,MARKET);
			saveObject(10,"SilverKnightITEM_4","B102_SilverKnight_7",7,35,1900,3.5f,"Dragon Sword",2,1,50,85000,"0",0f,0f,MARKET);
			saveObject(20,"DragonSamuraiITEM_4","C001_DragonSamurai_8",7,50,2600,5.5f,"Dragon Slayer GreatSword",3,3,50,65000,"0",0f,0f,MARKET);
			saveObject(20,"DemonSamuraiITEM_4","C002_DemonSamurai_8",7,50,2600,5.5f,"Abyssal GreatSword",3,4,50,65000,"0",0f,0f,MARKET);
			saveObject(20,"CristalSamuraiITEM_4","C003_CristalSamurai_8",7,0,2600,5.5f,"Cristal GreatSword",3,2,100,85000,"0",0f,0f,MARKET);
			saveObject(20,"InfernalNinjaITEM_4","C006_InfernalNinja_7",7,30,2600,4.9f,"Infernal GreatSword",3,1,70,65000,"0",0f,0f,MARKET);
			saveObject(20,"SpectralKnightITEM_4","H011_SpectralKnight_8",7,15,1900,1.8f,"Spectral Nodachi",2,2,60,60000,"0",0f,0f,MARKET);
			saveObject(29,"BlackKnightITEM_4","H012_BlackKnight_8",7,60,2800,7.5f,"Nightmare GreatSword",3,4,60,100000,"0",0f,0f,MARKET);
			
			// Priced tombs, type 8, rising from 2000 to 8000; these nine rows match those
			// addNewObjectsInMarket appends after its Z001_0 row.
			saveObject(0,"Z002_0","Z002_0",8,0,0,0f,"Cross Tomb",0,0,0,2000,"0",0f,0f,MARKET);
			saveObject(0,"Z003_0","Z003_0",8,0,0,0f,"Big Cross Tomb",0,0,0,2500,"0",0f,0f,MARKET);
			saveObject(0,"Z004_0","Z004_0",8,0,0,0f,"Tombstone",0,0,0,3000,"0",0f,0f,MARKET);
			saveObject(0,"Z005_0","Z005_0",8,0,0,0f,"Eagle Tomb",0,0,0,4000,"0",0f,0f,MARKET);
			saveObject(0,"Z006_0","Z006_0",8,0,0,0f,"Sword Tomb",0,0,0,5000,"0",0f,0f,MARKET);
			saveObject(0,"Z007_0","Z007_0",8,0,0,0f,"Knight Tomb",0,0,0,6000,"0",0f,0f,MARKET);
			saveObject(0,"Z008_0","Z008_0",8,0,0,0f,"Katana Tomb",0,0,0,6000,"0",0f,0f,MARKET);
			saveObject(0,"Z009_0","Z009_0",8,0,0,0f,"Samurai Tomb",0,0,0,8000,"0",0f,0f,MARKET);
			saveObject(0,"Z010_0","Z010_0",8,0,0,0f,"Great Sword Tomb",0,0,0,8000,"0",0f,0f,MARKET);
			
			// The list is returned, not stored. onUpdateITEM reads only
			// DataGameNinjaKnight.Instance.MARKET, so it affects these rows only if this list is
			// the one held there.
			return MARKET;
		}
	}
}
