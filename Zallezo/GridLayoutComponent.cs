using UnityEngine;

public class GridLayoutComponent : MonoBehaviour {

	public UIGrid grid;
	private bool inited = false;
	private UIWidget thisWidget;

	// use only on start
	void Start () {
		thisWidget = gameObject.GetComponent<UIWidget>();
		inited = true;
	}
	
	// Update is called once per frame
	void Update () {}
	
	/// <summary>
	/// This runs in OnGUI, so it can be called several times per frame; the check keeps Reposition
	/// to frames where the column count no longer fits.
	/// </summary>
	void OnGUI() {
		if(inited == true){
			//check if it's necessary to resize GridLayout
			if((grid.maxPerLine > 1 && grid.cellWidth * grid.maxPerLine > thisWidget.width) || (grid.cellWidth * (grid.maxPerLine + 1) < thisWidget.width))
			{
				// Columns equal width divided by cell width, rounded down. For example, a 500 px
				// widget with 148 px cells gives 3 columns.
				grid.maxPerLine = calculateSuitableColumnLength((int)grid.cellWidth, thisWidget.width);
				grid.Reposition();
			}
		}
	}
	
	private int calculateSuitableColumnLength(int cellWidth,int containerWidth){
		return Mathf.FloorToInt((float)containerWidth/cellWidth);
	}
}
