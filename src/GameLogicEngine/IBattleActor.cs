namespace GameLogicEngine
{
    /// <summary>
    /// A ship side that takes part in a fight: the player or an enemy.
    /// </summary>
    public interface IBattleActor
    {
        /// <summary>
        /// Returns the HP left; 0 means the hit killed the actor.
        /// </summary>
        double ApplyDamage(double damage);
        void AddHP(double hp);
        float GetHpPercent();
        double GetMaxHP();
        ShipRoot GetShipRoot();
        bool isBoss();
        bool MainTarget();
    }
}
