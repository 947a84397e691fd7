/*
 * Maps a starting slot to its first-team player for each displayed property: the player's
 * game-status colours, position, headshot, name, team, stats, status label and fantasy points. For
 * most properties there is a pair of static methods: the Slot one returns the slot unchanged and
 * the Player one returns slot.Team1Player, so together they give the two steps from a slot to its
 * player. GetNFLTeam does both steps in one call and is the only member that reads a player value
 * itself.
 */
using CALMEDOR.Communications;

namespace CALMEDOR.Pages;

public partial class ScoreboardChopPage : ContentPage
{
    private sealed partial class Team1PlayerBindings
    {
        /// <summary>
        /// Returns the slot as-is, typed as object, as the first step of the path; a null slot
        /// comes back as null.
        /// </summary>
        private static object GameStatusColorSlot(ScoreboardStartingSlotViewModel slot)
        {
            return slot;
        }
        /// <summary>
        /// Second step of the path; unlike GetNFLTeam it reads Team1Player without checking, so the
        /// slot must be non-null or a NullReferenceException is thrown.
        /// </summary>
        private static object GameStatusColorPlayer(ScoreboardStartingSlotViewModel slot)
        {
            return slot.Team1Player;
        }
        private static object PositionSlot(ScoreboardStartingSlotViewModel slot)
        {
            return slot;
        }
        private static object PositionPlayer(ScoreboardStartingSlotViewModel slot)
        {
            return slot.Team1Player;
        }
        private static object GameStatusTextColor1Slot(ScoreboardStartingSlotViewModel slot)
        {
            return slot;
        }
        private static object GameStatusTextColor1Player(ScoreboardStartingSlotViewModel slot)
        {
            return slot.Team1Player;
        }
        private static object HeadshotImageUrlSlot(ScoreboardStartingSlotViewModel slot)
        {
            return slot;
        }
        private static object HeadshotImageUrlPlayer(ScoreboardStartingSlotViewModel slot)
        {
            return slot.Team1Player;
        }
        private static object GameStatusTextColor2Slot(ScoreboardStartingSlotViewModel slot)
        {
            return slot;
        }
        private static object GameStatusTextColor2Player(ScoreboardStartingSlotViewModel slot)
        {
            return slot.Team1Player;
        }
        private static object FirstInitialAndLastNameSlot(ScoreboardStartingSlotViewModel slot)
        {
            return slot;
        }
        private static object FirstInitialAndLastNamePlayer(ScoreboardStartingSlotViewModel slot)
        {
            return slot.Team1Player;
        }
        private static object GameStatusTextColor3Slot(ScoreboardStartingSlotViewModel slot)
        {
            return slot;
        }
        private static object GameStatusTextColor3Player(ScoreboardStartingSlotViewModel slot)
        {
            return slot.Team1Player;
        }
        /// <summary>
        /// Returns the player's team text with a leading space, paired with true when it could be
        /// read; the bool tells a real value apart from the fallback.
        /// </summary>
        private static (string Item1, bool Item2) GetNFLTeam(ScoreboardStartingSlotViewModel slot)
        {
            object target = slot;
            // The slot is checked before Team1Player is read, so a null slot falls through to the
            // default instead of throwing.
            if (slot != null)
            {
                target = ((ScoreboardStartingSlotViewModel)target).Team1Player;
                // A slot with no first-team player also gets the fallback rather than a
                // dereference of null.
                if (target != null)
                {
                    return (((ScoreboardPlayerViewModel)target).NFLTeamFormattedStringLeadingSpace, true);
                }
            }
            // The fallback is (null, false): for example a slot whose Team1Player is null yields
            // Item1 null and Item2 false.
            return default(ValueTuple<string, bool>);
        }
        /// <summary>
        /// Same first step as the other Slot methods, kept beside GetNFLTeam for the team text.
        /// </summary>
        private static object NFLTeamSlot(ScoreboardStartingSlotViewModel slot)
        {
            return slot;
        }
        /// <summary>
        /// Bare second step for the team text; like the other Player methods it has no null check.
        /// </summary>
        private static object NFLTeamPlayer(ScoreboardStartingSlotViewModel slot)
        {
            return slot.Team1Player;
        }
        private static object GameStatusTextColor4Slot(ScoreboardStartingSlotViewModel slot)
        {
            return slot;
        }
        private static object GameStatusTextColor4Player(ScoreboardStartingSlotViewModel slot)
        {
            return slot.Team1Player;
        }
        private static object StatsTextSlot(ScoreboardStartingSlotViewModel slot)
        {
            return slot;
        }
        private static object StatsTextPlayer(ScoreboardStartingSlotViewModel slot)
        {
            return slot.Team1Player;
        }
        private static object GameStatusTextColor5Slot(ScoreboardStartingSlotViewModel slot)
        {
            return slot;
        }
        private static object GameStatusTextColor5Player(ScoreboardStartingSlotViewModel slot)
        {
            return slot.Team1Player;
        }
        private static object GameStatusLabelSlot(ScoreboardStartingSlotViewModel slot)
        {
            return slot;
        }
        private static object GameStatusLabelPlayer(ScoreboardStartingSlotViewModel slot)
        {
            return slot.Team1Player;
        }
        private static object FantasyPointsSlot(ScoreboardStartingSlotViewModel slot)
        {
            return slot;
        }
        private static object FantasyPointsPlayer(ScoreboardStartingSlotViewModel slot)
        {
            return slot.Team1Player;
        }
        private static object GameStatusTextColor6Slot(ScoreboardStartingSlotViewModel slot)
        {
            return slot;
        }
        /// <summary>
        /// Last pair of the set, for the sixth status text colour; it follows the same
        /// slot-then-player order as every pair above.
        /// </summary>
        private static object GameStatusTextColor6Player(ScoreboardStartingSlotViewModel slot)
        {
            return slot.Team1Player;
        }
    }
}
