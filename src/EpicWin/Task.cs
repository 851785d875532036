using System;
using SQLite;

namespace EpicWin {
	/// <summary>
	/// One quest, stored as a single row. DueDate holds milliseconds since 1970-01-01 UTC; the local
	/// date and time are set apart and turned into DueDate by SetUTCDateAndTime.
	/// </summary>
	public class Task {

		private static readonly long EpochTicks = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks;

		/// <summary>
		/// Set by SetLocalDate and SetLocalTime; a part left unset keeps what DueDate holds.
		/// </summary>
		private DateTime? localDate;
		private TimeSpan? localTime;

		[PrimaryKey][AutoIncrement] public int Quest_Id {get;set;}
		public string Description { get; set; }
		/// <summary>
		/// 1 once completed, else 0.
		/// </summary>
		public int Complete { get; set; }
		/// <summary>
		/// The feat, 1 to 5: strength, stamina, intellect, social, spirit.
		/// </summary>
		public int QuestType { get; set; }
		public float Epicness { get; set; }
		public int PositionIndex { get; set; }
		public long DueDate { get; set; }
		public bool HasAlarm { get; set; }
		/// <summary>
		/// A Recurrance value, or 0 for a one-off task.
		/// </summary>
		public int RecurranceRule { get; set; }
		/// <summary>
		/// Raised once the follow-up of a recurring task has been made.
		/// </summary>
		public int Repeated { get; set; }
		public int RepeatFreq { get; set; }
		public int RepeatFreqAux { get; set; }

		public void SetLocalDate(DateTime date)
		{
			localDate = date.Date;
		}

		public void SetLocalTime(int hour, int minute)
		{
			localTime = new TimeSpan(hour, minute, 0);
		}

		/// <summary>
		/// Stores the local date and time as UTC milliseconds. A date past the last UTC instant,
		/// such as DateTime.MaxValue in a zone behind UTC, is kept at that instant.
		/// </summary>
		public void SetUTCDateAndTime()
		{
			DateTime current = GetDateTimeLocal();
			DateTime local = (localDate ?? current.Date) + (localTime ?? current.TimeOfDay);
			long utcTicks = local.Ticks - TimeZoneInfo.Local.GetUtcOffset(local).Ticks;
			utcTicks = Math.Max(DateTime.MinValue.Ticks, Math.Min(DateTime.MaxValue.Ticks, utcTicks));
			DueDate = (utcTicks - EpochTicks) / TimeSpan.TicksPerMillisecond;
		}

		public DateTime GetDateTimeLocal()
		{
			DateTime utc = new DateTime(EpochTicks + DueDate * TimeSpan.TicksPerMillisecond, DateTimeKind.Utc);
			long localTicks = utc.Ticks + TimeZoneInfo.Local.GetUtcOffset(utc).Ticks;
			return new DateTime(Math.Max(DateTime.MinValue.Ticks, Math.Min(DateTime.MaxValue.Ticks, localTicks)), DateTimeKind.Local);
		}

		public int GetTimeAsMinutesLocal()
		{
			return (int)GetDateTimeLocal().TimeOfDay.TotalMinutes;
		}

		public override string ToString ()
		{
			return string.Format ("Quest_Id = {0}, Description = {1}, Complete = {2}, QuestType = {3}, Epicness = {4}, DueDate = {5}, HasAlarm = {6}, RecurranceRule = {7}, Repeated = {8}, RepeatFreq = {9}, RepeatFreqAux = {10}", Quest_Id, Description, Complete, QuestType, Epicness, GetDateTimeLocal(), HasAlarm, RecurranceRule, Repeated, RepeatFreq, RepeatFreqAux);
		}
	}
}
