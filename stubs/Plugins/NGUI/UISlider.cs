// Stand-in for NGUI's UISlider: a progress bar the user can drag (no dragging here).
public class UISlider : UIProgressBar
{
}
