/*
 * Holds the Loot catalogue in an SQLite connection and moves items between three states. Wild
 * items have Miles 0. The target item has positive Miles and is not yet Acquired. Acquired items
 * have Acquired set. setInitialLootOnTarget and setNextLootOnTarget each pick a random wild,
 * unacquired item and give it a distance. setNextLootOnTarget first marks the current target as
 * acquired. Random picks use Skip and First on a filtered query, so an empty candidate set throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EpicWin;
using UnityEngine;

public class LootsDatabase :SQLite.SQLiteConnection 
{

        public LootsDatabase(string path) : base(path)
        {
            // create the tables
            CreateTable<Loot>();
        }
		
		public Loot calNextLootOnTarget(){
			AvatarStat activeAvatar = AvatarRepository.GetActiveAvatar();
			// With no active avatar, level 1 is used.
			int currentLevel = (activeAvatar != null) ? activeAvatar.XP_Currentlevel : 1;
			var query = Table<Loot>().Select(l => l);
			query = query.Where(
				loot => currentLevel >= loot.MinLevel
			);
			System.Random rand = new System.Random ();
			// The upper bound is exclusive, so index always points at an existing row when the count
			// is above zero.
			int index = rand.Next(0,query.Count());
			return query.Skip(index).Take(1).First();

		}
		
		public Loot GetLoot()
		{   
			var query = Table<Loot>().OrderBy(l => l.SlotIndex);
			// Returns the item with the lowest SlotIndex, or null. GetNextLootOnTarget uses this
			// as an emptiness check.
			return query.Count() > 0 ? query.First() : null;
		}

		public Loot InsertNewLoot(Loot loot)
		{      
			Insert(loot);
			return loot;
		}
		
		public void UpdateLoot(Loot loot)
		{      
			Update(loot);
		}
		
		public System.Collections.Generic.IEnumerable<Loot> GetLoots()
		{   
			var query =
				Table<Loot>().OrderBy(l => l.SlotIndex);
			
			return query;
		}
		
		public Loot GetLoot(int lootID)
		{   
			var query = 
				from loot in Table<Loot>() select loot;
			
			return query.Where(loot => loot.ID == lootID).FirstOrDefault();
		}
		
		public System.Collections.Generic.IEnumerable<Loot> GetAcquiredLoots()
		{   
			var query =
				from loot in Table<Loot>().OrderBy(l => l.Miles)
					where loot.Acquired
					select loot;
			
			return query;
		}
		
		public Loot GetNextLootOnTarget()
		{   
			//none exist
			if(GetLoot() == null) {
				return null;
			}

		
			// Returns the unacquired item with the smallest positive Miles. If none exists, First
			// throws, even though the table is not empty.
			var query =
				Table<Loot>().OrderBy(l => l.Miles).Where(
					loot => loot.Acquired == false
					).Where(
					loot => loot.Miles > 0f
					);

			return query.First();
		}
		
		/// <summary>
		/// Wild items are filtered in memory after loading every row in Miles order.
		/// </summary>
		public System.Collections.Generic.IEnumerable<Loot> GetWildLoots()
		{   
			var query =
				from loot in Table<Loot>().OrderBy(l => l.Miles)
					select loot;
			ICollection<Loot> wildLoots = new List<Loot>();
			foreach (Loot l in query) {
				if(l.Miles == 0) {
					wildLoots.Add(l);
				}
			}
			return wildLoots;
		}
		
		public void setNextLootOnTarget(float nextMileStone, string qDescription, int epicness)
		{   
			// The current target must be marked acquired before the query below runs. It is not
			// wild, so it cannot be picked again.
			Loot loot = GetNextLootOnTarget();
			loot.Acquired = true;
			loot.QuestDesc = qDescription;
			loot.Epicness = epicness;
			Update(loot);

			System.Random rand = new System.Random ();
			var query =
					Table<Loot>().OrderBy(l => l.Miles).Where(
					loot1 => loot1.Acquired == false
					).Where(
					loot1 => loot1.Miles == 0 
					);
			
			int index = rand.Next(0,query.Count());

			Loot next = query.Skip(index).Take(1).First();
			next.Miles = nextMileStone;
			Update(next);
		}	
		
		public void setInitialLootOnTarget(int totalXP)
		{   		
			var query =
				Table<Loot>().OrderBy(l => l.Miles).Where(
					loot => loot.Acquired == false
					).Where(
					loot => loot.Miles == 0 
					);
			
			System.Random rand = new System.Random ();
			int index = rand.Next(0,query.Count());

			Loot next = query.Skip(index).Take(1).First();
			// Integer division: totalXP 1234 gives 24+5 = 29 miles.
			next.Miles = totalXP/50 + 5;			
			Update(next);
		}
		
		/// <summary>
		/// Works the same way as calNextLootOnTarget, but takes the level from the caller instead
		/// of from the active avatar.
		/// </summary>
		public Loot getNextLootOnTarget(int currentLevel)
		{   
			var query = Table<Loot>().Select(l => l);
			query = query.Where(
				loot => currentLevel >= loot.MinLevel
			);
			System.Random rand = new System.Random ();
			int index = rand.Next(0,query.Count());
			return query.Skip(index).Take(1).First();
			
		}
}
