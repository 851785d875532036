/*
 * Static access to the loot table in the app's db.dat. NewLoots builds a loot that is not acquired
 * and has zero miles, then inserts it. CalcNextLoot sets a new random mile target once the current
 * target is passed. The other methods pass straight through to the database.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EpicWin;

public class LootsRepository : MonoBehaviour {

	private static LootsDatabase database = new LootsDatabase(Application.persistentDataPath + "/db.dat");

	public static Loot NewLoots(int ID,
	                            string FileName,
	                            int U,
	                            int V,
	                            int DU,
	                            int DV,
	                            string Name,
	                            string Desc,
	                            int SlotIndex,
	                            string Tint,
	                            int MinLevel)
	{
		var loot = new Loot ();
		loot.ID = ID;
		loot.FileName = FileName;
		loot.U = U;
		loot.V = V;
		loot.DU = DU;
		loot.DV = DV;
		loot.Name = Name;
		loot.Desc = Desc;
		loot.SlotIndex = SlotIndex;
		loot.Tint = Tint;
		loot.MinLevel = MinLevel;
		loot.Acquired = false;
		loot.Miles = 0;

		return database.InsertNewLoot (loot);
	}

	public static Loot GetLoot()
	{
		return database.GetLoot();
	}

	public static Loot calNextLootOnTarget()
	{
		return database.calNextLootOnTarget();
	}

	public static Loot GetLoot(int lootID)
	{
		return database.GetLoot(lootID);
	}

	public static void UpdateLootForPatch(Loot loot)
	{
		database.UpdateLoot(loot);
	}
	
	public static Loot GetNextLootOnTarget()
	{
		return database.GetNextLootOnTarget();
	}

	public static System.Collections.Generic.IEnumerable<Loot> GetAcquiredLoots()
	{
		return database.GetAcquiredLoots();
	}
	
	public static System.Collections.Generic.IEnumerable<Loot> GetWildLoots()
	{
		return database.GetWildLoots();
	}

	public static bool CalcNextLoot(float cur_miles, string qDescription, int epicness){
				
		float next_miles = GetNextLootOnTarget().Miles;
		// The check is strict, so mileage exactly equal to the target doesn't count.
		if (cur_miles > next_miles)
		{
			System.Random ran_gen = new System.Random();
			// rand1 is one of 0, 0.2, 0.4, 0.6, 0.8 or 1. rand2 blends 50 and 150 by it, so 0.4
			// gives 0.4*150 + 0.6*50 = 90.
			var rand1 = ran_gen.Next(0, 6) / 5f;
			var rand2 = rand1 * 150 + (1 - rand1) * 50;
			// Adds 0 to 39 and divides by 30, so the gap is between about 1.67 and 6.3 miles; 90 +
			// 15 = 105 gives 3.5.
			rand2 = rand2 + ran_gen.Next(0, 40);
			rand2 = rand2 / 30f;
			print("next_miles" + rand2);
			float ret_miles;
			// A current mileage of zero sets the target to 50 instead of adding the gap.
			if(cur_miles != 0)
				ret_miles = cur_miles + rand2;
			else
				ret_miles = 50;
			database.setNextLootOnTarget(ret_miles, qDescription, epicness);
			return true;
		}
		else
			return false;
	}

	public static void setInitialLootOnTarget(int totalXP){
		database.setInitialLootOnTarget (totalXP);
	}

	void Start () {
		
	}
	
	void Update () {
		
	}
}
