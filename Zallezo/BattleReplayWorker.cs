/*
 * Feeds a stored battle replay to a BattleStage as if its messages came from the server. Init must
 * run first: it caches the battle info from the ApplicationModel singleton, and ResetByTurn later
 * reads that cached info to re-parse the same replay data. Both methods parse replayData into a
 * list of ServerToClientParam messages, filter it, and pass the list to the stage through
 * ReceiveResponse.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zallezo
{
	public class BattleReplayWorker
	{
		public BattleStage scene;

		private BattleInfo binfo;
		
		public BattleReplayWorker(BattleStage scene)
		{
			this.scene = scene;
		}
		
		public void Init()
		{
			// Kept in a field so ResetByTurn can reach the same replay data later; calling
			// ResetByTurn before Init leaves this null.
			this.binfo = MonoBehaviourSingleton<ApplicationModel>.Instance.battleInfo;
			List<ServerToClientParam> paramList = BattleParamParser.ParseToClient(this.binfo.replayData);
			// Takes the first message whose header is Init; Find returns null when there is
			// none, and the next line would then throw.
			ServerToClientParam initParam = paramList.Find((ServerToClientParam a) => { return a.header == ServerToClientHeader.Init; });
			this.binfo.replayYourSide = initParam.side;
			// Plain BoardInfo messages are dropped here; in this class a board snapshot reaches
			// the stage only when ResetByTurn relabels one.
			paramList = paramList.FindAll((ServerToClientParam a) => { return (a.header != ServerToClientHeader.BoardInfo); });
			scene.ReceiveResponse(paramList);
		}

		public void ResetByTurn(int toTurn)
		{
			// The ForceReflesh message is placed first so the stage handles it before any of the
			// replayed messages.
			List<ServerToClientParam> parray = new List<ServerToClientParam>();
			ServerToClientParam param = new ServerToClientParam();
			param.header = ServerToClientHeader.ForceReflesh;
			parray.Add(param);
			List<ServerToClientParam> paramList = BattleParamParser.ParseToClient(this.binfo.replayData);
			// Keeps messages of turn toTurn and later; for toTurn 3, every message of turns 1 and
			// 2 is skipped.
			paramList = paramList.FindAll((ServerToClientParam a) => { return (a.turn >= toTurn); });
			paramList = paramList.FindAll((ServerToClientParam a) => { return (a.header != ServerToClientHeader.BoardInfo); });
			// Only the first ReplayBoardInfo of exactly toTurn is relabeled as BoardInfo, giving
			// the stage one board state to start from; if there is none, the list is sent with no
			// board message.
			ServerToClientParam boardParam = paramList.Find((ServerToClientParam a) => { return (a.turn == toTurn && a.header == ServerToClientHeader.ReplayBoardInfo); });
			if (boardParam != null)
			{
				boardParam.header = ServerToClientHeader.BoardInfo;
			}
			parray.AddRange(paramList);
			scene.ReceiveResponse(parray);
			// Cleared only after the messages have been handed to the stage.
			scene.isForceWaiting = false;
		}
	}
}
