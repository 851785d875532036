/*
 * Static access to the acquired-loot records in the app's db.dat, mostly passing calls straight to
 * the database. reachedNextLoot converts total XP to miles. When the miles reach the current
 * target loot, it creates the next target, records the current loot as won for the task and
 * returns its name.
 */
using UnityEngine;
using System.Collections;
using EpicWin;

public class LootsAcquiredRepository : MonoBehaviour {
	
	private static LootsAcquiredDatabase database = new LootsAcquiredDatabase(Application.persistentDataPath + "/db.dat");

	public static void ifInitialise() {
		database.ifInitialise ();
	}

	void Start () {
		
	}
	
	void Update () {
		
	}
	
	public static LootAcquired getNextLootOnTarget()
	{
		return database.getNextLootOnTarget();
	}

	public static void updateAcquiredLoots(LootAcquired lootToAcquire, Task task, string qDescription, float epicness)
	{
		lootToAcquire.Quest_ID = task.Quest_Id;
		lootToAcquire.QuestDesc = qDescription;
		lootToAcquire.Epicness = epicness;
		// Stores today's date as the Unix seconds of its midnight UTC, so that
		// LootAcquired.GetDateAsDateTime reads it back as today in every time zone.
		lootToAcquire.Date = new System.DateTimeOffset(System.DateTime.Today.Ticks, System.TimeSpan.Zero).ToUnixTimeSeconds();
		database.updateAcquiredLoot (lootToAcquire);
	}

	public static string reachedNextLoot(Task task, string qDescription, float epicness)
	{
		float totalXP = AvatarRepository.getTotalXP();
		// 50 XP make one mile, so 1200 XP gives 24 miles.
		float cal_miles = totalXP / 50f;
		LootAcquired currentLootOnTarget = getNextLootOnTarget ();
		float next_miles= currentLootOnTarget.Miles;
		if (cal_miles >= next_miles) {
			Loot lootToBeAcquire = LootsRepository.calNextLootOnTarget();
			database.createNextAcquiredLoot(lootToBeAcquire);
			updateAcquiredLoots(currentLootOnTarget, task, qDescription, epicness);
			// The returned name is the loot's file name without its first four characters.
			return LootsRepository.GetLoot(currentLootOnTarget.Loot_ID).FileName.Remove(0,4);
		} else {
			// An empty string means no loot has been reached yet.
			return string.Empty;
		}
	}

	public static System.Collections.Generic.IEnumerable<LootAcquired> getAcquiredLoots() {
		return database.getAcquiredLoots();
	}
	
	public static System.Collections.Generic.IEnumerable<LootAcquired> getAcquiredLoot(int lootID) {
		return database.getAcquiredLoot(lootID);
	}

	public static bool isAcquired(int lootID){
		return database.isAcquired (lootID);
	}
}
