/*
 * Fills an NGUI grid with log entries built from one prefab, either one per faction or one per
 * champion. Init stores both source collections and draws the faction logs. The click handlers
 * clear the grid and redraw the chosen set.
 */
using UnityEngine;
using System.Collections.Generic;
using Zallezo;

namespace Zallezo
{
public class BattleLogManager : MonoBehaviour {
	public GameObject BattleLogPrefab;
	public UIGrid gridLog;
	public UIScrollBar bar;
	//氏族ログの後に一瞬だけ表示されるタイルを防止するため
	Vector3 gridLogTransFrom;

	FactionInfo[] factionInfoArr;

	void Awake(){
		// The x offset is minus one cell width; for example, cellWidth 200 gives (-200, 176, 0).
		// Each draw snaps the grid back to this position.
		gridLogTransFrom = new Vector3(-2*gridLog.cellWidth*1.0f/2, 176, 0);
	}

	//UI表示する
	public void Init(FactionInfo[] fArr, List<ChampionInfo> cList){
		// Init must run before either draw method, because the draw methods iterate these fields.
		factionInfoArr = fArr;
		championInfoList = cList;
		DrawFactionLogs();
	}

	public void DrawFactionLogs(){
		//氏族ログUIを生成&初期化
		foreach (FactionInfo f in factionInfoArr)
		{
			// The prefab must carry a LogBase component, or Init is called on null.
			GameObject go = NGUITools.AddChild(gridLog.gameObject, BattleLogPrefab);
			LogBase item = go.GetComponent<LogBase>();
			item.Init(f);
		}
		gridLog.Reposition();
		gridLog.transform.localPosition = gridLogTransFrom;
	}

	//アスピロイ
	List<ChampionInfo> championInfoList;
	public void DrawChampionLogs(){
		//アスピロイログUIを生成&初期化
		foreach (ChampionInfo c in championInfoList)
		{
			GameObject go = NGUITools.AddChild(gridLog.gameObject, BattleLogPrefab);
			LogBase item = go.GetComponent<LogBase>();
			item.Init(c);
		}
		gridLog.Reposition();
		gridLog.transform.localPosition = gridLogTransFrom;
	}

	//埋めてる子要素を削除する
	public void ClearGrid(){
		GameUtil.RemoveAllChild(gridLog.transform);
	}

	public void OnClickFaction(){
		
		//バーが動かなくなる対策
		bar.value = 0.001f;
		
		foreach (Transform n in gridLog.transform){
			Destroy(n.gameObject);
		}
		// Destroy only takes effect at the end of the frame, so detaching first removes the old
		// entries before Reposition lays out the new ones.
		gridLog.transform.DetachChildren();
		
		DrawFactionLogs();
	}

	public void OnClickAspiroi(){

		//バーが動かなくなる対策
		bar.value = 0.001f;
		
		foreach (Transform n in gridLog.transform){
			Destroy(n.gameObject);
		}
		gridLog.transform.DetachChildren();
		
		DrawChampionLogs();
	}
}
}
