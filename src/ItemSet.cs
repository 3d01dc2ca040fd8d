/*
 * Holds one shop item's stats, price, unlock level and bought flag, as read by the market entry;
 * Serializable lets Unity serialize its public fields.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemSet
{
	public string ID_Item;
	public string Name;
	public string Description;
	public float Mass;
	public float Price;
	public float Defense;
	public float HP;

	/// <summary>
	/// Type selects the slot (1, 2, 3, 5, 7, 8 in the market) and the description layout, where 7
	/// and 8 differ from the rest.
	/// </summary>
	public int Type;
	public int isHeavy;
	/// <summary>
	/// POWER 1 to 4 selects the element of damagePW, and other values mean none.
	/// </summary>
	public int POWER;
	/// <summary>
	/// Compared with the player's Level; higher values keep the item locked.
	/// </summary>
	public int blockLevel;
	public int damagePW;
	public int Damage;
	public int Hurt;
	public bool STATE; //guarda o estado do Item (comprado ou não)

	public ItemSet() {}


	public ItemSet( int blockLevel, string ID_Item, string Name, int Type, int Damage, int Hurt, float Mass,
	               string Description, int isHeavy, int POWER, int damagePW, float Price, string isBought, float Defense, float HP) {
		
		this.blockLevel = blockLevel;
		this.ID_Item = ID_Item;
		this.Name = Name;
		this.Type = Type;
		this.Damage = Damage;
		this.Mass = Mass;
		this.Description = Description;
		this.Price= Price;
		this.isHeavy = isHeavy;
		this.POWER = POWER;
		this.damagePW = damagePW;
		this.Hurt = Hurt;
		this.Defense = Defense;
		this.HP = HP;
		// Every item built by this constructor starts with STATE false, the not-bought state,
		// whatever isBought holds.
		this.STATE = false;
	}//end construtor


	public override string ToString(){
		return "ID_Item = " + ID_Item +" Name = "+Name +" Description = " + Description
		                      +" Price = " + Price + " Damage = " + Damage + " damagePW = " + damagePW + " POWER = " + POWER
		                      + " Hurt = " + Hurt + " STATE = " + STATE;
	}


}//end class
