/*
 * The bite sound, which the timer fetches through DependencyService.
 */
namespace TimeYourBites.Utilities
{
    public interface ISoundService
    {
        void PlaySound();
    }
}
