namespace GameLogicEngine
{
    /// <summary>
    /// Receives the lifetime statistics counted by accounts and the inventory.
    /// </summary>
    public interface StatisticsHandler
    {
        void AddStats(ActorStatistics.Items item, double val);
    }
}
