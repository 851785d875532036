/*
 * Pairs a quest type number with a float score.
 */
using UnityEngine;

namespace EpicWin {
	public class ProfileStat  {
		public int QuestType { get; set; }
		public float Score { get; set; }
	}
}
