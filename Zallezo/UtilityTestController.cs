/*
 * Offers buttons for building and tearing down a DrawnCreature3D statue from a fixed mid and
 * model. It also runs a label-wrapping check, once on start and again from the Test button.
 */
using UnityEngine;

namespace Zallezo
{
public class UtilityTestController : MonoBehaviour
{
	public GameObject baseModel;
	public DrawnCreature3D dc3D;
	public UILabel testLabel;
	public string testStr;

	/// <summary>
	/// Runs once on start so the label is processed before any button press.
	/// </summary>
	void Start()
	{
		LabelTest();
	}

	void OnGUI()
	{
		if(GUILayout.Button("InitStatue", GUILayout.Width(200), GUILayout.Height(60)))
		{
			InitStatue();
		}
		if(GUILayout.Button("DestroyStatue", GUILayout.Width(200), GUILayout.Height(60)))
		{
			DestroyStatue();
		}
		// The Test button calls LabelTest; the Test method below has no button.
		if(GUILayout.Button("Test", GUILayout.Width(200), GUILayout.Height(60)))
		{
			LabelTest();
		}
	}

	void InitStatue()
	{
		dc3D.InitByMid(2);
		dc3D.SetModel(baseModel);
	}

	void DestroyStatue()
	{
		// The flag is set immediately, and DestroyModel runs two seconds later through
		// LeanTween.delayedCall.
		dc3D.IsDestroying = true;

		LeanTween.delayedCall(2f, ()=>
		{
			dc3D.DestroyModel();
		});
	}

	void Test()
	{
		dc3D.pedestalSet.SetParam(new PermanentInfo(), new CardInfo());
	}

	void LabelTest()
	{
		string tmp;
		testLabel.Wrap(testStr, out tmp);
		// Splits the wrapped result into lines so only the last one is wrapped again.
		string[] wrappers = tmp.Split('\n');

		Debug.Log(wrappers[wrappers.Length -1]);

		bool overflow = testLabel.Wrap(wrappers[wrappers.Length -1], out tmp);

		// When Wrap returns true for the last line, its final character is replaced with "...":
		// "abcdef" becomes "abcde...".
		if(overflow)
		{
			Debug.Log("fits");
			tmp = tmp.Substring(0, tmp.Length - 1);
			tmp += "...";
		}

		wrappers[wrappers.Length -1] = tmp;

		testLabel.text = string.Empty;

		// Lines are joined without the newline separators that Split removed.
		foreach(string str in wrappers)
		{
			testLabel.text += str;
		}
	}
}
}
