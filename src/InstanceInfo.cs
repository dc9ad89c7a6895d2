/*
 * Holds the settings of one instance, filled element by element by UEInstance.ParseData; any field
 * the parser does not set keeps the default given here. Besides plain data it answers two
 * geometric questions: which transfer point lies nearest a position, and whether the map's width
 * runs along the world x axis.
 */
using System;
using System.Collections.Generic;
using BelraVex;
using UnityEngine;

public class InstanceInfo
{
	public int InstID;
	public string Name;
	public string NameEn;
	public bool NoSceneOpen;
	public uint DataSet;
	public int needLv;
	public bool canswitchLine;
	public bool isForbidSendPos;
	public bool showpitcar;
    public int leagueWarLine;
	/// <summary> 是否禁止背骑在身上 </summary>
	public bool ForbidRide;	
	public bool NoLoading;
	public string Path;
	public string BackMusic;
	public BloomParam bloomParam;
	public bool shadowEnable = true;//阴影开关
	public float shadowRotationY = 45;
	public float shadowRotationX = 45;
	public bool showPlayerName = true;

	public List<TransPoint> transPointList = new List<TransPoint>();
	public List<MapPoint> mapPointList = new List<MapPoint>();	
	public Vector3 leagueWarPoint = new Vector3(); //军团战之临时留影点
	/// <summary>
	/// Keyed by point id; the parser overwrites an earlier point that has the same id.
	/// </summary>
	public Dictionary< int, PathMovePoint > pathMovePointDic = new Dictionary<int, PathMovePoint>();

    //小地图相关参数
    public string mapPath;
    public Vector3 coordinaterLD;
    public Vector3 coordinaterRU;
    public Vector3 coordinaterLU;
    public Vector2 mapPos;
    public float mapScale;
    public bool IsShowInMap;
    public float mapWidth;
    public float mapHeight;
    /// <summary>
    /// Returns null for an empty list. Otherwise it scans every point and keeps the one with the
    /// smallest UEMathUtil.MagnitudeH of the offset; because the test is strict, a tie keeps the
    /// earlier point.
    /// </summary>
    public TransPoint FindNearestTransPos(Vector3 desPos)
    {
        if (transPointList.Count < 1)
        {
            return null;
        }
        float minValue = float.MaxValue;
        InstanceInfo.TransPoint foundTransPoint = null;
        for (int transIndex = 0; transIndex < transPointList.Count; ++transIndex)
        {
            float value = BelraVex.UEMathUtil.MagnitudeH(desPos- transPointList[transIndex].pos);
            if (value < minValue)
            {
                minValue = value;
                foundTransPoint = transPointList[transIndex];
            }
        }
        return foundTransPoint;
    }

    /// <summary>
    /// 地图横纵坐標是否是对应坐標系的X和Z
    /// </summary>
    public bool isMapLengthXAxis()
    {
        // True when the top-left and top-right corners share z, as with LU (0,0,100) and RU
        // (200,0,100); every other case returns false.
        if (coordinaterRU.z == coordinaterLU.z)
            return true;
        else if (coordinaterRU.x == coordinaterLU.x)
            return false;
        return false;
    }
    
    /// <summary>
    /// 挂机间隔 s
    /// </summary>
    //点击邀请倒计时点击完毕，发送复活或自动战斗等请求，发送时间 s
    public uint autoClickReadyTick = 10;

    //点击完毕，倒计时结束则自动进入战场间隔 s
    public uint autoInTick = 5;

    //点击完毕，点击进入战场的间隔 s
    public uint clickInTick = 20;

    //挂机总控制
    public bool hangUpTickEnable = true;

	public class BloomParam
	{
		public float bloomIntensity;
		
		public float bloomThreshhold;
		public Color bloomThreshholdColor;
		
		public int bloomBlurIterations;
		
		public float bloomBlurSpread;
	}
    public class TransPoint
    {
        public int id;
        public Vector3 pos;
        public float radius;
    }
    public class   MapPoint
    {
        public int id;
        public string name;
        public int homeTid;
        public Vector3 pos;
        public string imgPath;
        public bool  showInList;
    }
    public class   PathMovePoint
    {
        public int id;       
        public Vector3 pos;
        public Vector3 tpos;
        /// <summary>
        /// Ids of the points this one leads to; FindPathSimple follows them one hop at a time.
        /// </summary>
        public List<int> targetId;

    }
    
	/// <summary> 地图类型,有不同的处理 </summary>
	public enum MapType
	{
		WorldMap = 0,
		HomeMap,
        /// <summary>
        /// Equals 2, the number of members before it.
        /// </summary>
        Count
	}
}
