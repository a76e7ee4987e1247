namespace Zallezo
{
	/// <summary>
	/// Voice clips by name, as BgmPattern and SePattern name the music and sounds. It has no values,
	/// as SoundPath holds no voice paths.
	/// </summary>
	public enum VoicePattern
	{
	}
}
