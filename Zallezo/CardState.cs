/*
 * Card states numbered 0 (InStart) to 8 (InMulliganStart) in listed order.
 */
namespace Zallezo
{
	public enum CardState
	{
		InStart,
		InFirstMove,
		InActive,
		InHand,
		InReadyForPlay,
		InPlaying,
		InDestroyed,
		Resume,
		InMulliganStart
	}
}
