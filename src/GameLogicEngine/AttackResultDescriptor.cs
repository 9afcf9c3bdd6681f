/*
 * Holds what an attack yields: money, tokens, XP, an inventory item and an ads-chest flag.
 */
namespace GameLogicEngine
{
    public class AttackResultDescriptor
    {
        public double Money;
        public double Tokens;
        public double XP;
        public InventoryItem Item;
        public bool Ads_Chest;

        public AttackResultDescriptor()
        {
        }
    }
}
