/*
 * Serializable layout for an editor window box. It holds a main rectangle, a small 14×10 tab
 * centred above it, and a row of bottom buttons, one per id, centred along its lower edge. init
 * builds the main and top rectangles from zhuX and zhuY, and InitBottomRect builds the buttons
 * from a dash-separated id list. After zhuRect moves, UpdatePos recomputes the tab and buttons
 * from its position.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class WindowInfo   
{
	
	public float btnwidth=12;
	public float gap=2;
	public float wdwidth=110;
	public float wdheight=57;
	public float zhuX;
	public float zhuY;
	[SerializeField]
	public Rect zhuRect;//主窗口矩形
	[SerializeField]
	public Rect topRect;
	[SerializeField]
	public List<Bottombtn> bottomRects=new List<Bottombtn>();
	public void init(){
		zhuRect=new Rect(zhuX,zhuY,wdwidth,wdheight);
		// With wdwidth 110 the tab starts 48 units right of the box and 8 units above it.
		topRect=new Rect(zhuX+(wdwidth-14)/2,zhuY-8,14,10);
	}
	public void SetPos(){
		zhuRect.x=zhuX;
	}
	public Rect GetZhuRect(){
		return zhuRect;
	}
	public Rect GetTopRect(){
		return topRect;
	}
	
	public void UpdatePos(){
		topRect.x=zhuRect.x+(wdwidth-14)/2;
		topRect.y=zhuRect.y-8;
		UpdateBottomRect();
		
	}
	public WindowInfo DeepCopy(){
		// Rect is a struct, so the clone gets its own zhuRect and topRect values.
		WindowInfo copy=(WindowInfo)MemberwiseClone();
		// The copy gets its own bottom buttons, so moving or clearing them leaves the original's.
		copy.bottomRects=bottomRects.ConvertAll(b=>new Bottombtn{btn=b.btn,id=b.id,num=b.num,rect=b.rect});
		return copy;
	}
	public void InitBottomRect(string nextid){
		bottomRects.Clear();
		string[] ids=nextid.Split(new char[]{'-'});
		int num=ids.Length;
		// With three ids, a width of 12 and a gap of 2, the row is 40 wide and starts 35 in, so
		// buttons sit at 35, 49 and 63. An empty id is skipped but still takes its slot.
		float fst=(wdwidth-(num*btnwidth+(num-1)*gap))/2;
		for(int i=0;i<num;i++){
			if(ids[i]!=string.Empty){
				Bottombtn abottom=new Bottombtn();
				abottom.id=ids[i];
				abottom.num=i;
				abottom.rect=new Rect(zhuX+fst+btnwidth*i+gap*i,zhuY+wdheight-3f,12,10);	
				bottomRects.Add(abottom);
			}
			
		}
		
		
	}
	public void UpdateBottomRect(){
		int num=bottomRects.Count;
		
		// Here num counts only the stored buttons and positions follow list order, so a slot
		// skipped earlier is no longer left open.
		float fst=(wdwidth-(num*btnwidth+(num-1)*gap))/2;
		for(int i=0;i<num;i++){
			if(bottomRects[i].id!=string.Empty){
				bottomRects[i].rect.x=zhuRect.x+fst+btnwidth*i+gap*i;
				bottomRects[i].rect.y=zhuRect.y+wdheight-3f;
			}
			
		}
	}

}
[Serializable]
public class Bottombtn  
{
	[SerializeField]
	public bool btn;
	[SerializeField]
	public string id;
	[SerializeField]
	public int num=0;
	[SerializeField]
	public Rect rect=new  Rect();
    
}
