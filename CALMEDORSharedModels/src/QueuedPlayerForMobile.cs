/*
 * Represents one entry in a user's draft queue for the mobile client. Queue order, player
 * identity, team, ADP and fantasy point figures come from JSON; display helpers and
 * button-visibility flags are excluded from it. Display properties are recomputed on each read
 * from Position, names, team and SportsDataForeignKey, mapping PK and DF codes to labels, resource
 * styles and image paths. The four button flags raise PropertyChanged only when their value
 * changes, so the view can show or hide the draft, remove and reorder buttons per row.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using Xamarin.Forms;

namespace CALMEDOR.Shared.Models
{
    public class QueuedPlayerForMobile : INotifyPropertyChanged
    {
        [JsonIgnore]
        private bool showDraftButton = false;
        [JsonIgnore]
        private bool showRemoveButton = false;
        [JsonIgnore]
        private bool showUpButton = false;
        [JsonIgnore]
        private bool showDownButton = false;

        public QueuedPlayerForMobile()
        {

        }

        public int QueueRank { get; set; }
        public string PlayerID { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string Position { get; set; }

        /// <summary>
        /// Trims before matching, so PK and DF map to K and DST even with padding; other codes come
        /// back untrimmed, and a null Position throws.
        /// </summary>
        [JsonIgnore]
        public string PositionLabel
        {
            get
            {
                switch (this.Position.Trim())
                {
                    case "PK":
                        return "K";
                    case "DF":
                        return "DST";
                    default:
                        return this.Position;
                }
            }
        }

        /// <summary>
        /// Compares the lowercased but untrimmed code, so unknown or padded codes get PosColorFLEX;
        /// the resource dictionary is read on every get.
        /// </summary>
        [JsonIgnore]
        public Style PositionColor
        {
            get
            {
                switch (this.Position.ToLower())
                {
                    case "qb":
                        return Application.Current.Resources["PosColorQB"] as Style;
                    case "rb":
                        return Application.Current.Resources["PosColorRB"] as Style;
                    case "wr":
                        return Application.Current.Resources["PosColorWR"] as Style;
                    case "te":
                        return Application.Current.Resources["PosColorTE"] as Style;
                    case "pk":
                        return Application.Current.Resources["PosColorPK"] as Style;
                    case "df":
                        return Application.Current.Resources["PosColorDST"] as Style;
                    default:
                        return Application.Current.Resources["PosColorFLEX"] as Style;
                }
            }
        }

        public string NFLTeam { get; set; }
        public int ByeWeek { get; set; }
        public decimal ADP { get; set; }
        public decimal ProjectedFantasyPoints { get; set; }
        public decimal PreviousYearFantasyPoints { get; set; }

        public string SportsDataForeignKey { get; set; }

        /// <summary>
        /// NFLTeam and Position are both trimmed and must be non-null; "ABC " with "WR" gives "ABC
        /// WR".
        /// </summary>
        [JsonIgnore]
        public string NFLTeamAndPositionLabel { get { return this.NFLTeam.Trim() + " " + this.Position.Trim(); } }

        /// <summary>
        /// Only an exact "DF" returns FirstName alone, since defense rows keep their display name
        /// there.
        /// </summary>
        [JsonIgnore]
        public string FullName { get { return (this.Position == "DF") ? this.FirstName : this.FirstName + " " + this.LastName; } }

        /// <summary>
        /// A first name starting with J and last name X yields "J. X". Defense rows return
        /// FirstName, and a null or empty first name returns LastName without calling Substring.
        /// </summary>
        [JsonIgnore]
        public string FirstInitialAndLastName
        {
            get
            {
                if (this.Position == "DF")
                    return this.FirstName;

                if (string.IsNullOrEmpty(this.FirstName))
                    return this.LastName;

                return this.FirstName.Substring(0, 1) + ". " + this.LastName;
            }
        }

        /// <summary>
        /// Defenses map to the trimmed team code with .png inside the headshot folder. Other
        /// players use the trimmed SportsDataForeignKey with .jpg, or the bare name anonymous.png,
        /// without the folder, when the key is null or empty.
        /// </summary>
        [JsonIgnore]
        public string HeadshotImageUrl
        {
            get
            {
                var url = SiteSettings.PlayerHeadshotsFolder;

                if (this.Position == "DF")
                {
                    url = url + this.NFLTeam.Trim() + ".png";
                }
                else
                {
                    if (string.IsNullOrEmpty(this.SportsDataForeignKey))
                    {
                        url = "anonymous.png";
                    }
                    else
                    {
                        url = url + this.SportsDataForeignKey.Trim() + ".jpg";
                    }
                }

                return url;
            }
        }

        /// <summary>
        /// The field is updated and PropertyChanged raised with this property's name only on an
        /// actual change, so reassigning the same value causes no rebinding; the other three flags
        /// follow the same pattern.
        /// </summary>
        [JsonIgnore]
        public bool ShowDraftButton
        {
            get
            {
                return this.showDraftButton;
            }

            set
            {
                if (value != this.showDraftButton)
                {
                    this.showDraftButton = value;
                    this.NotifyPropertyChanged();
                }
            }
        }

        [JsonIgnore]
        public bool ShowRemoveButton
        {
            get
            {
                return this.showRemoveButton;
            }

            set
            {
                if (value != this.showRemoveButton)
                {
                    this.showRemoveButton = value;
                    this.NotifyPropertyChanged();
                }
            }
        }

        [JsonIgnore]
        public bool ShowUpButton
        {
            get
            {
                return this.showUpButton;
            }

            set
            {
                if (value != this.showUpButton)
                {
                    this.showUpButton = value;
                    this.NotifyPropertyChanged();
                }
            }
        }

        [JsonIgnore]
        public bool ShowDownButton
        {
            get
            {
                return this.showDownButton;
            }

            set
            {
                if (value != this.showDownButton)
                {
                    this.showDownButton = value;
                    this.NotifyPropertyChanged();
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the calling setter's name, and no event is raised when nothing
        /// is subscribed.
        /// </summary>
        private void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
