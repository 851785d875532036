using UnityEngine;

/// <summary>
/// The player's settings, stored as "True" or "False". Sound effects and music are on, and the
/// weekday reminder off, until a stored setting says otherwise.
/// </summary>
public class SettingsRepository : MonoBehaviour
{
	private static SettingsKvDatabase database = new SettingsKvDatabase(Application.persistentDataPath + "/db.dat");

	public static bool IsSfxEnabled()
	{
		return IsEnabled("sfx", true);
	}

	public static bool IsBgmEnabled()
	{
		return IsEnabled("bgm", true);
	}

	public static bool IsWeekdayReminderEnabled()
	{
		return IsEnabled("weekdayReminder", false);
	}

	private static bool IsEnabled(string key, bool defaultValue)
	{
		var setting = database.GetSetting(key);
		return setting == null ? defaultValue : bool.Parse(setting.Value);
	}
}
