/*
 * Converts battle messages between the network data types and the client's parameter types.
 * Incoming act, focus and radio-chat notifications become ServerToClientParam objects, with nested
 * data lists wrapped in client-side counterparts. Outgoing ClientToServerParam objects become a
 * request object chosen by header. The act-notification list overload stores its response in a
 * static field that the per-item overload reads, so the per-item overload depends on a list call
 * having run first. Helper methods convert target, cost and dcid lists into the form that is sent.
 */
using UnityEngine;
using System.Collections.Generic;
using Zallezo.data;

namespace Zallezo {
	public class BattleParamParser {

		/// <summary>
		/// The list overload sets this field and the single-info overload reads it for parentSeqId
		/// and parentForce. It keeps the last response passed in, and if it was never set, the
		/// per-item overload throws on access.
		/// </summary>
		static ActNotifyResponse currentResponse;

		private BattleParamParser() {
		}

		public static List<ServerToClientParam> ParseToClient(ActNotifyResponse response) {
			currentResponse = response;
			List<ServerToClientParam> parseResponseList = new List<ServerToClientParam>();
			// The output keeps the order of noticelist, with one param per notice.
			foreach (ActNotifyInfo info in response.noticelist) {
				parseResponseList.Add(ParseToClient(info));
			}
			return parseResponseList;
		}

		public static ServerToClientParam ParseToClient(ActNotifyInfo response) {
			ServerToClientParam param = new ServerToClientParam(0);
			param.header = response.header;
			param.time = response.time;
			param.turnTime = response.turnTime;
			param.remainTurnTime = response.remainTurnTime;
			param.remainLibraryNum = response.remainLibraryNum;
			param.activeSide = response.activeSide;
			param.pid = response.pid;
			param.targetPid = response.targetPid;
			param.side = response.side;
			param.dcid = response.dcid;
			param.mid = response.mid;
			param.permanentType = response.permanentType;
			param.directId = response.directId;
			param.turn = response.turn;
			param.step = response.step;
			param.selectNum = response.selectNum;
			param.actionType = response.actionType;
			param.targetArea = response.targetArea;
			param.cancelableFlag = response.cancelableFlag;
			param.doubleAttackFlag = response.doubleAttackFlag;
			param.status = response.status;
			// These two values come from the enclosing response rather than the notice, so every
			// param built from one list shares them.
			param.parentSeqId = currentResponse.seqId;
			param.parentForce = currentResponse.force;
			param.enemyRating = response.enemyRating;
			param.selectTargetList = response.selectTargetList;
			param.handList = response.handList;
			// Players are copied only when at least two are present, and then only the first two
			// are copied. A list of one copies nothing, and any entries beyond two are ignored.
			for (int i = 0; response.players != null && response.players.Count > 1 && i < 2; i++) {
				param.players[i].SetInfo(response.players[i]);
			}
			for (int i = 0; response.manas != null && response.manas.Count > 1 && i < 2; i++) {
				param.manas[i].SetInfo(response.manas[i]);
			}
			// Each nested list is optional, and a null list leaves the param's list as
			// constructed.
			if (response.targetInfoList != null) {
				foreach (Zallezo.data.TargetInfo target in response.targetInfoList) {
					param.targetInfoList.Add(new Zallezo.TargetInfo(target));
				}
			}
			if (response.tutorialInfo != null) {
				foreach (Zallezo.data.TutorialInfo tutorial in response.tutorialInfo) {
					param.tutorialInfo.Add(new Zallezo.TutorialInfo(tutorial));
				}
			}
			if (response.permanentList != null) {
				foreach (Zallezo.data.PermanentInfo permanent in response.permanentList) {
					param.permanentList.Add(new Zallezo.PermanentInfo(permanent));
				}
			}
			if (response.cardList != null) {
				foreach (Zallezo.data.CardInfo card in response.cardList) {
					// Cards are wrapped as DrawCardInfo, the type that ParseToServer converts back
					// when it sends mulligan or select requests.
					param.cardList.Add(new Zallezo.DrawCardInfo(card));
				}
			}
			if (response.positionList != null) {
				foreach (Zallezo.data.PositionInfo position in response.positionList) {
					param.positionList.Add(new Zallezo.PositionInfo(position));
				}
			}
			if (response.abilityList != null) {
				foreach (Zallezo.data.AbilityInfo ability in response.abilityList) {
					param.abilityList.Add(new Zallezo.AbilityInfo(ability));
				}
			}
			return param;
		}

		public static List<ServerToClientParam> ParseToClient(FocusNotifyResponse response) {
			List<ServerToClientParam> parseResponseList = new List<ServerToClientParam>();

			// A focus notice becomes a single param that carries only the Focus header and its
			// targets.
			ServerToClientParam param = new ServerToClientParam(0);
			param.header = ServerToClientHeader.Focus;

			if (response.targetInfoList != null) {
				foreach (Zallezo.data.TargetInfo info in response.targetInfoList) {
					param.targetInfoList.Add(new Zallezo.TargetInfo(info));
				}
			}
			parseResponseList.Add(param);

			return parseResponseList;
		}

		public static List<ServerToClientParam> ParseToClient(RadiochatNotifyResponse response) {
			List<ServerToClientParam> parseResponseList = new List<ServerToClientParam>();

			// Radio chat carries only the chat number and the sending side.
			ServerToClientParam param = new ServerToClientParam(0);
			param.header = ServerToClientHeader.RadioChat;
			param.chat_number = response.chat_number;
			param.side = response.side;

			parseResponseList.Add(param);

			return parseResponseList;
		}

		/// <summary>
		/// Builds the request for request.header and fills battle_id and user_id in every branch. A
		/// header that no branch matches returns null, so an unsupported header yields null rather
		/// than an exception.
		/// </summary>
		public static object ParseToServer(ClientToServerParam request, string battle_id = "", int user_id = 0) {
			object param = null;
			if (request.header == ClientToServerHeader.Mulligan) {
				// Mulligan and Select enumerate request.cardList, and Select also enumerates
				// positionList, with no null check, so those lists must be set.
				MulliganRequest mulliganRequest = new MulliganRequest();
				mulliganRequest.battle_id = battle_id;
				mulliganRequest.user_id = user_id;
				mulliganRequest.cardList = new List<Zallezo.data.CardInfo>();
				foreach (Zallezo.DrawCardInfo card in request.cardList) {
					mulliganRequest.cardList.Add(Zallezo.DrawCardInfo.ParseToServer(card));
				}
				param = mulliganRequest;
			} else if (request.header == ClientToServerHeader.Spell) {
				param = new SpellRequest() {battle_id = battle_id, user_id = user_id, dcid = request.dcid, position = request.position, seqId = request.seqId};

			} else if (request.header == ClientToServerHeader.SpellCheck) {
				param = new SpellCheckRequest() {battle_id = battle_id, user_id = user_id, dcid = request.dcid, seqId = request.seqId};

			} else if (request.header == ClientToServerHeader.MoveCreature) {
				param = new MoveCreatureRequest() {battle_id = battle_id, user_id = user_id, pid = request.pid, position = request.position, seqId = request.seqId};

			} else if (request.header == ClientToServerHeader.MoveCheck) {
				param = new MoveCheckRequest() {battle_id = battle_id, user_id = user_id, pid = request.pid, seqId = request.seqId};

			} else if (request.header == ClientToServerHeader.Attack) {
				param = new AttackRequest() {battle_id = battle_id, user_id = user_id, pid = request.pid, targetInfoList = ConvertTargetInfo(request.targetInfoList), seqId = request.seqId};

			} else if (request.header == ClientToServerHeader.ActivatedAbility) {
				param = new ActivatedAbilityRequest() {battle_id = battle_id, user_id = user_id, pid = request.pid, abilityId = request.abilityId, seqId = request.seqId};

			} else if (request.header == ClientToServerHeader.Guard) {
				param = new GuardRequest() {battle_id = battle_id, user_id = user_id, pid = request.pid, targetInfoList = ConvertTargetInfo(request.targetInfoList), seqId = request.seqId};

			} else if (request.header == ClientToServerHeader.TurnEnd) {
				// TurnEnd is the only request that sends the turn number and the timeout flag.
				param = new TurnEndRequest() {battle_id = battle_id, user_id = user_id, seqId = request.seqId, turn = request.turn, timeoutFlag = request.timeoutFlag};

			} else if (request.header == ClientToServerHeader.Select) {
				SelectRequest selectRequest = new SelectRequest();
				selectRequest.battle_id = battle_id;
				selectRequest.user_id = user_id;
				selectRequest.cardList = new List<Zallezo.data.CardInfo>();
				selectRequest.positionList = new List<Zallezo.data.PositionInfo>();
				foreach (Zallezo.DrawCardInfo card in request.cardList) {
					selectRequest.cardList.Add(Zallezo.DrawCardInfo.ParseToServer(card));
				}
				foreach (Zallezo.PositionInfo position in request.positionList) {
					selectRequest.positionList.Add(Zallezo.PositionInfo.ParseToServer(position));
				}
				selectRequest.commitFlag = request.commitFlag;
				selectRequest.seqId = request.seqId;

				param = selectRequest;
			} else if (request.header == ClientToServerHeader.Concede) {
				// Concede and Resume build the same CommonRequest holding only the ids, so the
				// header cannot be recovered from the result.
				param = new CommonRequest() {battle_id = battle_id, user_id = user_id};

			} else if (request.header == ClientToServerHeader.Focus) {
				// From Focus onward no seqId is set, which is also true of Mulligan and Concede.
				param = new FocusRequest() {battle_id = battle_id, user_id = user_id, targetInfoList = ConvertTargetInfo(request.targetInfoList)};

			} else if (request.header == ClientToServerHeader.Resume) {
				param = new CommonRequest() {battle_id = battle_id, user_id = user_id};

			} else if (request.header == ClientToServerHeader.RadioChat) {
				param = new RadioChatRequest() {battle_id = battle_id, user_id = user_id, chat_number = request.chat_number};

			} else if (request.header == ClientToServerHeader.DebugCommand) {
				// The debug command number is carried in abilityId on the client param.
				param = new DebugCommandRequest() {battle_id = battle_id, user_id = user_id, command_no = request.abilityId, targetInfoList = ConvertTargetInfo(request.targetInfoList)};

			} else if (request.header == ClientToServerHeader.AutoBattle) {
				param = new AutoBattleRequest() {battle_id = battle_id, user_id = user_id};

			}

			return param;
		}

		/// <summary>
		/// Maps each target through GetSendData in order. An empty list gives an empty list, and a
		/// null list throws when it is enumerated.
		/// </summary>
		public static List<Zallezo.data.TargetInfo> ConvertTargetInfo(List<Zallezo.TargetInfo> baseList) {
			List<Zallezo.data.TargetInfo> list = new List<Zallezo.data.TargetInfo>();
			foreach (Zallezo.TargetInfo target in baseList) {
				list.Add(target.GetSendData());
			}
			return list;
		}

		/// <summary>
		/// Uses the same pattern as ConvertTargetInfo, calling GetSendData on each cost.
		/// </summary>
		public static List<Zallezo.data.CostInfo> ConvertCostInfo(List<Zallezo.CostInfo> baseList) {
			List<Zallezo.data.CostInfo> list = new List<Zallezo.data.CostInfo>();
			foreach (Zallezo.CostInfo cost in baseList) {
				list.Add(cost.GetSendData());
			}
			return list;
		}

		/// <summary>
		/// Wraps each int as a DcidInfo with only dcid set, keeping both order and duplicates.
		/// </summary>
		public static List<Zallezo.data.DcidInfo> ConvertDcidInfo(List<int> intList) {
			List<Zallezo.data.DcidInfo> list = new List<Zallezo.data.DcidInfo>();
			foreach (int dcid in intList) {
				Zallezo.data.DcidInfo info = new Zallezo.data.DcidInfo();
				info.dcid = dcid;
				list.Add(info);
			}
			return list;
		}
	}
}
