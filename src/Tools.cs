using System;
using System.Collections.Generic;
using System.Globalization;

public static class Tools {

	/// <summary>
	/// The short date of the current culture, such as 12/13/2026 or 13.12.2026.
	/// </summary>
	public static string GetShortDateForLocale(this DateTime date) {
		return date.ToString("d", CultureInfo.CurrentCulture);
	}

	private static readonly Random random = new Random();

	/// <summary>
	/// Shuffles the list in place.
	/// </summary>
	public static void Shuffle<T>(IList<T> list) {
		for (int i = list.Count - 1; i > 0; i--) {
			int j = random.Next(i + 1);
			T swap = list[i];
			list[i] = list[j];
			list[j] = swap;
		}
	}
}
