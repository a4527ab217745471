using UnityEngine;

/// <summary>
/// The round's score and time, as the game screen shows them.
/// </summary>
public class GameUI : MonoBehaviour {
	public static GameUI instance;
	public int score;
	//本局时间,毫秒
	public long time;

	//最高分:排行榜第一名
	public int highScore {
		get {
			var list = LocalDB.rankList;
			return list.Count == 0 ? 0 : list[0].score;
		}
	}

	void Awake () {
		instance = this;
	}
}
