/*
 * Holds one draft pick as shown on a trade screen, and builds display text and key strings from
 * its season, round, pick number and team name. SetActualRoundPickDescription must be called after
 * those values and DraftRoundLabel are set, because it writes both description strings once and
 * nothing rebuilds them later. The AddedToTrade flag is generated by the MVVM toolkit and raises
 * change notifications for the button label and style, so a bound button switches between "TRADE"
 * and "ADDED" when the flag changes.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace CALMEDOR.Communications
{
    public partial class DraftPickForTradeViewModel : ObservableObject
    {
        public bool CurrentSeason { get; set; }
        public int DraftRoundNumber { get; set; }
        public int DraftSeason { get; set; }
        public int DraftPickTeamID { get; set; }
        public string DraftPickTeamName { get; set; }
        public string DraftPickDescription { get; set; }
        public int ActualRoundPickNumber { get; set; }
        public string ActualRoundPickDescription { get; set; }
        public string DraftRoundLabel { get; set; }
        /// <summary>
        /// A pick number of 0 means only the round is known, so the label is the round as an
        /// ordinal; otherwise it is round dot two-digit pick. For example, round 2 with pick 0
        /// gives "2nd" and round 2 with pick 7 gives "2.07". Only the listed round numbers get
        /// "st", "nd" or "rd"; every other round falls to the default, so round 11 gives "11th".
        /// </summary>
        public string DraftRoundLabelForTransactionsReport
        {
            get
            {
                string roundLabel = string.Empty;
                switch (DraftRoundNumber)
                {
                    case 1:
                    case 21:
                    case 31:
                        if (ActualRoundPickNumber == 0)
                        {
                            roundLabel = DraftRoundNumber.ToString() + "st";
                        }
                        else
                        {
                            roundLabel = DraftRoundNumber.ToString() + "." + ActualRoundPickNumber.ToString("00");
                        }
                        break;
                    case 2:
                    case 22:
                    case 32:
                        if (ActualRoundPickNumber == 0)
                        {
                            roundLabel = DraftRoundNumber.ToString() + "nd";
                        }
                        else
                        {
                            roundLabel = DraftRoundNumber.ToString() + "." + ActualRoundPickNumber.ToString("00");
                        }
                        break;
                    case 3:
                    case 23:
                    case 33:
                        if (ActualRoundPickNumber == 0)
                        {
                            roundLabel = DraftRoundNumber.ToString() + "rd";
                        }
                        else
                        {
                            roundLabel = DraftRoundNumber.ToString() + "." + ActualRoundPickNumber.ToString("00");
                        }
                        break;
                    default:
                        if (ActualRoundPickNumber == 0)
                        {
                            roundLabel = DraftRoundNumber.ToString() + "th";
                        }
                        else
                        {
                            roundLabel = DraftRoundNumber.ToString() + "." + ActualRoundPickNumber.ToString("00");
                        }
                        break;
                }

                return roundLabel;
            }
        }

        /// <summary>
        /// In the current season the text uses the exact pick, so round 1 pick 5 reads as the
        /// season, "Pick 1.05", then the team name in parentheses; in other seasons it uses
        /// DraftRoundLabel in place of the pick.
        /// </summary>
        public void SetActualRoundPickDescription()
        {
            if (CurrentSeason)
            {
                ActualRoundPickDescription = DraftSeason.ToString() + " Pick " + DraftRoundNumber.ToString() + "." + ActualRoundPickNumber.ToString("00") + " (" + DraftPickTeamName + ")";
            }
            else
            {
                ActualRoundPickDescription = DraftSeason.ToString() + " " + DraftRoundLabel + " (" + DraftPickTeamName + ")";
            }

            // The general description always uses DraftRoundLabel, whatever CurrentSeason is.
            DraftPickDescription = DraftSeason.ToString() + " " + DraftRoundLabel + " (" + DraftPickTeamName + ")";
        }

        /// <summary>
        /// Zero padding lets ordinal string comparison follow numeric order, so round 3 pick 12
        /// ends in "_03_12" and sorts after "_03_02". The order holds only while seasons fit in
        /// four digits and rounds and picks fit in two.
        /// </summary>
        public string PickForSorting
        {
            get
            {
                return DraftSeason.ToString("0000") + "_" + DraftRoundNumber.ToString("00") + "_" + ActualRoundPickNumber.ToString("00");
            }
        }

        /// <summary>
        /// Joins team ID, round and season with underscores, unpadded and without the pick number.
        /// Two picks with the same team, round and season therefore get the same identifier.
        /// </summary>
        public string SerializedIdentifier
        {
            get
            {
                return DraftPickTeamID.ToString() + "_" + DraftRoundNumber.ToString() + "_" + DraftSeason.ToString();
            }
        }

        /// <summary>
        /// The toolkit generates the public AddedToTrade property from this field, and setting it
        /// also notifies the two button properties named here.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(
            nameof(AddDraftPickToTradeOfferButtonLabel),
            nameof(AddDraftPickToTradeOfferButtonStyle)
        )]
        private bool addedToTrade;

        public string AddDraftPickToTradeOfferButtonLabel
        {
            get
            {
                if (AddedToTrade == false)
                {
                    return "TRADE";
                }
                else
                {
                    return "ADDED";
                }
            }
        }

        /// <summary>
        /// The "as" cast gives null if the resource found under the key is not a Style.
        /// </summary>
        public Style AddDraftPickToTradeOfferButtonStyle
        {
            get
            {
                if (AddedToTrade == false)
                {
                    return Application.Current.Resources["SetLineupMoveButton"] as Style;
                }
                else
                {
                    return Application.Current.Resources["SetLineupHereButton"] as Style;
                }
            }

        }


        /// <summary>
        /// Copies only the team name and description. Season, round, pick number and the
        /// AddedToTrade flag keep their current values.
        /// </summary>
        public void FillPickDetails(DraftPickForTradeViewModel dp)
        {
            DraftPickTeamName = dp.DraftPickTeamName;
            DraftPickDescription = dp.DraftPickDescription;
        }
    }
}
