/*
 * A league-type category as shown on a lobby tile: its ids, text, the leagues it contains, and two
 * observable fields for the open-team count. Two computed properties build image paths by
 * prefixing SiteSettings.LeagueTypeCategoriesImagesFolder to a stored image name. When no name is
 * stored, they return a bare fallback icon file name instead.
 */
using System.Net.Http;
using Microsoft.Maui;
using Microsoft.Maui.Animations;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using CommunityToolkit.Mvvm.ComponentModel;
using Syncfusion.Maui.ListView;
using CALMEDOR.Communications;

namespace CALMEDOR.Communications
{
    public partial class CALMEDORLeagueTypeCategory : ObservableObject
    {
        public int CALMEDORLeagueTypeCategoryID
        {
            get;
            set;
        }

        public string MobileTileImageName
        {
            get;
            set;
        }

        public string MobileLobbyTitleImageName
        {
            get;
            set;
        }

        public string Title
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        public int PrimaryCALMEDORLeagueTypeID
        {
            get;
            set;
        }

        /// <summary>
        /// The toolkit generates ShowOpenTeamsCount and OpenTeamsCount properties from these
        /// fields. Bound views are notified only when a value goes through those properties;
        /// assigning the public field directly raises no change event.
        /// </summary>
        [ObservableProperty]
        public bool showOpenTeamsCount;

        [ObservableProperty]
        public int openTeamsCount;

        public int MaxTeamsSold
        {
            get;
            set;
        }

        public string RulesPageUrl
        {
            get;
            set;
        }

        public int PlayoffsContestLeagueID
        {
            get;
            set;
        }

        public int FiltersMode
        {
            get; set;
        }

        /// <summary>
        /// Not initialized here, so it is null until assigned.
        /// </summary>
        public List<DraftLobbyLeague> Leagues
        {
            get;
            set;
        }

        /// <summary>
        /// A null or empty name yields "icon_game_fbg.png" with no folder prefix. Otherwise the
        /// result is the folder + the trimmed name + ".png", for example " nfl " becomes the folder
        /// followed by "nfl.png". Plain concatenation is used, so the folder value must already end
        /// with its separator. A whitespace-only name passes the empty check and yields the folder
        /// followed by ".png".
        /// </summary>
        public string LeagueTypeCategoryImageUrl
        {
            get
            {
                string Path = SiteSettings.LeagueTypeCategoriesImagesFolder;
                if (string.IsNullOrEmpty(this.MobileTileImageName))
                {
                    Path = @"icon_game_fbg.png";
                }
                else
                {
                    Path = Path + this.MobileTileImageName.Trim() + ".png";
                }

                return Path;
            }
        }

        /// <summary>
        /// Same rules as LeagueTypeCategoryImageUrl, but it reads MobileLobbyTitleImageName; the
        /// fallback is the same icon.
        /// </summary>
        public string LeagueTypeCategoryLobbyTitleImageUrl
        {
            get
            {
                string Path = SiteSettings.LeagueTypeCategoriesImagesFolder;
                if (string.IsNullOrEmpty(this.MobileLobbyTitleImageName))
                {
                    Path = @"icon_game_fbg.png";
                }
                else
                {
                    Path = Path + this.MobileLobbyTitleImageName.Trim() + ".png";
                }

                return Path;
            }
        }
    }

}
