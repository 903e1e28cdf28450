/// <summary>
/// State handed from one scene to the next: which screen opens, how the curtain starts and how the
/// board is built.
/// </summary>
public static class Infor {
	public static bool isMission;
	public static bool isOpenLoadingPopup;
	// The first home screen opens with the curtain already open.
	public static bool isOpenLoadingDefaul = true;
	public static bool isPlayedSingle;
	public static CreateBoardStates stateCreateBoard;
	public static CurrentScene currentScene;
}

public enum CreateBoardStates {
	HomeScreenPlay,
	MapPlayer,
	CustomMapPlay
}

public enum CurrentScene {
	Level,
	CustomMap
}
