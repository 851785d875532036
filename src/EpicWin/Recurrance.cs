using System;

namespace EpicWin {
	/// <summary>
	/// The repeat rules of Task.RecurranceRule; 0 means the task does not repeat.
	/// </summary>
	public enum Recurrance {
		/// <summary>Every RepeatFreq periods, the Period in RepeatFreqAux.</summary>
		GIVEN_PERIOD = 1,
		/// <summary>On the Weekdays in RepeatFreqAux, every RepeatFreq weeks.</summary>
		DAYS_OF_WEEK = 2,
		/// <summary>On the MonthDays in RepeatFreqAux, every RepeatFreq months.</summary>
		DAYS_OF_MONTH = 3,
		/// <summary>On the weekday in RepeatFreq of the WeekOfMonth in RepeatFreqAux, every month.</summary>
		DAYS_EACH_MONTH = 4
	}

	public enum Period {
		Day = 1,
		Week = 2,
		Month = 3,
		Year = 4
	}

	/// <summary>
	/// Weekdays as flags, Monday first.
	/// </summary>
	[Flags]
	public enum Days {
		Monday = 1,
		Tuesday = 2,
		Wednesday = 4,
		Thursday = 8,
		Friday = 16,
		Saturday = 32,
		Sunday = 64
	}

	/// <summary>
	/// A set of Days held in one int, as Task.RepeatFreqAux keeps it.
	/// </summary>
	public class Weekdays {
		private readonly int days;

		public Weekdays(int days) {
			this.days = days;
		}

		public bool Contains(Days day) {
			return (days & (int)day) != 0;
		}
	}

	public enum DaysOfMonth {
		SPECIAL_LAST_DAY_OF_MONTH = 32
	}

	/// <summary>
	/// A set of the days 1 to 31 and SPECIAL_LAST_DAY_OF_MONTH held in one int, day n as bit n-1.
	/// </summary>
	public class MonthDays {
		private readonly int days;

		public MonthDays(int days) {
			this.days = days;
		}

		public bool Contains(int day) {
			return (days & (1 << (day - 1))) != 0;
		}
	}

	public enum WeekOfMonth {
		First = 1,
		Second = 2,
		Third = 3,
		Fourth = 4,
		Last = 5
	}
}
