/*
 * Holds the styling and search-panel state for the admin-mode draft room view model, as one part
 * of a partial class. The CommunityToolkit source generator turns each field marked
 * ObservableProperty into a public property named with its first letter capitalized, such as
 * KFrameStyle or QBLabelStyle. That property raises PropertyChanged when assigned, so bound views
 * pick up a replaced Style or value. Field initializers build fresh Style objects for every
 * instance: neutral frames, position-colored labels, solid position-colored frames, and search
 * frame and icon styles, with all colors taken from CALMEDORConstants. The remaining fields carry
 * flags and text for a positions-at-max message, the ADP and rank columns, and the search panel,
 * and keep their type defaults until other code sets them.
 */
namespace CALMEDOR.ViewModels;


using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;

using CALMEDOR.Constants;
using CALMEDOR.Views;

using Syncfusion.Maui.ListView;

using Application = Microsoft.Maui.Controls.Application;

public partial class DraftRoomAdminModePageViewModel( ) : BaseViewModel
{
    /// <summary>
    /// Neutral frame style with a page-background fill and the standard border. Only assigning a
    /// whole new Style through the generated KFrameStyle property notifies bindings; changing this
    /// instance's setters in place raises no PropertyChanged from the property.
    /// </summary>
    [ObservableProperty]
    private Style kFrameStyle = new Style( typeof( Frame ) )
    {
        Setters =
        {
            new Setter
            {
                Property = Frame.BackgroundColorProperty,
                Value = CALMEDORConstants.kBackgroundColor
            },
            new Setter
            {
                Property = Frame.BorderColorProperty,
                Value = CALMEDORConstants.kBorderColor
            }
        }
    };

    /// <summary>
    /// Starts with the same setters as the K frame style, but it is a separate Style instance.
    /// Either one can therefore be replaced without affecting the other.
    /// </summary>
    [ObservableProperty]
    private Style dSTFrameStyle = new Style( typeof( Frame ) )
    {
        Setters =
        {
            new Setter
            {
                Property = Frame.BackgroundColorProperty,
                Value = CALMEDORConstants.kBackgroundColor
            },
            new Setter
            {
                Property = Frame.BorderColorProperty,
                Value = CALMEDORConstants.kBorderColor
            }
        }
    };

    /// <summary>
    /// A third independent copy of the neutral frame look, with its own generated property and
    /// change notification.
    /// </summary>
    [ObservableProperty]
    private Style rookiesOnlyFrameStyle = new Style( typeof( Frame ) )
    {
        Setters =
        {
            new Setter
            {
                Property = Frame.BackgroundColorProperty,
                Value = CALMEDORConstants.kBackgroundColor
            },
            new Setter
            {
                Property = Frame.BorderColorProperty,
                Value = CALMEDORConstants.kBorderColor
            }
        }
    };

    /// <summary>
    /// Label styles set only the background color. Text color, font and size are left to the label
    /// itself or to other styles.
    /// </summary>
    [ObservableProperty]
    private Style qBLabelStyle = new Style( typeof( Label ) )
    {
        Setters =
        {
            new Setter
            {
                Property = Label.BackgroundColorProperty,
                Value = CALMEDORConstants.kQuarterbackPositionColor
            }
        }
    };

    /// <summary>
    /// Same pattern as the QB label style, with the running back position color as the fill.
    /// </summary>
    [ObservableProperty]
    private Style rBLabelStyle = new Style( typeof( Label ) )
    {
        Setters =
        {
            new Setter
            {
                Property = Label.BackgroundColorProperty,
                Value = CALMEDORConstants.kRunningbackPositionColor
            }
        }
    };

    [ObservableProperty]
    private Style wRLabelStyle = new Style( typeof( Label ) )
    {
        Setters =
        {
            new Setter
            {
                Property = Label.BackgroundColorProperty,
                Value = CALMEDORConstants.kWideReceiverPositionColor
            }
        }
    };

    [ObservableProperty]
    private Style tELabelStyle = new Style( typeof( Label ) )
    {
        Setters =
        {
            new Setter
            {
                Property = Label.BackgroundColorProperty,
                Value = CALMEDORConstants.kTightendPositionColor
            }
        }
    };

    /// <summary>
    /// Flex gets its own color constant rather than reusing one of the position colors.
    /// </summary>
    [ObservableProperty]
    private Style flexLabelStyle = new Style( typeof( Label ) )
    {
        Setters =
        {
            new Setter
            {
                Property = Label.BackgroundColorProperty,
                Value = CALMEDORConstants.kFlexPositionColor
            }
        }
    };

    [ObservableProperty]
    private Style kLabelStyle = new Style( typeof( Label ) )
    {
        Setters =
        {
            new Setter
            {
                Property = Label.BackgroundColorProperty,
                Value = CALMEDORConstants.kKPositionColor
            }
        }
    };

    /// <summary>
    /// Background uses the DST position color from the constants class.
    /// </summary>
    [ObservableProperty]
    private Style dSTLabelStyle = new Style( typeof( Label ) )
    {
        Setters =
        {
            new Setter
            {
                Property = Label.BackgroundColorProperty,
                Value = CALMEDORConstants.kDSTPositionColor
            }
        }
    };

    /// <summary>
    /// Uses a rookie-only status color instead of a position color, though it is shaped like the
    /// position label styles.
    /// </summary>
    [ObservableProperty]
    private Style rookiesOnlyLabelStyle = new Style( typeof( Label ) )
    {
        Setters =
        {
            new Setter
            {
                Property = Label.BackgroundColorProperty,
                Value = CALMEDORConstants.kRookieOnlyStatusColor
            }
        }
    };

    /// <summary>
    /// The DraftPosBorder styles set fill and border to the same color, so the frame shows as one
    /// solid block with no contrasting outline. For example, both setters here use
    /// kQuarterbackPositionColor.
    /// </summary>
    [ObservableProperty]
    private Style qBDraftPosBorderFrameStyle = new Style( typeof( Frame ) )
    {
        Setters =
        {
            new Setter
            {
                Property = Frame.BackgroundColorProperty,
                Value = CALMEDORConstants.kQuarterbackPositionColor
            },
            new Setter
            {
                Property = Frame.BorderColorProperty,
                Value = CALMEDORConstants.kQuarterbackPositionColor
            }
        }
    };

    /// <summary>
    /// Running back variant of the solid frame: fill and border are both kRunningbackPositionColor.
    /// </summary>
    [ObservableProperty]
    private Style rBDraftPosBorderFrameStyle = new Style( typeof( Frame ) )
    {
        Setters =
        {
            new Setter
            {
                Property = Frame.BackgroundColorProperty,
                Value = CALMEDORConstants.kRunningbackPositionColor
            },
            new Setter
            {
                Property = Frame.BorderColorProperty,
                Value = CALMEDORConstants.kRunningbackPositionColor
            }
        }
    };

    [ObservableProperty]
    private Style wRDraftPosBorderFrameStyle = new Style( typeof( Frame ) )
    {
        Setters =
        {
            new Setter
            {
                Property = Frame.BackgroundColorProperty,
                Value = CALMEDORConstants.kWideReceiverPositionColor
            },
            new Setter
            {
                Property = Frame.BorderColorProperty,
                Value = CALMEDORConstants.kWideReceiverPositionColor
            }
        }
    };

    /// <summary>
    /// Tight end variant, built from the same single color for fill and border.
    /// </summary>
    [ObservableProperty]
    private Style tEDraftPosBorderFrameStyle = new Style( typeof( Frame ) )
    {
        Setters =
        {
            new Setter
            {
                Property = Frame.BackgroundColorProperty,
                Value = CALMEDORConstants.kTightendPositionColor
            },
            new Setter
            {
                Property = Frame.BorderColorProperty,
                Value = CALMEDORConstants.kTightendPositionColor
            }
        }
    };

    [ObservableProperty]
    private Style flexDraftPosBorderFrameStyle = new Style( typeof( Frame ) )
    {
        Setters =
        {
            new Setter
            {
                Property = Frame.BackgroundColorProperty,
                Value = CALMEDORConstants.kFlexPositionColor
            },
            new Setter
            {
                Property = Frame.BorderColorProperty,
                Value = CALMEDORConstants.kFlexPositionColor
            }
        }
    };

    /// <summary>
    /// Kicker variant, matching the kicker label style's color so a label and frame for the same
    /// position share one fill.
    /// </summary>
    [ObservableProperty]
    private Style kDraftPosBorderFrameStyle = new Style( typeof( Frame ) )
    {
        Setters =
        {
            new Setter
            {
                Property = Frame.BackgroundColorProperty,
                Value = CALMEDORConstants.kKPositionColor
            },
            new Setter
            {
                Property = Frame.BorderColorProperty,
                Value = CALMEDORConstants.kKPositionColor
            }
        }
    };

    [ObservableProperty]
    private Style dSTDraftPosBorderFrameStyle = new Style( typeof( Frame ) )
    {
        Setters =
        {
            new Setter
            {
                Property = Frame.BackgroundColorProperty,
                Value = CALMEDORConstants.kDSTPositionColor
            },
            new Setter
            {
                Property = Frame.BorderColorProperty,
                Value = CALMEDORConstants.kDSTPositionColor
            }
        }
    };

    /// <summary>
    /// Rookie-only solid frame, paired with the rookie-only label style through the shared status
    /// color.
    /// </summary>
    [ObservableProperty]
    private Style rookiesOnlyDraftPosBorderFrameStyle = new Style( typeof( Frame ) )
    {
        Setters =
        {
            new Setter
            {
                Property = Frame.BackgroundColorProperty,
                Value = CALMEDORConstants.kRookieOnlyStatusColor
            },
            new Setter
            {
                Property = Frame.BorderColorProperty,
                Value = CALMEDORConstants.kRookieOnlyStatusColor
            }
        }
    };

    /// <summary>
    /// Same fill as the neutral frames; only the border color differs, using the search frame
    /// border constant.
    /// </summary>
    [ObservableProperty]
    private Style searchFrameStyle = new Style( typeof( Frame ) )
    {
        Setters =
        {
            new Setter
            {
                Property = Frame.BackgroundColorProperty,
                Value = CALMEDORConstants.kBackgroundColor
            },
            new Setter
            {
                Property = Frame.BorderColorProperty,
                Value = CALMEDORConstants.kSearchFrameBorderColor
            }
        }
    };

    /// <summary>
    /// Icon style that requests a 30 by 30 size and sets the tint from the original search icon
    /// tint constant.
    /// </summary>
    [ObservableProperty]
    private Style searchIconStyle = new Style( typeof( Image ) )
    {
        Setters =
        {
            new Setter
            {
                Property = Image.HeightRequestProperty,
                Value = 30
            },
            new Setter
            {
                Property = Image.WidthRequestProperty,
                Value = 30
            },
            new Setter
            {
                Property = Image.TintColorProperty,
                Value = CALMEDORConstants.kSearchIconTintColorOriginal
            }
        }
    };

    /// <summary>
    /// Smaller 25 by 25 variant with the white tint constant. Views can switch between it and the
    /// 30 by 30 style by binding to either generated property.
    /// </summary>
    [ObservableProperty]
    private Style searchIconWhiteStyle = new Style( typeof( Image ) )
    {
        Setters =
        {
            new Setter
            {
                // Height and width get equal values, so the icon is requested square.
                Property = Image.HeightRequestProperty,
                Value = 25
            },
            new Setter
            {
                Property = Image.WidthRequestProperty,
                Value = 25
            },
            new Setter
            {
                Property = Image.TintColorProperty,
                Value = CALMEDORConstants.kSearchIconTintColorWhite
            }
        }
    };

    /// <summary>
    /// Defaults to false, so a view bound to it hides the message until something sets it.
    /// </summary>
    [ObservableProperty]
    private bool showPositionsAtMaxMessage;

    /// <summary>
    /// Starts as null until assigned. A bound label shows nothing until a message is set.
    /// </summary>
    [ObservableProperty]
    private string positionsAtMaxMessage;

    /// <summary>
    /// Starts false. Nothing in this part of the class ties it to the rank column flag below, so
    /// both can be true or false at once.
    /// </summary>
    [ObservableProperty]
    private bool showADPColumnForAvailablePlayers;

    /// <summary>
    /// Independent of the ADP flag. Any rule that only one column shows must be kept by the code
    /// that sets them.
    /// </summary>
    [ObservableProperty]
    private bool showRankColumnForAvailablePlayers;

    /// <summary>
    /// The generator produces PlayerSearchText along with partial OnPlayerSearchTextChanging and
    /// OnPlayerSearchTextChanged hooks, which another part of the class may implement to react to
    /// typing.
    /// </summary>
    [ObservableProperty]
    private string playerSearchText;

    /// <summary>
    /// Starts false, so the search panel is hidden until it is set.
    /// </summary>
    [ObservableProperty]
    private bool showSearchPanel;

    /// <summary>
    /// An int with default 0. A view that binds its height to this value gets zero height until it
    /// is assigned.
    /// </summary>
    [ObservableProperty]
    private int searchPanelHeight;

    /// <summary>
    /// Button caption, null until set. The button shows no text until another part of the class
    /// assigns a label.
    /// </summary>
    [ObservableProperty]
    private string switchBetweenRankAndADPButtonLabel;
}
