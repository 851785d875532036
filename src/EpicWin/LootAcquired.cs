/*
 * Records a single loot award as its own SQLite-net row, pointing to a Loot by id, with quest
 * data, miles and a Unix time.
 */
using System;
using SQLite;

namespace EpicWin {
	public class LootAcquired {

		[AutoIncrement][PrimaryKey] public int ID {get;set;}
		public int Loot_ID { get; set; }
		public int Quest_ID { get; set; }
		public string QuestDesc { get; set; }
		public float Epicness { get; set; }
		public long Date { get; set; }
		public float Miles { get; set; }
		
		public DateTime GetDateAsDateTime()
		{
			return FromUnixTime(Date);
		}
		
		public override string ToString ()
		{
			return string.Format ("Loot_ID = {0}, Epicness = {1}, Date = {2}, Miles = {3}", Loot_ID, Epicness, Date, Miles);
		}
		
		/// <summary>
		/// Date counts seconds from 1970 UTC. A Date of 0, which the queries treat as not yet
		/// acquired, maps to the epoch itself.
		/// </summary>
		private DateTime FromUnixTime(long unixTime)
		{
			DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			return epoch.AddSeconds(unixTime);
		}
	}
}
