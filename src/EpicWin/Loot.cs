/*
 * Defines a loot item row for SQLite-net: image file and U/V/DU/DV sprite values, text, slot,
 * tint, unlock level and quest outcome data.
 */
using EpicWin;

using SQLite;

namespace EpicWin {
	public class Loot {

		[AutoIncrement][PrimaryKey] public int ID {get;set;}
		public string FileName { get; set; }
		public int U { get; set; }
		public int V { get; set; }
		public int DU { get; set; }
		public int DV { get; set; }
		public string Name { get; set; }
		public string Desc { get; set; }
		public int SlotIndex { get; set; }
		public string Tint { get; set; }
		public int MinLevel { get; set; }
		public bool Acquired { get; set; }
		/// <summary>
		/// LootsDatabase treats 0 as "wild", meaning not yet placed. A positive value is the target
		/// distance.
		/// </summary>
		public float Miles { get; set; }
		public string QuestDesc {get;set;}
		public int Epicness {get;set;}
		public long Date {get;set;}
		
		public override string ToString ()
		{
			return string.Format ("ID = {0}, FileName = {1}, Name = {2}, Desc = {3}, SlotIndex = {4}", ID, FileName, Name, Desc, SlotIndex);
		}


	}
}
