/*
 * Creates, reads and updates avatar records in the local database shared through a static field,
 * and applies experience gains. addExp adds experience to the active avatar's overall level and to
 * one stat level chosen by quest type, then saves it. Name changes apply to every stored avatar,
 * and total XP is summed across all of them.
 */
using UnityEngine;
using EpicWin;

public class AvatarRepository : MonoBehaviour
{

	static AvatarDatabase database = new AvatarDatabase (Application.persistentDataPath + "/db.dat");

	public static AvatarStat NewAvatar (int User_ID, int Avatar_ID, string AvatarName)
	{
		AvatarStat avatar = new AvatarStat ();
		avatar.User_ID = User_ID;
		avatar.Avatar_ID = Avatar_ID;
		avatar.AvatarName = AvatarName;
		avatar.Strength = 0;
		avatar.Stamina = 0;
		avatar.Intellect = 0;
		avatar.Social = 0;
		avatar.Spirit = 0;
		avatar.XP = 0;
		// New avatars start inactive; activation is done afterwards through updateAvatar.
		avatar.Active = false;
		avatar.Weapon = 1;

		avatar.Strength_Currentlevel = 0;
		avatar.Strength_Currentlevel_XP = 0;
		avatar.Stamina_Currentlevel = 0;
		avatar.Stamina_Currentlevel_XP = 0;
		avatar.Intellect_Currentlevel = 0;
		avatar.Intellect_Currentlevel_XP = 0;
		avatar.Social_Currentlevel = 0;
		avatar.Social_Currentlevel_XP = 0;
		avatar.Spirit_Currentlevel = 0;
		avatar.Spirit_Currentlevel_XP = 0;
		// The overall level starts at 1 while the stat levels start at 0, so at the start addExp
		// reads threshold index 0 for both.
		avatar.XP_Currentlevel = 1;
		avatar.XP_Currentlevel_XP = 0;

		return database.InsertNewAvatar (avatar);
	}

	public static AvatarStat GetActiveAvatar ()
	{
		return database.GetActiveAvatar ();
	}

	public static AvatarStat GetAvatar (int avatarId)
	{
		return database.GetAvatarById (avatarId);
	}

	public static void updateAvatar (AvatarStat avatar)
	{
		database.updateAvatar (avatar);
	}

	public static void updateName (string name)
	{
		// Every avatar gets the new name, not only the active one.
		foreach (AvatarStat avatar in database.GetAvatars()) {
			avatar.AvatarName = name;
			database.updateAvatar (avatar);
		}
	}

	public static int getTotalXP ()
	{
		int total = 0;
		foreach (AvatarStat avatar in database.GetAvatars()) {
			total += avatar.XP;
		}
		return total;
	}

	public static void addExp (float exp, int questType)
	{
		// Requires an active avatar; GetActiveAvatar can return null, which the selection screens
		// check for.
		AvatarStat player = GetActiveAvatar ();

		// XP takes the truncated integer while the level counters keep the fraction: exp 12.7 adds
		// 12 to XP and 12.7 to XP_Currentlevel_XP.
		player.XP += ((int)exp);
		player.XP_Currentlevel_XP += exp;
		// At most one level is gained per call and the surplus carries over: with a threshold of
		// 100, a level XP of 90 plus 25 gains a level and leaves 15.
		if (player.XP_Currentlevel_XP >= player.TOTAL_XP_FOR_LEVEL [player.XP_Currentlevel - 1]) {
			player.XP_Currentlevel_XP = player.XP_Currentlevel_XP - player.TOTAL_XP_FOR_LEVEL [player.XP_Currentlevel - 1];
			player.XP_Currentlevel += 1;
		}

		// Quest types outside 1 to 5 only change the overall XP.
		switch (questType) {
		case 1:
			//strength
			player.Strength_Currentlevel_XP += exp;
			if (player.Strength_Currentlevel_XP >= player.TOTAL_XP_FOR_LEVEL [player.Strength_Currentlevel]) {
				player.Strength_Currentlevel_XP = player.Strength_Currentlevel_XP - player.TOTAL_XP_FOR_LEVEL [player.Strength_Currentlevel];
				player.Strength_Currentlevel += 1;
			}
			break;
		case 2:
			//stamina
			player.Stamina_Currentlevel_XP += exp;
			if (player.Stamina_Currentlevel_XP >= player.TOTAL_XP_FOR_LEVEL [player.Stamina_Currentlevel]) {
				player.Stamina_Currentlevel_XP = player.Stamina_Currentlevel_XP - player.TOTAL_XP_FOR_LEVEL [player.Stamina_Currentlevel];
				player.Stamina_Currentlevel += 1;
			}
			break;
		case 3:
			//intellect
			player.Intellect_Currentlevel_XP += exp;
			if (player.Intellect_Currentlevel_XP >= player.TOTAL_XP_FOR_LEVEL [player.Intellect_Currentlevel]) {
				player.Intellect_Currentlevel_XP = player.Intellect_Currentlevel_XP - player.TOTAL_XP_FOR_LEVEL [player.Intellect_Currentlevel];
				player.Intellect_Currentlevel += 1;
			}
			break;
		case 4:
			//social
			player.Social_Currentlevel_XP += exp;
			if (player.Social_Currentlevel_XP >= player.TOTAL_XP_FOR_LEVEL [player.Social_Currentlevel]) {
				player.Social_Currentlevel_XP = player.Social_Currentlevel_XP - player.TOTAL_XP_FOR_LEVEL [player.Social_Currentlevel];
				player.Social_Currentlevel += 1;
			}
			break;
		case 5:
			//spirit
			player.Spirit_Currentlevel_XP += exp;
			if (player.Spirit_Currentlevel_XP >= player.TOTAL_XP_FOR_LEVEL [player.Spirit_Currentlevel]) {
				player.Spirit_Currentlevel_XP = player.Spirit_Currentlevel_XP - player.TOTAL_XP_FOR_LEVEL [player.Spirit_Currentlevel];
				player.Spirit_Currentlevel += 1;
			}
			break;
		}

		Debug.Log ("Updating Avatar " + player);
		database.updateAvatar (player);
	}
}
