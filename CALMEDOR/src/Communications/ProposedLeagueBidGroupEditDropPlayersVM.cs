namespace CALMEDOR.Communications
{
    /// <summary>
    /// Working state for editing one league's drop players, including their order and the roster
    /// players that can still be added.
    /// </summary>
    public class ProposedLeagueBidGroupEditDropPlayersVM
    {
        public int LeagueID { get; set; }
        public string LeagueName { get; set; }

        public int TeamID { get; set; }
        public string TeamName { get; set; }

        public List<ProposedLeagueBidGroup_DropPlayer> DropPlayers { get; set; }

        /// <summary>
        /// Independent players not associated with a global bid group
        /// </summary>
        public List<CreateGlobalBidGroupVM_RosteredPlayer> RosteredPlayers { get; set; }


        /// <summary>
        /// Builds a new filtered list on every read, so changes to the list it returns do not
        /// change DropPlayers.
        /// </summary>
        public List<ProposedLeagueBidGroup_DropPlayer> ValidDropPlayers { get { return DropPlayers.FindAll(dp => dp.Valid); } }

        /// <summary>
        /// Need to be set up on every load of the collection vm
        /// </summary>
        public void SetUpDownDropButtonVisibility()
        {
            // Sort by player priority
            DropPlayers.Sort((x, y) => x.Priority.CompareTo(y.Priority));

            // On initial load, the players will have no priority so we need to set one
            int priority = 1;
            // Numbers only the valid players 1, 2, 3...; invalid ones keep the priority they had,
            // so sorting first keeps the existing order.
            foreach (ProposedLeagueBidGroup_DropPlayer dropPlayer in ValidDropPlayers)
            {
                dropPlayer.Priority = priority;
                priority++;
            }

            // Now need to decide which up and down buttons are visible
            // If there's one player (and that player is valid) no buttons are visible
            // If there are 2 players, the first player (by priority) can go down and the second player can go up
            var numberOfValidDropPlayers = ValidDropPlayers.Count;
            // With three valid players the first shows only Down, the middle one both, and the
            // last only Up; a single player shows neither.
            int counter = 1;
            foreach (ProposedLeagueBidGroup_DropPlayer dropPlayer in ValidDropPlayers)
            {
                dropPlayer.ShowUpButton = counter > 1;
                dropPlayer.ShowDownButton = counter < numberOfValidDropPlayers;
                counter++;
            }

            // Now we need to disable all roster players that have been added to the bid group
            foreach (CreateGlobalBidGroupVM_RosteredPlayer rp in RosteredPlayers)
            {
                // Matched by PlayerID against every drop player, valid or not, so a roster player
                // already in the group cannot be added twice.
                rp.AddedToGlobalBidGroup = DropPlayers.Exists(dp => dp.PlayerID == rp.PlayerID);
            }

        }

        /// <summary>
        /// To be used when passing the object through a deep copy to allow the world to edit the content without changing the original content if the editiing needs to be cancelled/abandoned etc.
        /// If accepted, the edited content will be saved back.
        /// </summary>
        public ProposedLeagueBidGroupEditDropPlayersVM DeepCopy()
        {
            // MemberwiseClone copies only the top level; both lists are rebuilt below so edits to
            // the copy leave the original's players alone.
            ProposedLeagueBidGroupEditDropPlayersVM proposedLeagueBidGroupEditDropPlayersVM = (ProposedLeagueBidGroupEditDropPlayersVM)this.MemberwiseClone();

            List<ProposedLeagueBidGroup_DropPlayer> dropPlayers = new List<ProposedLeagueBidGroup_DropPlayer>();
            List<CreateGlobalBidGroupVM_RosteredPlayer> rosteredPlayers = new List<CreateGlobalBidGroupVM_RosteredPlayer>();

            foreach (ProposedLeagueBidGroup_DropPlayer dp in this.DropPlayers)
            {
                // Each player is copied on its own, so changing a flag or priority on the copy
                // does not change the original.
                ProposedLeagueBidGroup_DropPlayer copy2 = dp.Copy();

                dropPlayers.Add(copy2);
            }

            foreach (CreateGlobalBidGroupVM_RosteredPlayer rp in RosteredPlayers)
            {
                CreateGlobalBidGroupVM_RosteredPlayer copy3 = rp.Copy();

                rosteredPlayers.Add(copy3);
            }

            proposedLeagueBidGroupEditDropPlayersVM.DropPlayers = dropPlayers;
            proposedLeagueBidGroupEditDropPlayersVM.RosteredPlayers = rosteredPlayers;

            return proposedLeagueBidGroupEditDropPlayersVM;
        }

        /// <summary>
        /// Both lists start empty so SetUpDownDropButtonVisibility and DeepCopy can run before any
        /// data is loaded.
        /// </summary>
        public ProposedLeagueBidGroupEditDropPlayersVM()
        {
            DropPlayers = new List<ProposedLeagueBidGroup_DropPlayer>();
            RosteredPlayers = new List<CreateGlobalBidGroupVM_RosteredPlayer>();
        }
    }
}
