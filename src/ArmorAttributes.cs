/*
 * Holds one armor's stats, its shop price and its sale rules for the inspector. The price and rank
 * helpers decide what the armory shows as the current cost, and the + operator adds the four stat
 * fields of two armors together.
 */
using UnityEngine;

public class ArmorAttributes : MonoBehaviour
{
    public Armor.Type type;
    public float armor = 100;
    public float health = 100;
    public float deliveryTime;
    public float healthRegeneration;
    public float armorRegeneration;
    public bool defaultBought;
    public Currency currency;
    public int price;
    public bool isSale;
    public float salePercent = 75;
    public int saleRequiredRank;
    public int saleLimitedRank;

    //Название брони
    public string name
    {
        get
        {
            // The type index is shifted by one to build the localization key, so type 0 reads
            // "armor_1".
            return Localization.Get("armor_" + ((int)type + 1));
        }
    }

    //Для вычисления цены вещей после скидки
    public int PriceAfterSale
    {
        get
        {
            // For example, price 200 with salePercent 75 gives 200 * 0.25 = 50, and price 199
            // gives 49.75, which is floored to 49.
            return Mathf.FloorToInt(price * ((100 - salePercent) / 100));
        }
    }

    //Для проверки: есть ли скидка для указанного ранга
    public bool IsSaleActivated(int currentRank)
    {
        if (isSale)
        {
            // A saleLimitedRank of 0 means there is no upper bound; otherwise the rank must lie in
            // the inclusive range, so with 5..10 rank 10 passes and rank 11 fails.
            if ((currentRank >= saleRequiredRank && saleLimitedRank == 0)
                || (currentRank >= saleRequiredRank && currentRank <= saleLimitedRank && saleLimitedRank > 0))
            {
                return true;
            }
        }
        return false;
    }

    //Перегрузка оператора +
    public static ArmorAttributes operator+( ArmorAttributes armorAtt1, ArmorAttributes armorAtt2)
    {
        // Only the four stat fields are summed; type, price, sale and the other fields keep their
        // field initializer values.
        return new ArmorAttributes
        {
            armor = armorAtt1.armor + armorAtt2.armor,
            armorRegeneration = armorAtt1.armorRegeneration + armorAtt2.armorRegeneration,
            health = armorAtt1.health + armorAtt2.health,
            healthRegeneration = armorAtt1.healthRegeneration + armorAtt2.healthRegeneration
        };
    }
}
