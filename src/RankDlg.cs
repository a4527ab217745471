/*
 * Fills a ranking list from LocalDB.rankList into a fixed set of row objects under
 * DragPanel/ItemLayer. The first Show repositions the container and wraps each row in a RankItem.
 * Later Shows reuse that list, copy the entries into the rows in order and hide any row without an
 * entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using IceEngine.Patterns;

/// <summary>
/// Rank Dlg
/// </summary>
public class RankDlg : BaseUI
{
	private readonly List<RankItem> items = new List<RankItem>();
	
	public override void Show()
	{
		if (items.Count <= 0)
		{
			IceItemContainer g = transform.Find("DragPanel/ItemLayer").GetComponent<IceItemContainer>();
			
			g.Reposition();
			
			foreach(var tran in g.Items) {
				items.Add(new RankItem(tran));
			}
		} 
		
		base.Show();

			var rankData = LocalDB.rankList;
			
			int i = 0;
			
			foreach(var item in items) 
			{
				// With three entries and ten rows, rows one to three show ranks 1 to 3 and the
				// other seven are hidden; entries beyond the row count are not displayed.
				if ( i < rankData.Count )
				{
					item.idx = i + 1;
					item.name = rankData[i].name;
					item.score = rankData[i].score;
					
					item.active = true;
				}
				else
				{
					item.active = false;
				}
			
				i++;
			}

	}
	
	// button click.
	void OnClick()
	{
		var facade = Facade.Instance;
		
		facade.SendNotification("playSound", "click");
		
		var clickObj = UICamera.lastHit.collider.gameObject;
		
		if (clickObj.name.Equals("backBtn"))
		{		
			facade.SendNotification("showMain");
			Hide();
		}
		
		if (clickObj.name.Equals("rate"))
		{
		}
	}	
}

class RankItem
{
	private Transform m_trans;
	private UILabel _idx;
	private UILabel _nameField;
	private UILabel _score;
	
	public RankItem(Transform item)
	{
		m_trans = item;		
		_idx = item.Find("idx").GetComponent<UILabel>();
		_score = item.Find("score").GetComponent<UILabel>();
		_nameField = item.Find("namefield").GetComponent<UILabel>();		
		
		_idx.text = String.Empty;
		_score.text = String.Empty;
		_nameField.text = String.Empty;		
	}
	
	public void Show()
	{
		
	}
	
	public bool active 
	{
		get
		{
			return m_trans.gameObject.active;
		}
		set
		{
			m_trans.gameObject.SetActiveRecursively(value);
		}
	}
	
	public int idx 
	{
		get
		{
			// A blank label reads as 0; any other text goes through Int32.Parse, which throws on
			// text that is not an integer.
			return Int32.Parse(_idx.text == String.Empty ? "0" : _idx.text);
		}
		set 
		{
			// The setter compares against the parsed label and skips the write when they are
			// equal, so setting 0 on a blank label leaves it blank.
			if (idx == value)
			{
				return;
			}
			
			_idx.text = value.ToString();
		}
	}
	
	public int score
	{
		get
		{
			return Int32.Parse(_score.text == String.Empty ? "0" : _score.text);
		}
		set
		{
			if (score == value)
			{
				return;
			}
			
						
			_score.text = value.ToString();		
		}
	}
	
	public string name
	{
		get
		{
			return _nameField.text;
		}
		set
		{
			if (_nameField.text == value)
			{
				return;
			}
			
			_nameField.text = value;
		}
	}
}
