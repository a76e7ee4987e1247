/*
 * Board coordinates for permanents: six fixed slots per side with small random jitter, clusters of
 * one to six positions around a point, and weapon positions. Your side lies at negative x and the
 * opponent's side mirrors it at positive x, so the methods take isYours to choose the list or the
 * sign. GetPos turns a 1-based slot number into an index and passes that index on to RandPos.
 */
using System;

using System.Collections.Generic;

using UnityEngine;

namespace Zallezo
{
	public class PermanentPositionDefs
	{
		/// <summary>
		/// Slot index 5, the slot farthest from the center, at x -0.212.
		/// </summary>
		public static Vector3 YourChampionPos
		{
			get
			{
				return YourPosDefs[5];
			}
		}

		public static Vector3 OpponentChampionPos
		{
			get
			{
				return OpponentPosDefs[5];
			}
		}

		public static float FirstX = 0;
		public static float FirstZ = 0;
		public static float SecondX = 1.2f;
		public static float SecondZ = 1.2f;
		public static float ThirdX = 2.5f;
		public static float ThirdZ = 2.5f;
		public static float SideMargin = 1.0f;

		//ランダム座標生成用定数
		public static float standardX = 0.14f;
		public static float standardZ = 0.0f;
		public static float distanceX = 0.045f;
		public static float distanceXExtra = 0.025f;
		public static float distanceZ = 0.12f;

		/// <summary>
		/// x is -(2.5 + 1.0 + 1.0) = -4.5 and z is 1.2; the value is computed once when the class
		/// initializes, so later changes to ThirdX or SideMargin do not move it.
		/// </summary>
		public static Vector3 YourWeaponPos = new Vector3(-ThirdX - SideMargin - 1.0f ,0 ,SecondZ);
		public static Vector3 OpponentWeaponPos = new Vector3(ThirdX + SideMargin + 1.0f,0 ,SecondZ);


		public static List<Vector3> YourPosDefs = new List<Vector3>() { new Vector3(-0.0374f,0,0) ,//0
			new Vector3(-0.0901f,0,0.1354f) ,//1
			new Vector3(-0.0901f,0,-0.1433f) ,//2
			new Vector3(-0.1645f,0,0.1354f) ,//3
			new Vector3(-0.1645f,0,-0.1433f) ,//4
			new Vector3(-0.212f,0,0) }; //5

		/// <summary>
		/// Mirrors YourPosDefs through the origin: x is negated and the z values of each slot pair
		/// are swapped, so your slot 1 at z 0.1354 faces opponent slot 1 at z -0.1433.
		/// </summary>
		public static List<Vector3> OpponentPosDefs = new List<Vector3>() { new Vector3(0.0374f,0,0) ,
			new Vector3(0.0901f,0,-0.1433f) ,
			new Vector3(0.0901f,0,0.1354f) ,
			new Vector3(0.1645f,0,-0.1433f) ,
			new Vector3(0.1645f,0,0.1354f) ,
			new Vector3(0.212f,0,0) };

		public static Vector3 GetPos(int pos, bool isYours)
		{
			// Slots 7 to 12 fold onto 1 to 6, and the number then becomes a 0-based index: 8
			// becomes 2, then index 1. A pos of 0 or below, or above 12, gives an index outside 0
			// to 5, and the list indexer throws.
			if (pos > 6)
			{
				pos -= 6;
			}
			pos--;
			List<Vector3> tempPosDefs = (isYours)?YourPosDefs:OpponentPosDefs;
			return tempPosDefs[pos]+ RandPos(pos, isYours);
		}
		public static List<Vector3> GetListPos(int lv, bool isYours)
		{
			var r = new List<Vector3>();
			
			// Multiplying by childSign puts your clusters at negative x; lv 2 on your side gives x
			// -0.185 and -0.095 at z 0. Any lv outside 1 to 6 returns an empty list.
			var childSign = isYours?-1:1;

			switch (lv)
			{
			case 1:
				r.Add(new Vector3(childSign * standardX, 0, standardZ));
				break;
			case 2:
				r.Add(new Vector3(childSign * (standardX + distanceX), 0, standardZ));
				r.Add(new Vector3(childSign * (standardX - distanceX), 0, standardZ));
				break;
			case 3:
				r.Add(new Vector3(childSign * (standardX + distanceX), 0, standardZ));
				r.Add(new Vector3(childSign * (standardX - distanceX), 0, standardZ - distanceZ));
				r.Add(new Vector3(childSign * (standardX - distanceX), 0, standardZ + distanceZ));
				break;
			case 4:
				r.Add(new Vector3(childSign * (standardX + distanceX * 2), 0, standardZ));
				// The float constant comes first, so distanceX * 1 / 3 is float math giving 0.015
				// rather than integer division to zero; likewise distanceZ * 3 / 2 below is 0.18.
				r.Add(new Vector3(childSign * (standardX + distanceX * 1 / 3), 0, standardZ - distanceZ));
				r.Add(new Vector3(childSign * (standardX + distanceX * 1 / 3), 0, standardZ + distanceZ));
				r.Add(new Vector3(childSign * (standardX - distanceX), 0, standardZ));
				break;
			case 5:
				r.Add(new Vector3(childSign * (standardX + distanceX * 2), 0, standardZ));
				r.Add(new Vector3(childSign * (standardX + distanceX), 0, standardZ - distanceZ * 3 / 2));
				r.Add(new Vector3(childSign * (standardX + distanceX), 0, standardZ + distanceZ * 3 / 2));
				r.Add(new Vector3(childSign * (standardX - distanceX), 0, standardZ - distanceZ * 3 / 4));
				r.Add(new Vector3(childSign * (standardX - distanceX), 0, standardZ + distanceZ * 3 / 4));
				break;
			case 6:
				r.Add(new Vector3(childSign * (standardX + distanceX + distanceXExtra * 2), 0, standardZ));
				r.Add(new Vector3(childSign * (standardX + distanceX + distanceXExtra), 0, standardZ - distanceZ * 3 / 2));
				r.Add(new Vector3(childSign * (standardX + distanceX + distanceXExtra), 0, standardZ + distanceZ * 3 / 2));
				r.Add(new Vector3(childSign * (standardX), 0, standardZ - distanceZ));
				r.Add(new Vector3(childSign * (standardX), 0, standardZ + distanceZ));
				r.Add(new Vector3(childSign * (standardX - distanceX - distanceXExtra), 0, standardZ));
				break;
			}
			return r;
		}

		public static Vector3 RandPos(int pos, bool isYours)
		{
			float minX = -0.01f;
			float maxX = 0.01f;
			float rangeZ = 0.01f;
			// X jitter is limited to one half of ±0.01 by slot: your slots 0, 3 and 4 get x in
			// [-0.01, 0] and slots 1 and 2 get [0, 0.01], mirrored for the opponent. Slot 5 keeps
			// the full range, and z always varies within ±0.01.
			switch (pos)
			{
			case 0:
			case 3:
			case 4:
				if (isYours)
				{
					maxX = 0;
				}
				else
				{
					minX = 0;
				}
				break;
			case 1:
			case 2:
				if (isYours)
				{
					minX = 0;
				}
				else
				{
					maxX = 0;
				}
				break;
			}
			return new Vector3(UnityEngine.Random.Range(minX, maxX), 0, UnityEngine.Random.Range(-rangeZ, rangeZ));
		}



	}

}
