/*
 * Fades guard-link effects in and out as permanents start or stop guarding one another. Each side
 * has its own twelve renderers: node pieces for the places and link pieces between them. A side's
 * set is chosen by comparing that side with the player's own side. UpdateGuard compares the new
 * guard pairs with those from the previous call, fades out the pieces of vanished pairs, fades in
 * the pieces of every current pair, and plays the guard sound once if any pair is new. Every fade
 * is a half-second LeanTween alpha tween using the shared InOut1 ease.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zallezo
{
	public class GuardEffectController : MonoBehaviour
	{
		BattleStage _stage;
		/// <summary>
		/// Fetched from the SubSceneManager singleton on first use and cached.
		/// </summary>
		public BattleStage stage
		{
			get{
				if (_stage == null)
				_stage = MonoBehaviourSingleton<SubSceneManager>.Instance.main.widgets.battleStage;
				
				return _stage;
			}
		}
		[Serializable]
		public class GuardEffects
		{
			public Renderer rendVtoLW;
			public Renderer rendVtoRW;
			public Renderer rendLWtoRR;
			public Renderer rendRWtoLR;
			public Renderer rendLRtoA;
			public Renderer rendRRtoA;
			public Renderer rend_V;
			public Renderer rend_LW;
			public Renderer rend_RW;
			public Renderer rend_LR;
			public Renderer rend_RR;
			public Renderer rend_A;
		}
		[Serializable]
		public class GuardParams
		{
			public int pos;
			public int side;
			public int guardTarget;
			public GuardParams(int p, int s, int t)
			{
				pos = p;
				side = s;
				guardTarget = t;
			}
		}
		public GuardEffects yourEffects;
		public GuardEffects opponentEffects;
		/// <summary>
		/// Alpha that each side's pieces fade up to.
		/// </summary>
		public float yourEffAlpha;
		public float opponentEffAlpha;
		/// <summary>
		/// Pairs drawn by the previous UpdateGuard call; the whole list is replaced on each call.
		/// </summary>
		List<GuardParams> guardList = new List<GuardParams>();

		public void Awake()
		{
			foreach (var rend in GetAllEffectRendererList())
			{
				rend.material = rend.material; //マテリアルを自身でユニークなものにしてkeywordsに不整合を発生させる(android 動作確認イマイチ)
			}
		}

		public void Start()
		{
			ResetEffect();
		}

		public void UpdateGuard(List<DrawnPermanent> dpList)
		{
			List<GuardParams> gpList = new List<GuardParams>();
			bool flag = false;

			foreach (DrawnPermanent dp in dpList)
			{
				// A guardTarget of 0 means the permanent guards nothing, so it is skipped.
				if (dp.guardTarget == 0)
				{
					continue;
				}

				GuardParams gp = new GuardParams(dp.position, dp.side, dp.guardTarget);
				gpList.Add(gp);
				// Only a pair missing from the previous call sets flag, so the sound plays only
				// when some guard is new.
				if (!guardList.Exists(a => a.pos == dp.position &&
					a.side == dp.side && a.guardTarget == dp.guardTarget))
				{
					flag = true;
				}
			}

			// Pairs that are no longer present fade out. This pass runs before the adds, so
			// pieces shared with a current pair fade back in.
			foreach (GuardParams gp in guardList)
			{
				if (!gpList.Exists(a => a.pos == gp.pos &&
					a.side == gp.side && a.guardTarget == gp.guardTarget))
				{
					RemoveGuard(gp);
				}
			}

			foreach (GuardParams gp in gpList)
			{
				AddGuard(gp);
			}

			// Keeps this call's pairs for the next comparison.
			guardList = gpList;

			if (flag)
			{
				MonoBehaviourSingleton<SoundManager>.Instance.PlaySE(SePattern.GLF10_APR_Guard, SePlayType.Once);
			}
		}

		/// <summary>
		/// Fades out every piece reachable from the guarding place, since no target position is
		/// passed. Pieces shared with other pairs are restored when those pairs are re-added.
		/// </summary>
		void RemoveGuard(GuardParams gp)
		{
			foreach (var r in GetEffectRendererList(gp.pos, gp.side))
			{
                // Cancelling first keeps an earlier fade on this object from fighting this one.
                LeanTween.cancel(r.gameObject);
				LeanTween.alpha(r.gameObject, 0f, 0.5f).setEase(MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1);
			}
		}

		void AddGuard(GuardParams gp)
		{
			// guardTarget is looked up through battleData.GetPermanent to find the guarded
			// permanent's place. If no permanent is found, nothing is faded in.
			DrawnPermanent dp = stage.battleData.GetPermanent(gp.guardTarget);
			if (dp == null)
			{
				return;
			}

			foreach (var r in GetEffectRendererList(gp.pos, gp.side, dp.position))
			{
                LeanTween.cancel(r.gameObject);
				LeanTween.alpha(r.gameObject, GetEffAlpha(gp.side), 0.5f).setEase(MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1);
			}
		}

		/// <summary>
		/// Picks the pieces for a guard from pos toward targetPos. Both values are folded to places
		/// 1 to 6, so the two sides share one table: pos 8 becomes 2 and target 11 becomes 5,
		/// giving rend_LW, rendLWtoRR and rend_RR. A targetPos of 0 stays 0 because (0 − 1) % 6 is
		/// −1 in C#, and 0 selects every piece reachable from pos. Pos 6 yields an empty list, and
		/// a target not reached from pos yields only the pos piece.
		/// </summary>
		List<Renderer> GetEffectRendererList(int pos, int side, int targetPos = 0)
		{
			List<Renderer> rendList = new List<Renderer>();
			GuardEffects ge = side == stage.you.side ? yourEffects : opponentEffects;

			pos = (pos - 1) % 6 + 1;
			targetPos = (targetPos - 1) % 6 + 1;

			if (pos == 1)
			{
				rendList.Add(ge.rend_V);
				if (targetPos == 0)
				{
					rendList.Add(ge.rendVtoLW);
					rendList.Add(ge.rend_LW);
					rendList.Add(ge.rendVtoRW);
					rendList.Add(ge.rend_RW);
				}
				else if (targetPos == 2)
				{
					rendList.Add(ge.rendVtoLW);
					rendList.Add(ge.rend_LW);
				}
				else if (targetPos == 3)
				{
					rendList.Add(ge.rendVtoRW);
					rendList.Add(ge.rend_RW);
				}
			}
			else if (pos == 2)
			{
				rendList.Add(ge.rend_LW);
				if (targetPos == 0)
				{
					rendList.Add(ge.rend_LR);
					rendList.Add(ge.rendLWtoRR);
					rendList.Add(ge.rend_RR);
				}
				else if (targetPos == 4)
				{
					rendList.Add(ge.rend_LR);
				}
				else if (targetPos == 5)
				{
					rendList.Add(ge.rendLWtoRR);
					rendList.Add(ge.rend_RR);
				}
			}
			else if (pos == 3)
			{
				rendList.Add(ge.rend_RW);
				if (targetPos == 0)
				{
					rendList.Add(ge.rendRWtoLR);
					rendList.Add(ge.rend_LR);
					rendList.Add(ge.rend_RR);
				}
				else if (targetPos == 4)
				{
					rendList.Add(ge.rendRWtoLR);
					rendList.Add(ge.rend_LR);
				}
				else if (targetPos == 5)
				{
					rendList.Add(ge.rend_RR);
				}
			}
			else if (pos == 4)
			{
				rendList.Add(ge.rend_LR);
				if (targetPos == 0)
				{
					rendList.Add(ge.rendLRtoA);
					rendList.Add(ge.rend_A);
				}
				else if (targetPos == 6)
				{
					rendList.Add(ge.rendLRtoA);
					rendList.Add(ge.rend_A);
				}
			}
			else if (pos == 5)
			{
				rendList.Add(ge.rend_RR);
				if (targetPos == 0)
				{
					rendList.Add(ge.rendRRtoA);
					rendList.Add(ge.rend_A);
				}
				else if (targetPos == 6)
				{
					rendList.Add(ge.rendRRtoA);
					rendList.Add(ge.rend_A);
				}
			}

			return rendList;
		}

		List<Renderer> GetAllEffectRendererList()
		{
			// Twenty-four renderers in all, your side's twelve first.
			List<Renderer> rendList = GetAllEffectRendererListInGuardEffects(yourEffects);
			rendList.AddRange(GetAllEffectRendererListInGuardEffects(opponentEffects));

			return rendList;
		}

		List<Renderer> GetAllEffectRendererListInGuardEffects(GuardEffects ge)
		{
			List<Renderer> rendList = new List<Renderer>();

			rendList.Add(ge.rendVtoLW);
			rendList.Add(ge.rendVtoRW);
			rendList.Add(ge.rendLWtoRR);
			rendList.Add(ge.rendRWtoLR);
			rendList.Add(ge.rendLRtoA);
			rendList.Add(ge.rendRRtoA);
			rendList.Add(ge.rend_V);
			rendList.Add(ge.rend_LW);
			rendList.Add(ge.rend_RW);
			rendList.Add(ge.rend_LR);
			rendList.Add(ge.rend_RR);
			rendList.Add(ge.rend_A);

			return rendList;
		}

		public void ResetEffect()
		{
			foreach (var r in GetAllEffectRendererList())
			{
				LeanTween.alpha(r.gameObject, 0f, 0.5f).setEase(MonoBehaviourSingleton<TweenManager3D>.Instance.InOut1);
			}
		}

		public float GetEffAlpha(int side)
		{
			return side == stage.you.side ? yourEffAlpha : opponentEffAlpha;
		}
	}
}
