/*
 * Keeps What's New entries in two lists: every entry flagged isshow, and the subset whose
 * DoesCurrentTimeDisplay is currently true. Init fills both from UIDataUtil, and NewsReAssignment
 * rebuilds the subset against the current time. The title and index getters read only that subset,
 * so their indexes line up. Init must run before Release or DoesAllNewsDisplay, which use the full
 * list unchecked.
 */
using UnityEngine;
using System.Collections.Generic;

//What's New data manager

public class UELatestGame
{
	private List<UIDataWhatsNew>mLstUIDataWhatsNew;
	private List<UIDataWhatsNew>mLstDisplayWhatsNew = new List<UIDataWhatsNew>();

	public UELatestGame()
	{
	}
	
	public bool Init()
	{
		// The display list is not cleared here, so a second Init without a Release in between
		// appends its entries again.
		mLstUIDataWhatsNew = new List<UIDataWhatsNew>();
		List<UIDataWhatsNew>luis = UIDataUtil.GetLstWhatsNew();
		if (luis != null) {
			for (int i=0; i<luis.Count; i++) {
				if (luis[i].isshow) {
					mLstUIDataWhatsNew.Add (luis[i]);
					if (luis[i].DoesCurrentTimeDisplay()) {
						mLstDisplayWhatsNew.Add(luis[i]);
					}
				}
			}
		}
		return true;
	}

	public void Release()
	{
		mLstUIDataWhatsNew.Clear();
		mLstDisplayWhatsNew.Clear();
	}

	//重新分配，根据当前时间判断是否展示
	public void NewsReAssignment()
	{
		//没有公告数据时，直接返回
		if(mLstUIDataWhatsNew == null || mLstUIDataWhatsNew.Count == 0) 
			return;

		mLstDisplayWhatsNew.Clear();
		for (int i=0; i<mLstUIDataWhatsNew.Count; i++) {
			//对所有的最新公告轮询，当前返回错误，从展示列表中删除
			//返回正确，加入到展示列表
			if(!mLstUIDataWhatsNew[i].DoesCurrentTimeDisplay())
				RemoveNews(mLstUIDataWhatsNew[i]);
			else
				mLstDisplayWhatsNew.Add(mLstUIDataWhatsNew[i]);
		}
	}

	private void RemoveNews(UIDataWhatsNew news)
	{
		if (mLstDisplayWhatsNew.Contains(news)) {
			mLstDisplayWhatsNew.Remove(news);
		}
	}

	public bool DoesAllNewsDisplay()
	{
		bool bDisplay = false;

		// Checks the time live on the full list, not the display list; an empty list gives false.
		for (int i=0; i<mLstUIDataWhatsNew.Count; i++) {
			if(mLstUIDataWhatsNew[i].DoesCurrentTimeDisplay()) {
				bDisplay = true;//一个展示，全部展示
				break;
			}
		}

		return bDisplay;
	}

	//返回可展示的公告标题
	public string [] GetTitleNames()
	{
		string[] names = new string[mLstDisplayWhatsNew.Count];
		for (int i=0; i<mLstDisplayWhatsNew.Count; i++) {
			names[i] = mLstDisplayWhatsNew[i].descTitle;
		}
		return names;
	}

	public UIDataWhatsNew GetWhatsNewDataByIndex(int index)
	{
		if (index < 0 || index >= mLstDisplayWhatsNew.Count) {
			return null;
		}
		return mLstDisplayWhatsNew[index];
	}

	public void Tick(uint delTime)
	{
	}
}
