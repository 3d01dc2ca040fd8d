/*
 * Keeps the player's equipped items, one slot each for helm, armour, shoes, hands, weapon and
 * tomb, on one shared instance that is created on first use. Equipping a weapon also copies its
 * heavy flag, power and damage values into private fields, and the stat getters read those copies
 * until addWeapons runs again.
 */
using UnityEngine;
namespace CalveLin{
    //个人信息类

    public class PlayerPerson
    {
        public ItemSet helm;//头盔
        public ItemSet armour;//盔甲
        public ItemSet shoes;//靴子
        public ItemSet hands;//手套
        public ItemSet weapon;//武器

        public ItemSet tomb;//佛具

        string weaponTYPE;//武器类型
        float damagePOWER;//技能伤害
        float damage;//武器伤害
        float hurt;//自身伤害
        int isHeavy;//是否重型
        int POWER;//力量

        public static PlayerPerson instance;   

        public PlayerPerson() { }


        /// <summary>
        /// Creates the instance on first read; if the public field is set back to null, the next
        /// read makes a fresh one with empty slots.
        /// </summary>
        public static PlayerPerson Instance
        {
            get {
                if (instance == null) {
                    instance = new PlayerPerson();
                }
                    
                return PlayerPerson.instance;
            }
        }

        public void addHelm(ItemSet item) {
            helm = item;
        }
        public void addArmour(ItemSet item)
        {
            armour = item;
        }
        public void addShoes(ItemSet item)
        {
            shoes = item;
        }
        public void addHands(ItemSet item)
        {
            hands = item;
        }
        public void addTomb(ItemSet item)
        {
            tomb = item;
        }
        /// <summary>
        /// Stores the item and overwrites all five weapon stats together, so they always come from
        /// the same weapon.
        /// </summary>
        public void addWeapons(ItemSet item)
        {
            weapon = item;
            isHeavy = item.isHeavy;
            POWER = item.POWER;
            damagePOWER = item.damagePW;
            damage = item.Damage;
            hurt = item.Hurt;
        }

        /// <summary>
        /// Returns 0 until a weapon has been equipped, as do the other stat getters.
        /// </summary>
        public int getIsHeavy()
        {
            return isHeavy;
        }
        public int getPOWER()
        {
            return POWER;
        }
        public float getDamagePOWER()
        {
            return damagePOWER;
        }
        public float getDamage()
        {
            return damage;
        }
        public float getHurt()
        {
            return hurt;
        }

        public ItemSet getHelm()
        {
           return helm;
        }
        public ItemSet getArmour()
        {
            return armour;
        }
        public ItemSet getHands()
        {
            return hands;
        }
        public ItemSet getShoes()
        {
            return shoes;
        }
        public ItemSet getWeapon()
        {
            return weapon;
        }
        public ItemSet getTomb()
        {
            return tomb;
        }
    }



}
