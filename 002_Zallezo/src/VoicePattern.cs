namespace Zallezo
{
	/// <summary>
	/// Voice clips by name, as BgmPattern and SePattern name the music and sounds. No voice is
	/// recorded yet (SoundPath has no voice paths).
	/// </summary>
	public enum VoicePattern
	{
		None
	}
}
