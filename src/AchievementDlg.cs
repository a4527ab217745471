/*
 * Shows the achievement rows with a finished/total count and pays out rewards. The first Show
 * builds one AchievementItem per GameObject in items, pairing each with
 * LocalDB.achievementsStatusList by position i. Later Shows reuse those rows and refresh them
 * through the active setter, which rereads LocalDB. OnClick routes by the hit collider's name:
 * backBtn returns to the main screen, and receiveBtn lets every row check whether the button is
 * its own. Any click except rate redraws. LocalDB must hold at least as many entries as items
 * before the first Show.
 */
using UnityEngine;
using System.Collections.Generic;
using IceEngine.Interfaces;
using IceEngine.Patterns;
using IceEngine.Anime;

public class AchievementDlg : BaseUI {
	//成就信息状态
	public static byte STATUS_NO_FINISHED = 0;
	/// <summary>
	/// Status 1 is a finished row whose reward is still waiting: it shows the receive button and
	/// counts as new, and processReceiveClick moves it to 2 after paying its gold.
	/// </summary>
	public static byte STATUS_NO_RECEIVED = 1;
	public static byte STATUS_HAD_RECEIVED = 2;
	//成就信息
	private List<AchievementItem> achievementItems = new List<AchievementItem>();
	//获得数量
	private UILabel finishedNum;
	//总数量
	private UILabel totalityNum;
	//所有的item
	public List<GameObject> items;
	void Awake () {
		finishedNum = transform.Find("Num/FinishedNum").GetComponent<UILabel>();
		totalityNum = transform.Find("Num/TotalityNum").GetComponent<UILabel>();
	}
	//每一次show都要刷新显示
	public override void Show () {
		base.Show ();
		//显示成就面板
		int finished = 0;
		//加载时
		if(achievementItems.Count == 0) {
			int i = 0;
			foreach(GameObject go in items) {
				// The stored index of entry i only seeds the row's private _status; every getter
				// of the row reads entry i directly.
				AchievementItem ai = new AchievementItem(go.transform, LocalDB.achievementsStatusList[i].index, i);
				achievementItems.Add(ai);
				// Both 1 and 2 count as finished: statuses 0, 1 and 2 show "2" over "3".
				if(ai.status != STATUS_NO_FINISHED) {
					finished++;
				}
				// Assigning active, even true again, reloads the row's texts and button state from
				// LocalDB.
				ai.active = true;
				i++;
			}
		} else {
			foreach(AchievementItem ai in achievementItems) {
				ai.active = true;
				if(ai.status != STATUS_NO_FINISHED) {
					finished++;
				}
			}
		}
		finishedNum.text = finished.ToString();
		totalityNum.text = achievementItems.Count.ToString();
		//手势等效显示
		if(LocalDB.hasGotAchievement == false && hasNewAchievements()) {
			// The hint appears only until the player first collects a reward, and only while some
			// row is waiting; its slot position is set just before the notification.
			HandDlg.Positions[HandDlg.GET_ACHIEVEMENT] = new Vector3(56.13634f, 203.7264f, 0);
			IFacade f = Facade.Instance;
			f.SendNotification("showHand", HandDlg.GET_ACHIEVEMENT);
		}
	}

	/// <summary>
	/// Stops at the first row with status 1; before the first Show the list is empty, so this
	/// returns false.
	/// </summary>
	public bool hasNewAchievements() {
		foreach(AchievementItem ai in achievementItems) {
			if(ai.isNewAchievement()) {
				return true;
			}
		}
		return false;
	}

	void OnClick () {
		IFacade f = Facade.Instance;
		f.SendNotification ("playSound", "click");
		//刷新显示所有achievement
		GameObject gameObj  = UICamera.lastHit.collider.gameObject;
		if(gameObj.name.Equals("backBtn")) {
			f.SendNotification("showMain");
			Hide();
		} else if(!gameObj.name.Equals("rate")) {
			if(gameObj.name.Equals("receiveBtn")) {
				// The first collection sets hasGotAchievement for good and removes the hint.
				if(!LocalDB.hasGotAchievement) {
					LocalDB.hasGotAchievement = true;
					Facade.Instance.SendNotification("hideHand");
				}
				foreach(AchievementItem ai in achievementItems) {
					// Each row compares the button's parent with its own transform, so only the
					// owning row acts.
					ai.processReceiveClick(gameObj.transform.parent);
				}
			}
			Show();
		}
		// This runs after any Show above, so every click ends with the hint hidden while no reward
		// has been collected.
		if(!LocalDB.hasGotAchievement) {
			Facade.Instance.SendNotification("hideHand");
		}
	}
}

class AchievementItem {
	private Transform m_trans;
	private UILabel _index;

	private UILabel _name;
	private UILabel _introduction;
	private UILabel _coin;
	//新成就
	private UISprite _new;
	//gif动画
	private UISpriteAnimation _ani;
	private Transform _receiveBtn;
	private Transform _receiveBtnCoin;
	/// <summary>
	/// Written by the constructor, the status setter and processReceiveClick, while the status
	/// getter reads LocalDB instead.
	/// </summary>
	private int _status;

	private int index;
	public AchievementItem(Transform item, int indexDB, int index) {
		m_trans = item;
		_introduction = item.Find("introduction").GetComponent<UILabel>();
		_name = item.Find("name").GetComponent<UILabel>();
		_index = item.Find("index").GetComponent<UILabel>();
		_new = item.Find("new").GetComponent<UISprite>();
		_receiveBtn = item.Find("receiveBtn");
		_ani = _receiveBtn.Find("Background").GetComponent<UISpriteAnimation>();
		_coin = _receiveBtn.Find("Label").GetComponent<UILabel>();
		_receiveBtnCoin = _receiveBtn.Find("Coin");

		this.index = index;
		_status = LocalDB.achievementsStatusList[indexDB].status;
	}
	public void Show() {
		
	}
	//隐藏成就model
	public bool active {
		get {
			return m_trans.gameObject.active;
		}
		set {
			//刷新数据
			coin = LocalDB.achievementsStatusList[index].gold;
			introduction = LocalDB.achievementsStatusList[index].introduction;
			name = LocalDB.achievementsStatusList[index].name;
			m_trans.gameObject.active = value;
			// Shows the stored index plus one, so stored 0 appears as "1".
			indexDB = LocalDB.achievementsStatusList[index].index;
			//判断状态是否需要刷新
			if(LocalDB.achievementsStatusList[index].status == AchievementDlg.STATUS_NO_RECEIVED) {
				_ani.RebuildSpriteList();
				_ani.gotoAndStop(0);
				_new.gameObject.SetActiveRecursively(true);
				_receiveBtn.gameObject.SetActiveRecursively(true);
			} else if(LocalDB.achievementsStatusList[index].status == AchievementDlg.STATUS_NO_FINISHED){
				_new.gameObject.SetActiveRecursively(false);
				_receiveBtn.gameObject.SetActiveRecursively(false);
			} else {
				// Any other status, such as 2: the button stays at frame 1, but its coin label and
				// icon are hidden.
				_new.gameObject.SetActiveRecursively(false);
				_ani.RebuildSpriteList();
				_ani.gotoAndStop(1);
				_receiveBtn.gameObject.active = true;
				_coin.gameObject.active = false;
				_receiveBtnCoin.gameObject.active = false;
			}
		}
	}

	public bool isNewAchievement() {
		if(status == AchievementDlg.STATUS_NO_RECEIVED) {
			return true;
		}
		return false;
	}
	//刷新金币
	public int coin  {
		get {
			return LocalDB.achievementsStatusList[index].gold;
		}
		set {
			// int.Parse throws FormatException when the label text is not an integer, so the
			// prefab's coin label must start with a number.
			if(int.Parse(_coin.text) == value) {
				return;
			}
			_coin.text = value.ToString();
		}
	}
	//刷新介绍
	public string introduction {
		get {
			return LocalDB.achievementsStatusList[index].introduction;
		}
		set {
			if(_introduction.text == value) {
				return;
			}
			_introduction.text = value;
		}
	}
	//刷新名字
	public string name  {
		get{
			return LocalDB.achievementsStatusList[index].name;
		}
		set {
			if(_name.text == value) {
				return;
			}
			_name.text = value;
		}
	}
	//刷新状态
	public int status {
		get{
			return LocalDB.achievementsStatusList[index].status;
		}
		set {
			if(_status == value) {
				return;
			}
			_status = value;
		}
	}
	//刷新位置
	public int indexDB {
		get {
			return LocalDB.achievementsStatusList[index].index;
		}
		set {
			if(_index.text == (value + 1).ToString()) {
				return;
			}
			_index.text = (value + 1).ToString();
		}
	}
	//接受到按钮点击指令
	public void processReceiveClick(Transform btnParent) {
		// Only the owning row, and only with LocalDB status 1, pays its gold and saves the new
		// status under the entry's name.
		if(btnParent != m_trans || status != AchievementDlg.STATUS_NO_RECEIVED) {
			return;
		}
		//初始化
		_status = AchievementDlg.STATUS_HAD_RECEIVED;
		//添加金币
		LocalDB.gold = LocalDB.gold + LocalDB.achievementsStatusList[index].gold;
		//保存成就状态
		LocalDB.saveAchievement(LocalDB.achievementsStatusList[index].name, _status);
		// Gives the status-2 look at once, as the active setter would on the next redraw.
		_ani.RebuildSpriteList();
		_ani.gotoAndStop(1);
		_new.gameObject.SetActiveRecursively(false);
		_coin.gameObject.active = false;
		_receiveBtnCoin.gameObject.active = false;
	}
}
