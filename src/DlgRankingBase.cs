/*
 * Base for paged ranking panels. It keeps a cache of server replies keyed by page index.
 * ShowCurPage draws a page from the cache or asks the subclass's RequestPageData for it, and also
 * requests the pages on either side. Replies come back through HandleRankingData, which stores
 * them by pageid, derives the page count from maxsize and redraws only when the reply is for the
 * current page. Subclasses fill each row in OnCreateScrollCell, and Init(requestID) clears the
 * cache and starts loading.
 */
using System.Collections.Generic;
using UnityEngine;
using LANRAREL;

/// <summary>
/// 所有排行界面的基类，OnInit是会自动调用，实现RequestPageData方法是用户请求数据
/// </summary>
public class DlgRankingBase : DlgPanel
{
    public DlgScrollView _scrollView = null;

    public DlgButton _nextPageBtn = null;


    public DlgButton _lastPageBtn = null;


    public UILabel _pageLabel = null;


    public UILabel _hostRank = null;


    public UILabel _noDataNotice = null;



    /// <summary>
    /// Zero-based index of the page on screen.
    /// </summary>
    protected int curIndex;

    /// <summary>
    /// Replies keyed by zero-based page index. Entries stay until Init clears them, so revisiting a
    /// page draws from the cache.
    /// </summary>
    protected Dictionary<int, GetIntimeTop_Re> _data = new Dictionary<int, GetIntimeTop_Re>();

    protected int REQUEST_ID = -1;
    /// <summary>
    /// Rows per page; used to turn the server's total row count into a page count.
    /// </summary>
    protected int PAGE_CELL_COUNT = 20;

    /// <summary>
    /// Starts at 1, so until a reply arrives only page 0 counts as existing and no neighbour is
    /// prefetched.
    /// </summary>
    protected int MAX_PAGE_COUNT = 1;

    public override void OnInit()
    {
        base.OnInit();
        curIndex = 0;
        if (_scrollView != null)
        {
            // The list starts empty until page data arrives.
            _scrollView.Init(0, OnCreateScrollCell);
            _scrollView.UpdateView(-1);
        }
        if (_nextPageBtn != null)
        {
            _nextPageBtn.SetOnClickCallback(OnClickNextPageBtnCallBack);
        }
        if (_lastPageBtn != null)
        {
            _lastPageBtn.SetOnClickCallback(OnClicLastPageBtnCallBack);
        }
        
        if (_hostRank != null)
        {
            _hostRank.text = "0";
        }

        if (_noDataNotice)
        {
            _noDataNotice.gameObject.SetActive(false);
        }
    }

    public void Init(int requestID)
    {
        _data.Clear();
        REQUEST_ID = requestID;
        // After the cache is cleared, the current page is requested, along with any neighbours
        // that fall inside the page count already known.
        ShowCurPage();
    }

    
    protected void OnClickNextPageBtnCallBack()
    {
        // Moves only while the next page stays below MAX_PAGE_COUNT.
        if (curIndex + 1 < MAX_PAGE_COUNT)
        {
            curIndex++;
            UpdatePageIndexShow();
            ShowCurPage();
        }
    }

    
    protected void OnClicLastPageBtnCallBack()
    {
        if (curIndex > 0)
        {
            curIndex--;
            UpdatePageIndexShow();
            ShowCurPage();
        }
    }

    protected void ShowCurPage()
    {
        if (_data.ContainsKey(curIndex))
        {
            RefreshUI();
        }
        else
        {
            RequestPageData(curIndex);
        }

        // Prefetch example: at curIndex 2 with 5 pages, pages 1 and 3 are requested unless cached.
        // At curIndex 0, page -1 is skipped by the >= 0 test.
        int _last = curIndex - 1;
        if (_last >= 0 && _last < MAX_PAGE_COUNT && !_data.ContainsKey(_last))
        {
            RequestPageData(_last);
        }
        int _next = curIndex + 1;
        if (_next >= 0 && _next < MAX_PAGE_COUNT && !_data.ContainsKey(_next))
        {
            RequestPageData(_next);
        }
    }

    protected virtual void OnCreateScrollCell(DlgGridCell item, int index)
    {
      
    }

    protected virtual void RequestPageData(int pageIndex)
    {

    }

    /// <summary>
    /// 重新刷新当前页面数据（显示关系不变）
    /// </summary>
    public void RequestCurPageData()
    {
        // Requests the current page even when it is cached; the reply overwrites the entry.
        RequestPageData(curIndex);
    }
   
    /// <summary>
    /// 服务器回返的数据
    /// </summary>
    /// <param name="data"></param>
    public void HandleRankingData(GetIntimeTop_Re data)
    {
        // _data is null after OnDestroy, so replies that arrive late are dropped.
        if (data == null || _data == null)
        {
            return;
        }
        if (_data.ContainsKey(data.pageid))
        {
            _data[data.pageid] = data;
        }
        else
        {
            _data.Add(data.pageid, data);
        }
        if (data.maxsize > 0)
        {
            // Ceiling division. maxsize 45 with 20 rows per page gives 45 % 20 = 5, so 2 + 1 = 3
            // pages; maxsize 40 gives exactly 2. A maxsize of 0 or less keeps the previous count.
            MAX_PAGE_COUNT = data.maxsize % PAGE_CELL_COUNT != 0 ? (data.maxsize / PAGE_CELL_COUNT) + 1 : data.maxsize / PAGE_CELL_COUNT;
        }
        UpdatePageIndexShow();
        // Prefetched pages are only cached; the list is redrawn only for the page on screen.
        if (curIndex == data.pageid)
            RefreshUI();
    }

    void UpdatePageIndexShow()
    {
        // The format string receives the 1-based page number and the total page count.
        _pageLabel.text = string.Format(UEGlobal.GetString("RANK_PAGE_INDEX"), (curIndex + 1).ToString(),
                              MAX_PAGE_COUNT.ToString());
    }

    protected void RefreshUI()
    {
        // The page buttons are updated even when the current page has no data yet.
        RefreshPageBtn();
        if (_scrollView != null && _data.ContainsKey(curIndex) && _data[curIndex] != null)
        {
            //显示对应的内容
            if (_data[curIndex].items.Count == 0)
            {
                if (_noDataNotice != null)
                {
                    _noDataNotice.gameObject.SetActive(true);
                }
            }
            else if (_noDataNotice)
            {
                _noDataNotice.gameObject.SetActive(false);
            }
            // The scroll view is rebuilt with this page's row count, and each row is filled
            // through OnCreateScrollCell.
            _scrollView.Init(_data[curIndex].items.Count, OnCreateScrollCell);
            _scrollView.UpdateView(-1);

            if (_hostRank != null)
            {
                // A selfrank of 0 is shown as the NO_RANK text instead of a number.
                if (_data[curIndex].selfrank == 0)
                {
                    _hostRank.text = UEGlobal.GetString("NO_RANK");
                }
                else
                {
                    _hostRank.text = _data[curIndex].selfrank.ToString();
                }
            }
        }
    }

    /// <summary>
    /// The single-page case is tested first, so with one page both buttons are disabled even though
    /// that page is also the first and the last.
    /// </summary>
    public void RefreshPageBtn()
    {
        //页数改变
        if (MAX_PAGE_COUNT == 1)
        {
            _nextPageBtn.SetEnable(false);
            _lastPageBtn.SetEnable(false);
        }
        else if (curIndex == 0)
        {
            _lastPageBtn.SetEnable(false);
            _nextPageBtn.SetEnable(true);
        }
        else if (curIndex + 1 == MAX_PAGE_COUNT)
        {
            _lastPageBtn.SetEnable(true);
            _nextPageBtn.SetEnable(false);
        }
        else
        {
            _lastPageBtn.SetEnable(true);
            _nextPageBtn.SetEnable(true);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Nulling the cache makes HandleRankingData ignore any reply that arrives afterwards.
        _data = null;
    }
}
