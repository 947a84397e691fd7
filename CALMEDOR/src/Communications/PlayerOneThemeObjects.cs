/*
 * Describes a selectable theme with its colors, intro image and draft start sound. Image and sound
 * names are derived from the stored fields on each read, and toggling Selected updates both the
 * border width and the radio indicator image.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace CALMEDOR.Communications
{
	public partial class PlayerOneTheme : ObservableObject
	{
        public int PlayerOneThemeID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string CssName { get; set; }
        public bool Active { get; set; }
        public string IntroImage { get; set; }
        public string IntroImageMobile { get; set; }
        public string IntroImageUrl
        {
            get
            {
                // The URL is built from IntroImageMobile, not IntroImage; a null or empty value
                // gives "empty_theme.png" with no folder prefix.
                string ImageUrl = SiteSettings.PlayerOneThemesFolder;
                if (String.IsNullOrEmpty(this.IntroImageMobile))
                    ImageUrl = "empty_theme.png";
                else
                    ImageUrl += this.IntroImageMobile.Trim();
                return ImageUrl;
            }
        }

        public string Color1 { get; set; }
        public string Color2 { get; set; }
        public string Color3 { get; set; }
        public string Color4 { get; set; }

        public string DraftStartSoundEffect
        {
            get
            {
                string fileName = "iphone-ding-sound.mp3";  //default to standard ding
                // Only theme IDs 1, 2 and 37 have their own sound; any other ID, including 0,
                // keeps the default ding.
                switch (this.PlayerOneThemeID)
                {
                    case 1:
                        fileName = "p1_draft_theme1.mp3";
                        break;
                    case 2:
                        fileName = "p1_draft_theme2.mp3";
                        break;
                    case 37:
                        fileName = "p1_draft_theme4.mp3";
                        break;
                }
                return fileName;
            }
        }


        /// <summary>
        /// Both dependent properties are listed so a bound view refreshes its border and radio
        /// image whenever Selected changes.
        /// </summary>
        [ObservableProperty, NotifyPropertyChangedFor(nameof(BorderWidth)), NotifyPropertyChangedFor(nameof(ThemeSelectedIndicatorUrl))]
        public bool selected;

        /// <summary>
        /// 4 when selected and 0 otherwise, matching the other selectable classes.
        /// </summary>
        public int BorderWidth
        {
            get
            {
                if (Selected)
                    return 4;
                else
                    return 0;
            }
        }

        public string ThemeSelectedIndicatorUrl
        {
            get
            {
                if (Selected)
                    return "radio_selected.png";
                else
                    return "radio_unselected.png";
            }
        }

        public int SortOrder { get; set; }

        public bool EmptyTheme { get; set; }
    }
}
