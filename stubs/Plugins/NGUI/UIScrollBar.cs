// Stand-in for NGUI's UIScrollBar: a slider beside a scroll view.
public class UIScrollBar : UISlider
{
}
