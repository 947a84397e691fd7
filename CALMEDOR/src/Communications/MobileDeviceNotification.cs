/*
 * A push-notification record for one site user: its type code, the league it concerns, eight
 * string parameters, and flags and timestamps for creation, sending and acknowledgement.
 * LaunchCategory turns the numeric type code into the app area to open when the notification is
 * launched, and any code it does not list maps to None.
 */
using System.Net.Http;
using Microsoft.Maui;
using Microsoft.Maui.Animations;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using System;
using System.Diagnostics.Contracts;
using CommunityToolkit.Mvvm.ComponentModel;
using Syncfusion.Maui.ListView;
using CALMEDOR.Communications;


namespace CALMEDOR.Communications
{
    public class MobileDeviceNotification
    {
        public int NotificationID
        {
            get;
            set;
        }

        public int SiteUserID
        {
            get;
            set;
        }

        public int NotificationTypeCode
        {
            get;
            set;
        }

        public int LeagueID
        {
            get;
            set;
        }

        public string LeagueName
        {
            get;
            set;
        }

        /// <summary>
        /// Param1 to Param8 are generic string slots; nothing in this class reads or interprets
        /// them.
        /// </summary>
        public string Param1
        {
            get;
            set;
        }

        public string Param2
        {
            get;
            set;
        }

        public string Param3 { get; set; }

        public string Param4
        {
            get;
            set;
        }

        public string Param5
        {
            get;
            set;
        }

        public string Param6
        {
            get;
            set;
        }

        public string Param7 { get; set; }

        public string Param8
        {
            get;
            set;
        }

        public DateTime CreatedDateTime
        {
            get;
            set;
        }

        public bool NotificationSent
        {
            get;
            set;
        }

        /// <summary>
        /// This is non-nullable, so until it is assigned it holds DateTime.MinValue;
        /// NotificationSent is the separate flag.
        /// </summary>
        public DateTime NotificationSentDateTime
        {
            get;
            set;
        }

        public bool NotificationAcknowledged
        {
            get;
            set;
        }

        public string PushNotificationService
        {
            get;
            set;
        }

        public string DeviceType
        {
            get; set;
        }

        public string MobileDeviceIdentifier
        {
            get; set;
        }

        /// <summary>
        /// Codes 1, 2, 7, 8, 9, 11 and 12 open the draft room, 3 and 4 open trades, 13 opens league
        /// chat and 100 is Custom. Any other value, such as 5, 10 or the default 0, gives None. The
        /// value is computed again on every read, so changing NotificationTypeCode changes it at
        /// once.
        /// </summary>
        public NotificationTypeLaunchCategory LaunchCategory
        {
            get
            {
                switch (NotificationTypeCode)
                {
                    case 1:
                    case 2:
                    case 7:
                    case 8:
                    case 9:
                    case 11:
                    case 12: return NotificationTypeLaunchCategory.DraftRoom;
                    case 3:
                    case 4: return NotificationTypeLaunchCategory.Trade;
                    case 13: return NotificationTypeLaunchCategory.LeagueChat;
                    case 100: return NotificationTypeLaunchCategory.Custom;
                    default: return NotificationTypeLaunchCategory.None;
                }
            }
        }

    }
}
