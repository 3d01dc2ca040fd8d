/*
 * Computes one hit's damage from a physical part and an elemental part, chosen by TYPE_EFFECT (0
 * none, 1 fire, 2 ice, 3 wind, 4 dark). Physical damage is reduced by physical defence and raised
 * to at least 15 when TYPE_EFFECT is 0. The elemental part is reduced by the matching defence, or
 * set to 7 if the defence is as large or larger. It is doubled when WEAKNESS equals TYPE_EFFECT.
 * If the elemental part is nonzero and the sum does not exceed realDamage, typeDamage 1 to 3
 * replaces the sum with a fixed value.
 */
namespace EnemyExecutor
{
    /// <summary>
    /// Holds no state; all the work is in the static method, so the constructor is not needed to
    /// call it.
    /// </summary>
    public class DamageKalculator
    {
        public DamageKalculator() { }

        //DANO CALCULADO COM BASE NO TYPE DAMAGE
        public static float getTotalDamage(int typeDamage, int WEAKNESS, int TYPE_EFFECT,
            float damage, float damagePOWER, float realDamage,
            float PHISICAL_Defese, float FIRE_Defese, float ICE_Defese, float WIND_Defese, float DARK_Defese)
        {

            //CALCULO PARA DANO PHISYCAL ATAQUE - DEFESA
            if (damage > 0)
            {

                // Defence is subtracted only from positive damage, and the result can drop below
                // zero when defence exceeds it.
                damage = damage - PHISICAL_Defese;
            }
            // Example: damage 20 with defence 10 becomes 10, then is raised to 15 if TYPE_EFFECT
            // is 0; with an element it stays 10.
            if (damage < 15 && TYPE_EFFECT == 0)
            {//FIX PHISYCAL

                damage = 15;
            }

            // CALCULA ATK_SPECIAL - DEF_SPECIAL  
            switch (TYPE_EFFECT)
            {
                case 0:
                    break;

                case 1:
                    // Example: power 30 against fire defence 12 gives 18; against defence 30 or
                    // more it becomes 7.
                    if (damagePOWER > FIRE_Defese)
                    {
                        damagePOWER = damagePOWER - FIRE_Defese;
                    }
                    else
                    {
                        damagePOWER = 7;
                    }
                    break;

                case 2:

                    if (damagePOWER > ICE_Defese)
                    {
                        damagePOWER = damagePOWER - ICE_Defese;
                    }
                    else
                    {
                        damagePOWER = 7;
                    }
                    break;

                case 3:
                    if (damagePOWER > WIND_Defese)
                    {
                        damagePOWER = damagePOWER - WIND_Defese;
                    }
                    else
                    {
                        damagePOWER = 7;
                    }
                    break;
                case 4:
                    if (damagePOWER > DARK_Defese)
                    {
                        damagePOWER = damagePOWER - DARK_Defese;
                    }
                    else
                    {
                        damagePOWER = 7;
                    }
                    break;
                default:
                    break;
            }

            //DOBRA O DANO SE HOUVER FRAQUEZA
            if (WEAKNESS == TYPE_EFFECT)
            {

                damagePOWER = damagePOWER * 2;
            }

            float finalDamage = damage + damagePOWER;

            // Example: typeDamage 2 with a sum of 25 and realDamage 50 becomes 40, or 55 with the
            // weakness bonus. Any other typeDamage keeps the computed sum.
            if (damagePOWER != 0 && finalDamage <= realDamage)
            {

                switch (typeDamage)
                {
                    case 1:
                        finalDamage = 27f;
                        if (WEAKNESS == TYPE_EFFECT)
                        {
                            finalDamage += 7f;
                        }

                        break;
                    case 2:
                        finalDamage = 40f;
                        if (WEAKNESS == TYPE_EFFECT)
                        {
                            finalDamage += 15;
                        }
                        break;

                    case 3:
                        finalDamage = 55f;
                        if (WEAKNESS == TYPE_EFFECT)
                        {
                            finalDamage += 20;
                        }
                        break;
                }
            }

            return finalDamage;
        }
    }
}
