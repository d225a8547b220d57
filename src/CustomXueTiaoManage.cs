/*
 * Runs a bar with two fills: red jumps straight to the new value, while yellow, on a drop, slides
 * down to it over 0.5 seconds through an added CustomOneToZeroTween. SetBGSpriteLong uses the same
 * bar for points that have a locked share, shown by a BGSprite sized to that share. When a
 * NumContainer child exists, two digit grids show the current and maximum values. The left grid is
 * right-aligned and the right grid is left-aligned.
 */
using UnityEngine;
using System.Collections;

public class CustomXueTiaoManage : MonoBehaviour 
{
	private CustomOneToZeroTween numTween;
	
	public UISprite yellowXT;
	private UISprite redXT;
	private UISprite bgXT;
	private Hashtable leftNumList; 
	private Hashtable rightNumList;
	private float currValue;
	
	/// <summary>
	/// The index is the digit, so numSpNames[d] is the sprite for digit d.
	/// </summary>
	private string[] numSpNames = new string[]{"zd_65","zd_56","zd_57","zd_58","zd_59","zd_60","zd_61","zd_62","zd_63","zd_64"};
	
	private ArrayList tempNumList =new ArrayList();
	
	void Awake()
	{
		numTween = gameObject.AddComponent<CustomOneToZeroTween>();
		// Kept disabled until PlayTween plays it.
		numTween.enabled = false;
		yellowXT = transform.Find("Yellowground").GetComponent<UISprite>();
		redXT = transform.Find("Foreground").GetComponent<UISprite>();
		Transform bgXTTrans = transform.Find("BGSprite");
		if(bgXTTrans!=null)
		{
			bgXT = bgXTTrans.GetComponent<UISprite>();
		}
		numTween.uiSpObj = yellowXT;
		
		if(transform.Find("NumContainer")!=null)
		{
			leftNumList = GetNumList(transform.Find("NumContainer/LeftNumGrid"));
			rightNumList = GetNumList(transform.Find("NumContainer/RightNumGrid"));
		}
	}
	
	private Hashtable GetNumList(Transform mTrans)
	{
		Hashtable retHt = new Hashtable();
		for (int i = 0; i < mTrans.childCount; i++)
		{
			UISprite numSp = mTrans.GetChild(i).GetComponent<UISprite>();
			// The key is the number after the first three name characters, so a child named like
			// "abc12" gets key 12. A duplicate number makes Add throw.
			int num = int.Parse ( numSp.name.Substring(3,numSp.name.Length-3));
			retHt.Add(num,numSp);
			numSp.gameObject.SetActive(false);
		}
		return retHt;
	}

	public void PlayTween(float num,RoleStatus rs = null) 
	{
		// A call made before Awake has run sets up the references first.
		if(yellowXT==null)Awake();
		// With yellow at 0.8 and num at 0.5, red goes to 0.5 at once and yellow slides from 0.8 to
		// 0.5. A rise sets both at once.
		if(yellowXT.fillAmount > num)
		{
			numTween.from = yellowXT.fillAmount ;
			numTween.to = num;
			numTween.duration = 0.5f;
			
			numTween.Play(true);
			numTween.Reset();
		}
		else
		{
			yellowXT.fillAmount = num;
		}
		
		redXT.fillAmount = num;
		
		if(leftNumList!=null && rs!=null)
		{
			ShowLeftNumber(rs.nHP);
			ShowRightNumber(rs.nMaxHP);
		}
	}
	
	// 战斗内背景血条的实现
	public void SetBGSpriteLong(RoleStatus rs, bool isPeiJue = false)
	{
		float yellowValue = 0;
		int showLeftNum,showRightNum ; 
        // When there is no lock, or points exceed the maximum, a plain bar is shown with the
        // background hidden.
        if (rs.nLockMP <= 0 || rs.nMaxMP < rs.nMP)
        {
			currValue = 0;
			yellowValue = (float)rs.nMP / (float)rs.nMaxMP;
			bgXT.enabled = false;
			PlayTween(yellowValue);
			showLeftNum = rs.nMP;
			showRightNum = rs.nMaxMP ;
		}
		else
		{
			// Resizing happens only when the locked amount changes, and needs a BGSprite child.
			// For a yellow x scale of 200 and 30 locked of 100, bg gets width 60 at x 140. Both
			// fills then snap to nMP/nMaxMP without the tween.
			if(currValue != rs.nLockMP)
			{
				bgXT.transform.localScale = new Vector3(yellowXT.transform.localScale.x *(float)rs.nLockMP/rs.nMaxMP , yellowXT.transform.localScale.y,yellowXT.transform.localScale.z);
				bgXT.transform.localPosition = new Vector3(yellowXT.transform.localScale.x - bgXT.transform.localScale.x, bgXT.transform.localPosition.y,bgXT.transform.localPosition.z);
				bgXT.enabled = true;
				currValue = rs.nLockMP;
				yellowValue = 1.0f - (float)rs.nMP / (float)rs.nMaxMP;
				
				redXT.fillAmount = (float)rs.nMP / (float)rs.nMaxMP;
				yellowXT.fillAmount = redXT.fillAmount;
			}
			else
			{
				yellowValue = (float)rs.nMP / (float)rs.nMaxMP ;
				PlayTween(yellowValue);
				yellowXT.fillAmount = yellowValue;
			}
			showLeftNum = rs.nMP;
			// The right number shows the usable maximum: 100 with 30 locked shows 70.
			showRightNum = rs.nMaxMP - rs.nLockMP;
		}
		
		
		if(leftNumList!=null)
		{
			ShowLeftNumber(showLeftNum);
			ShowRightNumber(showRightNum);
		}
	}
	
	void ShowLeftNumber(int value)
	{		
		string num = value.ToString();
		SetLeftNumVisible(num.Length);

		
		int numIndex = num.Length - 1; // 实际数值与iter index正好相反。
        for (int i = 0; i < num.Length; i++)
		{
			// With five keys 0 to 4 and value 123, tempNumList is [4,3,2], so keys 2, 3 and 4 show
			// 1, 2 and 3.
			UISprite numSp = (UISprite)leftNumList[tempNumList[i]];
			
			int num1 = int.Parse(num[numIndex].ToString());
			numSp.spriteName = numSpNames[num1];
			numIndex --;
		}
	}
	
	private void SetLeftNumVisible(int index)
	{
		tempNumList.Clear();
		for (int i = leftNumList.Count-1; i >=0; i--)
		{
			UISprite numSp = (UISprite)leftNumList[i];
			// Only the highest keys stay on, one per digit, and tempNumList fills from the top key
			// down.
			if(i>=leftNumList.Count-index)
			{
				tempNumList.Add(i);
				numSp.gameObject.SetActive(true);
			}
			else
			{
				numSp.gameObject.SetActive(false);
			}
		}
	}
	
	void ShowRightNumber(int value)
	{
		string num = value.ToString();
		SetRightNumVisible(num.Length);
		for (int i = 0; i < num.Length; i++)
		{
			UISprite numSp = (UISprite)rightNumList[i];
			// Keys from 0 take the digits left to right, so 70 puts 7 on key 0 and 0 on key 1.
			int num1 = int.Parse(num[i].ToString());
			numSp.spriteName = numSpNames[num1];
		}
	}
	
	private void SetRightNumVisible(int index)
	{
		for (int i = 0; i < rightNumList.Count; i++)
		{
			UISprite numSp = (UISprite)rightNumList[i];
			if(i<index)
			{
				numSp.gameObject.SetActive(true);
			}
			else
			{
				numSp.gameObject.SetActive(false);
			}
		}
	}
}
