/*
 * Builds a three-column sound test screen that lists every value of BgmPlayType, BgmPattern and
 * SePattern as a button, each forwarding to the matching SoundManager singleton call. The buttons
 * are generated from the enums each time the GUI is drawn, so new enum values appear without
 * changes here. Each column keeps its own scroll position field, so scrolling survives between
 * OnGUI calls.
 */
using UnityEngine;

namespace Zallezo
{
public class SoundTestSceneWorker : SceneWorker
{
	public int bgmIndex;
	public int seIndex;
	Vector2 bgmloopScrollPos;
	Vector2 bgmScrollPos;
	Vector2 seScrollPos;

	void OnGUI()
	{
		// All three columns and the TEST button sit in one horizontal row.
		GUILayout.BeginHorizontal();

		//––––––––––––––––––Box Left
		GUILayout.BeginVertical("box");

		GUILayout.Label("BGM Loop");

		bgmloopScrollPos = GUILayout.BeginScrollView(bgmloopScrollPos);
		// Enum.GetValues returns values sorted by their underlying number, which sets the button
		// order in each column.
		foreach(BgmPlayType pattern in System.Enum.GetValues(typeof(BgmPlayType)))
		{
			if(GUILayout.Button(pattern.ToString(),  GUILayout.Width(300)))
			{
				PlayBGMLoop(pattern);
			}
		}
		GUILayout.EndScrollView();

		GUILayout.EndVertical();

		//––––––––––––––––––Box Center
		GUILayout.BeginVertical("box");
		
		GUILayout.Label("BGM");
		
		bgmScrollPos = GUILayout.BeginScrollView(bgmScrollPos);
		foreach(BgmPattern pattern in System.Enum.GetValues(typeof(BgmPattern)))
		{
			if(GUILayout.Button(pattern.ToString(), GUILayout.Width(300)))
			{
				PlayBGM(pattern);
			}
		}
		GUILayout.EndScrollView();
		
		GUILayout.EndVertical();

		//––––––––––––––––––Box Right
		GUILayout.BeginVertical("box");
		
		GUILayout.Label("SFX");

		seScrollPos = GUILayout.BeginScrollView(seScrollPos);
		foreach(SePattern pattern in System.Enum.GetValues(typeof(SePattern)))
		{
			if(GUILayout.Button(pattern.ToString(),  GUILayout.Width(300)))
			{
				PlaySE(pattern);
			}
		}
		GUILayout.EndScrollView();
		
		GUILayout.EndVertical();

		#region TEST
		if(GUILayout.Button("TEST", GUILayout.Width(200), GUILayout.Height(80)))
		{
			Test();
		}
		#endregion

		GUILayout.EndHorizontal();
	}

	public override void Start()
	{
		base.Start();
	}

	/// <summary>
	/// Plays the BattleVictory loop, then immediately calls AddWaitLoopBGM with BattleEnd, in that
	/// order.
	/// </summary>
	void Test()
	{
		MonoBehaviourSingleton<SoundManager>.Instance.PlayLoopBGM(BgmPlayType.BattleVictory);
		MonoBehaviourSingleton<SoundManager>.Instance.AddWaitLoopBGM(BgmPlayType.BattleEnd);
	}

	void PlayBGM(BgmPattern ptn)
	{
		MonoBehaviourSingleton<SoundManager>.Instance.PlayBGM(ptn);
	}

	void PlaySE(SePattern ptn)
	{
		// Sound effects from this screen are always requested with SePlayType.Once.
		MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(ptn, SePlayType.Once);
	}

	void PlayBGMLoop(BgmPlayType ptn)
	{
		MonoBehaviourSingleton<SoundManager>.Instance.PlayLoopBGM(ptn);
	}
}
}
