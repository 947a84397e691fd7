/*
 * Declares a contract for playing an audio file given its file name.
 */
namespace CALMEDOR
{
    public interface IAudio
    {
        void PlayAudioFile(string fileName);
    }
}
