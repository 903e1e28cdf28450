public static class GlobalConsts {
	/// <summary>
	/// Levels in each category: Battle field, Tank War, Classic. Each holds at most 100.
	/// </summary>
	public static readonly int[] NumberLevelOfCategorys = { 30, 30, 30 };
}

public delegate void UpdateChanged();

public delegate void OnClickDeleteMap();

public enum ItemName {
	bomb,
	armor,
	strong,
	stun
}

public static class ExtentionMedthod {
	/// <summary>
	/// Whole seconds as minutes:seconds, for example 65 gives "1:05".
	/// </summary>
	public static string FloatToTimeToString(this float seconds) {
		int time = (int)seconds;
		return time / 60 + ":" + (time % 60).ToString("00");
	}
}
