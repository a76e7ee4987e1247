using UnityEngine;

public class FPSCounter
{
	// more frequent = low performance
    public float updateInterval = 0.5f; 
	// FPS accumulated over the interval
	private float accum;
	// frames drawn over the interval
    private int frames;
    // time left for current interval
	private float timeleft;

	public Color color;
	public string text;

	public FPSCounter()
	{
	    timeleft 	= updateInterval;
		color		= Color.yellow;
		text		= "";
	}

	public void Update()
	{
		// count time interval
		timeleft -= Time.deltaTime;
		// Adds this frame's instantaneous FPS; dividing by frames later gives the average over the
		// interval, for example 30 frames at 60 FPS give 60.00. With timeScale 0 the count reads
		// 0.
		accum += Time.timeScale / Time.deltaTime;
		++frames;

		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			float fps 		= accum / frames;
			string format 	= System.String.Format( "{0:F2}", fps );
			text 			= format;

			// Below 10 is red, 10 to under 30 yellow, 30 and above green.
			if ( fps < 10 )
				color 		= Color.red;
			else if( fps < 30 )
				color 		= Color.yellow;
			else
				color 		= Color.green;

			timeleft 		= updateInterval;
		    accum 			= 0f;
		    frames 			= 0;
	    }
	}
}
