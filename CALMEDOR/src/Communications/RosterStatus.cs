namespace CALMEDOR.Communications
{
    /// <summary>
    /// A rostered player's status: 1 starting lineup, 2 bench (3 is injured reserve).
    /// </summary>
    public enum RosterStatus
    {
        STARTING_LINEUP = 1,
        BENCH = 2,
    }
}
