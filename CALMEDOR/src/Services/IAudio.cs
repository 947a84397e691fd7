/*
 * Declares one operation that plays an audio file named by a string.
 */
namespace CALMEDOR.Services
{
    public interface IAudio
    {
        void PlayAudioFile(string fileName);
    }
}
