// Stand-in for Plugin.Maui.Audio, which NuGet does not serve here. There is no sound device:
// a player takes its audio stream and playing it makes no sound.
// The app takes IAudioManager from its services: register AudioManager for it.
using System;
using System.IO;

namespace Plugin.Maui.Audio
{
    public interface IAudioManager
    {
        IAudioPlayer CreatePlayer(Stream audioStream);
    }

    public interface IAudioPlayer
    {
        void Play();
    }

    public class AudioManager : IAudioManager
    {
        public IAudioPlayer CreatePlayer(Stream audioStream)
        {
            ArgumentNullException.ThrowIfNull(audioStream);
            return new SilentAudioPlayer(audioStream);
        }

        sealed class SilentAudioPlayer : IAudioPlayer
        {
            readonly Stream stream;

            public SilentAudioPlayer(Stream stream) => this.stream = stream;

            public void Play()
            {
                if (!stream.CanRead)
                    throw new ObjectDisposedException(nameof(stream), "The audio stream is closed.");
            }
        }
    }
}
