// Stand-in for Mopups' popup animations (Mopups.Animations, Mopups.Enums.MoveAnimationOptions),
// which NuGet does not serve here. With no screen the popup appears and leaves at once: the
// animations only hold the settings the pages give them.
using Microsoft.Maui;
using Mopups.Enums;
using Mopups.Interfaces;

namespace Mopups.Enums
{
    public enum MoveAnimationOptions
    {
        Center,
        Left,
        Right,
        Top,
        Bottom
    }
}

namespace Mopups.Interfaces
{
    public interface IPopupAnimation
    {
        uint DurationIn { get; set; }
        uint DurationOut { get; set; }
    }
}

namespace Mopups.Animations
{
    public abstract class PopupAnimationBase : IPopupAnimation
    {
        public uint DurationIn { get; set; } = 200;
        public uint DurationOut { get; set; } = 200;
        public Easing EasingIn { get; set; } = Easing.Linear;
        public Easing EasingOut { get; set; } = Easing.Linear;
        public bool HasBackgroundAnimation { get; set; } = true;
    }

    public class FadeAnimation : PopupAnimationBase
    {
    }

    public class MoveAnimation : PopupAnimationBase
    {
        public MoveAnimationOptions PositionIn { get; set; }
        public MoveAnimationOptions PositionOut { get; set; }
    }

    public class ScaleAnimation : MoveAnimation
    {
    }
}
