/*
 * Edits the drop players of one team's proposed league bid group. Call
 * SetUpDownDropButtonVisibility after any change to DropPlayers: it orders the players by
 * priority, renumbers the valid ones, and refreshes the button flags and roster marks. DeepCopy
 * gives a copy whose lists can change without touching this instance's lists.
 */
using System;
using System.Collections.Generic;

namespace CALMEDOR.Shared.Models
{
    public class ProposedLeagueBidGroupEditDropPlayersVM
    {
        public int LeagueID { get; set; }
        public string LeagueName { get; set; }
        public int TeamID { get; set; }
        public string TeamName { get; set; }
        public List<ProposedLeagueBidGroup_DropPlayer> DropPlayers { get; set; }
        public List<CreateGlobalBidGroupVM_RosteredPlayer> RosteredPlayers { get; set; }
        /// <summary>
        /// Built by FindAll on every read, so it returns a new list that reflects the current Valid
        /// flags, and adding to that list does not change DropPlayers.
        /// </summary>
        public List<ProposedLeagueBidGroup_DropPlayer> ValidDropPlayers
        {
            get
            {
                return DropPlayers.FindAll(dp => dp.Valid == true);
            }
        }
        public void SetUpDownDropButtonVisibility()
        {
            DropPlayers.Sort((x, y) => x.Priority.CompareTo(y.Priority));

            // Only valid players are renumbered 1..n in sorted order, and invalid ones keep their
            // old priority. For example, priorities 1 (invalid), 2 (valid) and 3 (valid) become 1,
            // 1 and 2.
            int p = 1;
            foreach (ProposedLeagueBidGroup_DropPlayer dp in ValidDropPlayers)
            {
                dp.Priority = p;
                p++;
            }

            int x = 1;
            foreach (ProposedLeagueBidGroup_DropPlayer dp in ValidDropPlayers)
            {
                dp.ShowUpButton = x > 1;
                // The first valid player gets no up button and the last gets no down button, so a
                // lone valid player gets neither.
                dp.ShowDownButton = x < ValidDropPlayers.Count;
                x++;
            }

            foreach (CreateGlobalBidGroupVM_RosteredPlayer rp in RosteredPlayers)
            {
                // Matches against every entry in DropPlayers, whether valid or not.
                rp.AddedToGlobalBidGroup = DropPlayers.Exists(dp => dp.PlayerID == rp.PlayerID);
            }
        }
        public ProposedLeagueBidGroupEditDropPlayersVM()
        {
            DropPlayers = new List<ProposedLeagueBidGroup_DropPlayer>();
            RosteredPlayers = new List<CreateGlobalBidGroupVM_RosteredPlayer>();
        }

        public ProposedLeagueBidGroupEditDropPlayersVM DeepCopy()
        {
            // MemberwiseClone copies the IDs and names, and both lists are then replaced by new
            // lists filled from each item's Copy().
            ProposedLeagueBidGroupEditDropPlayersVM plbgedp = (ProposedLeagueBidGroupEditDropPlayersVM)this.MemberwiseClone();
            List<ProposedLeagueBidGroup_DropPlayer> dropPlayers = new List<ProposedLeagueBidGroup_DropPlayer>();
            List<CreateGlobalBidGroupVM_RosteredPlayer> rostredPlayers = new List<CreateGlobalBidGroupVM_RosteredPlayer>();

            foreach (ProposedLeagueBidGroup_DropPlayer dp in DropPlayers)
            {
                ProposedLeagueBidGroup_DropPlayer newDP = dp.Copy();
                dropPlayers.Add(newDP);
            }
            foreach (CreateGlobalBidGroupVM_RosteredPlayer rp in RosteredPlayers)
            {
                CreateGlobalBidGroupVM_RosteredPlayer newRP = rp.Copy();
                rostredPlayers.Add(newRP);
            }
            plbgedp.DropPlayers = dropPlayers;
            plbgedp.RosteredPlayers = rostredPlayers;

            return plbgedp;
        }
    }
}
