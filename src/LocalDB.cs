/*
 * Reads and writes the player's settings, gold, achievement states and rank list through
 * PlayerPrefs. Each property goes to PlayerPrefs on every get or set, so nothing is cached and
 * each list is rebuilt on every read. Achievement names, texts and rewards come from a fixed
 * table, and only their status is saved, keyed by name. The rank list is saved as a count plus
 * indexed name, score and time keys.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's saved data, kept in PlayerPrefs.
/// </summary>
public class LocalDB {
	public class Achievement {
		public int index;
		public string name;
		public string introduction;
		public int gold;
		public int status;
	}

	public class Rank {
		public string name;
		public int score;
		public string time;
	}

	public const int MAX_RANK = 10;
	//成就:名字,介绍,奖励金币
	private static readonly string[,] ACHIEVEMENTS = {
		{"First Blood", "Destroy your first car", "100"},
		{"Sharpshooter", "Destroy 10 cars in one round", "200"},
		{"Road Warrior", "Drive 10000 meters", "300"},
		{"High Roller", "Score 100000 points", "500"}
	};

	public static bool isGravitySensor {
		// The gravity sensor is on when nothing has been saved.
		get { return PlayerPrefs.GetInt("isGravitySensor", 1) == 1; }
		set { PlayerPrefs.SetInt("isGravitySensor", value ? 1 : 0); }
	}

	public static float gravitySensor {
		get { return PlayerPrefs.GetFloat("gravitySensor", 0.5f); }
		set { PlayerPrefs.SetFloat("gravitySensor", value); }
	}

	public static float musicVolume {
		get { return PlayerPrefs.GetFloat("musicVolume", 1); }
		set { PlayerPrefs.SetFloat("musicVolume", value); }
	}

	public static float soundVolume {
		get { return PlayerPrefs.GetFloat("soundVolume", 1); }
		set { PlayerPrefs.SetFloat("soundVolume", value); }
	}

	public static int gold {
		get { return PlayerPrefs.GetInt("gold"); }
		set { PlayerPrefs.SetInt("gold", value); }
	}

	//是否领取过成就奖励
	public static bool hasGotAchievement {
		get { return PlayerPrefs.GetInt("hasGotAchievement") == 1; }
		set { PlayerPrefs.SetInt("hasGotAchievement", value ? 1 : 0); }
	}

	//成就及其状态,状态按名字保存
	public static List<Achievement> achievementsStatusList {
		get {
			List<Achievement> list = new List<Achievement>();
			for(int i = 0; i < ACHIEVEMENTS.GetLength(0); i++) {
				// An achievement never saved reads status 0, and its reward is parsed from the
				// table's third column.
				list.Add(new Achievement { index = i, name = ACHIEVEMENTS[i, 0], introduction = ACHIEVEMENTS[i, 1],
					gold = int.Parse(ACHIEVEMENTS[i, 2]), status = PlayerPrefs.GetInt("achievement." + ACHIEVEMENTS[i, 0]) });
			}
			return list;
		}
	}

	public static void saveAchievement(string name, int status) {
		PlayerPrefs.SetInt("achievement." + name, status);
	}

	//排行榜,分数高的在前
	public static List<Rank> rankList {
		get {
			List<Rank> list = new List<Rank>();
			int count = PlayerPrefs.GetInt("rank.count");
			for(int i = 0; i < count; i++) {
				list.Add(new Rank { name = PlayerPrefs.GetString("rank.name" + i), score = PlayerPrefs.GetInt("rank.score" + i),
					time = PlayerPrefs.GetString("rank.time" + i) });
			}
			return list;
		}
	}

	public static void addScore(string name, int score, string time) {
		List<Rank> list = rankList;
		// The new score goes before the first lower score, so ties go after existing equal scores.
		// Worked: for 900, 700, 500, adding 700 gives index 2, after the old 700. If no score is
		// lower, it is appended.
		int at = list.FindIndex(r => r.score < score);
		list.Insert(at < 0 ? list.Count : at, new Rank { name = name, score = score, time = time });
		// At most one entry is over the limit, since only one was inserted.
		if(list.Count > MAX_RANK) {
			list.RemoveAt(MAX_RANK);
		}
		// Count and all entries are rewritten, because the insert shifts every later index.
		PlayerPrefs.SetInt("rank.count", list.Count);
		for(int i = 0; i < list.Count; i++) {
			PlayerPrefs.SetString("rank.name" + i, list[i].name);
			PlayerPrefs.SetInt("rank.score" + i, list[i].score);
			PlayerPrefs.SetString("rank.time" + i, list[i].time);
		}
	}
}
