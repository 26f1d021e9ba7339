/*
 * Asks for a UI sound effect by clip index, through the AudioPlaySFX notification that
 * SoundController observes.
 */
namespace IxlaVel.Gaming.Engine
{
	public static class _SFXController
	{
		public static void AudioPlaySFX(int clipNo)
		{
			NotificationCentre.PostNotification(new Notification(null, "AudioPlaySFX", clipNo));
		}
	}
}
