/*
 * Keeps LootAcquired rows in their own SQLite connection. When the table is empty, ifInitialise
 * seeds a first row, using the static LootsDatabase to pick a random loot that the active avatar's
 * level has unlocked. createNextAcquiredLoot sets a target distance from random numbers plus the
 * total XP. A row counts as acquired only when its Date is nonzero.
 */
using System;
using System.Linq;
using EpicWin;
using UnityEngine;

public class LootsAcquiredDatabase :SQLite.SQLiteConnection 
{


        public LootsAcquiredDatabase(string path) : base(path)
        {
            // create the tables
            CreateTable<LootAcquired>();
          
        }
		
		/// <summary>
		/// Opened once, when the type is first used, on db.dat in the persistent data folder.
		/// </summary>
		private static LootsDatabase lootDatabase = new LootsDatabase(Application.persistentDataPath+ "/db.dat");
		
		public void ifInitialise(){
			if(!isInitialised()){
				initialise();
			}		
		}
		
		private bool isInitialised(){
			var query = Table<LootAcquired>().Select(l => l);
			return query.Count() > 0;
		}
		
		private void initialise(){
			Loot nextLoot = lootDatabase.calNextLootOnTarget();
			createNextAcquiredLoot(nextLoot);
		}
		
		public void createNextAcquiredLoot(Loot nextLoot){
			LootAcquired loot = new LootAcquired();
			loot.Loot_ID = nextLoot.ID;

			System.Random rand = new System.Random ();
			// rand.Next(6) yields 0 to 5, so weight is 0.0 to 1.0 in steps of 0.2. For example,
			// weight 0.4 gives 60+30=90; adding 20 makes 110; /30*3 gives 11. With total XP 500
			// the result is 10+11=21. Zero total XP gives exactly 30.
			float weight = (rand.Next(6) / 5.0f);			
			float baseMiles = (weight * 150) + (1-weight) * 50;
			baseMiles += rand.Next(40);
			baseMiles /= 30;
			baseMiles *= 3;
			float totalXP = AvatarRepository.getTotalXP()/50f;
			float mile = (totalXP != 0) ? totalXP + baseMiles : 30;
			loot.Miles = mile;
			Insert(loot);
		}
		
		public LootAcquired getNextLootOnTarget(){
			var query = Table<LootAcquired>()
				.OrderBy(l => l.Miles);
			// Ascending order followed by Last returns the row with the largest Miles. An empty
			// table makes Last throw.
			LootAcquired loot = query.Last();
			return loot;
		}


		public void updateAcquiredLoot(LootAcquired loot){
			Update (loot);
		}
		
		public System.Collections.Generic.IEnumerable<LootAcquired> GetLoots()
		{   
			var query =
				Table<LootAcquired>().OrderBy(l => l.Loot_ID);
			
			return query;
		}
		
		public System.Collections.Generic.IEnumerable<LootAcquired> getAcquiredLoots()
		{   
			var query =
				Table<LootAcquired>().OrderBy(l => l.Miles);
			
			return query;
		}
		
		public System.Collections.Generic.IEnumerable<LootAcquired> getAcquiredLoot(int lootID)
		{   
			System.Collections.Generic.IEnumerable<LootAcquired> query = 
				from loot in Table<LootAcquired>() select loot;
				
			// Date != 0 leaves out rows that have a target but have not yet been awarded.
			return query.Where(loot => loot.Loot_ID == lootID && loot.Date != 0);
		}
		
		public void InsertNewAcquiredLoot(LootAcquired loot)
		{      
			Insert(loot);
		}
		
		public bool isAcquired(int lootID){
			
			var query = from loot in Table<LootAcquired>() select loot;
			
			return query.Where(loot => loot.Loot_ID == lootID).Where(loot => loot.Date != 0).Count() > 0;
		}
	
}
