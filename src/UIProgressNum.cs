/*
 * Draws a bar with digit sprites: the fill shows value over maximum, the left digit group shows
 * the value and the right group the maximum. SetLockMP also sizes an optional lock sprite and
 * shows the unlocked maximum on the right. Digit sprites show numSpNames entries indexed by digit
 * value.
 */
using System.Collections;
using UnityEngine;
public class UIProgressNum : MonoBehaviour 
{
	private UISprite cForeground;	//前景血条
	private string[] numSpNames = new string[]{"zd_65","zd_56","zd_57","zd_58","zd_59","zd_60","zd_61","zd_62","zd_63","zd_64"};
	private Hashtable leftNumList;
	private Hashtable rightNumList;
	private UISprite lockSp;
	/// <summary>
	/// Lock amount last drawn; the lock geometry is rebuilt only when nLockMP differs, and 0 means
	/// unlocked.
	/// </summary>
	private float currValue;

	private ArrayList tempNumList = new ArrayList();

	// Use this for initialization
	void Awake () {
		Transform trans = transform;
		
		//初始化 cForeground
		cForeground = trans.Find("Foreground").gameObject.GetComponent<UISprite>();
		
		Transform lefTrans = transform.Find("NumContainer/LeftNumGrid");
		Transform rigTrans = transform.Find("NumContainer/RightNumGrid");
		leftNumList = GetNumList(lefTrans);
		rightNumList = GetNumList(rigTrans);
		if(trans.Find("LockBGSprite") != null)
			lockSp = trans.Find("LockBGSprite").GetComponent<UISprite>();
	}

	private Hashtable GetNumList(Transform mTrans)
	{
		Hashtable list = new Hashtable();
		for(int i = 0; i < mTrans.childCount; i++) {
			UISprite sp = mTrans.GetChild(i).GetComponent<UISprite>();
			// The key is the name text after its first three characters, and lookups go by index,
			// so keys must run 0 to Count-1; every digit starts hidden.
			int num = int.Parse(sp.name.Substring(3,sp.name.Length - 3));
			list.Add(num,sp);
			sp.gameObject.SetActive(false);
		}
		return list;
	}

	public void SetName(string i_szName)
	{
	}
	
	public void SetValue(int i_nValue, int i_nMaxValue)
	{
		//设置填充
		cForeground.fillAmount = (float)i_nValue/(float)i_nMaxValue;
		this.ShowRightNumber(i_nMaxValue);
		this.ShowLeftNumber(i_nValue);
	}
	/// <summary>
	/// 锁定MP显示
	/// </summary>
	public void SetLockMP(RoleStatus rs)
	{
		if(lockSp == null || rs == null)
			return;
		float count = 0;
		int max,now;
		// Without a positive lock, or with MP above its maximum, the lock sprite hides and
		// currValue resets so a later lock redraws its geometry.
		if(rs.nLockMP <= 0 || rs.nMaxMP < rs.nMP) {
			currValue = 0;
			count = (float)rs.nMP / (float)rs.nMaxMP;
			lockSp.enabled = false;
			cForeground.fillAmount = count;
			now = rs.nMP;
			max = rs.nMaxMP;
		}
		else {
			if(currValue != rs.nLockMP) {
				// Lock width is the foreground width's locked share, placed at foreground width
				// minus its own width: width 200, max 100 and lock 25 give width 50 at x 150.
				lockSp.transform.localScale = new Vector3{
					x = cForeground.transform.localScale.x * rs.nLockMP/rs.nMaxMP,
					y = cForeground.transform.localScale.y,
					z = cForeground.transform.localScale.z
				};
				lockSp.transform.localPosition = new Vector3{
						x = cForeground.transform.localScale.x - lockSp.transform.localScale.x,
						y = lockSp.transform.localPosition.y,
						z = lockSp.transform.localPosition.z
				};
				lockSp.enabled = true;
				currValue = rs.nLockMP;
				count = (float)rs.nMP/(float)rs.nMaxMP;
				cForeground.fillAmount = (float)rs.nMP/(float)rs.nMaxMP;
			}
			else {
				count = ((float)rs.nMP/(float)rs.nMaxMP);
			}
			// Both branches above give the plain MP ratio.
			cForeground.fillAmount = count;
			now = rs.nMP;
			// The right number shows the usable maximum, e.g. 100 - 25 = 75.
			max = rs.nMaxMP - rs.nLockMP;
		}
		this.ShowRightNumber(max);
		this.ShowLeftNumber(now);
	}

	private void ShowLeftNumber(int value)
	{
		string digits = value.ToString();
		this.SetLeftNumVisible(digits.Length);
		// The last digit goes to the highest-index sprite and earlier digits to lower ones: with 5
		// sprites, 123 puts 3 on sprite 4, 2 on 3 and 1 on 2.
		int k = digits.Length-1;
		for(int i = 0; i < digits.Length; i++) {
			UISprite s = (UISprite)leftNumList[(int)tempNumList[i]];
			int num = int.Parse(digits[k].ToString());
			s.spriteName = numSpNames[num];
			k--;
		}
	}

	private void SetLeftNumVisible(int index)
	{
		tempNumList.Clear();
		for(int i = leftNumList.Count-1; i >=0 ; i--) {
			UISprite s = (UISprite)leftNumList[i];
			if(i >= leftNumList.Count-index) {
				tempNumList.Add(i);
				s.gameObject.SetActive(true);
			}
			else {
				s.gameObject.SetActive(false);
			}
		}
	}

	private void ShowRightNumber(int value)
	{
		string digits = value.ToString();
		this.SetRightNumVisible(digits.Length);
		// Sprite i shows digit i, so 75 puts 7 on sprite 0 and 5 on sprite 1.
		for(int i = 0; i < digits.Length; i++) {
			UISprite s = (UISprite)rightNumList[i];
			int num = int.Parse(digits[i].ToString());
			s.spriteName = numSpNames[num];
		}
	}

	private void SetRightNumVisible(int index)
	{
		for(int i = 0; i < rightNumList.Count; i++) {
			UISprite s = (UISprite)rightNumList[i];
			if(i < index) {
				s.gameObject.SetActive(true);
			}
			else {
				s.gameObject.SetActive(false);
			}
		}
	}
}
