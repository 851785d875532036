using System.Collections.Generic;
using System.Linq;
using EpicWin;

/// <summary>
/// The heroes, one AvatarStat row each. Avatar_ID is the hero's number, 0 to 4; User_ID is the row key.
/// </summary>
public class AvatarDatabase : SQLite.SQLiteConnection
{
	public AvatarDatabase(string path) : base(path)
	{
		CreateTable<AvatarStat>();
	}

	public AvatarStat InsertNewAvatar(AvatarStat avatar)
	{
		Insert(avatar);
		return avatar;
	}

	public AvatarStat GetActiveAvatar()
	{
		return Table<AvatarStat>().Where(a => a.Active == true).FirstOrDefault();
	}

	public AvatarStat GetAvatarById(int avatarId)
	{
		return Table<AvatarStat>().Where(a => a.Avatar_ID == avatarId).FirstOrDefault();
	}

	public IEnumerable<AvatarStat> GetAvatars()
	{
		return Table<AvatarStat>().OrderBy(a => a.Avatar_ID).ToList();
	}

	public void updateAvatar(AvatarStat avatar)
	{
		Update(avatar);
	}
}
