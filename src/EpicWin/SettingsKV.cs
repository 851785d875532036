using SQLite;

namespace EpicWin {
	/// <summary>
	/// One setting, stored as a key and its value.
	/// </summary>
	public class SettingsKV {
		[AutoIncrement][PrimaryKey] public int ID {get;set;}
		public string Key { get; set; }
		public string Value { get; set; }
	}
}
