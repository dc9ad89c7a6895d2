/*
 * Converts between world positions and positions on a 2D map display, using three world corners
 * (LD, LU, RU) and the map's display size. Map coordinates are centred, so LD maps to y -H/2, LU
 * to y H/2 and x -W/2, and RU to x W/2. init must run before any conversion because it fills the
 * scales and the map position of the world origin. The class also builds dotted path points toward
 * route waypoints, gives a facing angle, and offers static helpers for the touch position on the
 * UI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UEMapInfo
{
    /// <summary>
    /// 世界坐标系的坐标，至左坐标
    /// </summary>
    private Vector3 mCoordinaterLD;

    /// <summary>
    /// 世界坐标系的坐标，至右坐标
    /// </summary>
    private Vector3 mCoordinaterRU;

    /// <summary>
    /// 世界坐标系的坐标，上左坐标
    /// </summary>
    private Vector3 mCoordinaterLU;

    /// <summary>
    /// 用于显示的地图宽度
    /// </summary>
    private float mMapWidth;

    /// <summary>
    /// 用于显示的地图高度
    /// </summary>
    private float mMapHeight;

    //定义缩放系数
    private float mScaleX;
    /// <summary>
    /// Display units per world unit: a 512-wide map across 256 world units between LU and RU gives
    /// 2.
    /// </summary>
    private float mScaleY;

    //定义显示区域原点
    private Vector3 mMapZero;

    /// <summary>
    /// Distance in map units between consecutive dotted path points.
    /// </summary>
    private int pointSpace = 10;

    /// <summary>
    /// 初始化地图,要传进去的参数都是世界坐标，本方法内自动转换到以场景中心点为原点的坐标
    /// </summary>
    /// <param name="coordinaterLD">至左坐标</param>
    /// <param name="coordinaterRU">至右坐标</param>
    /// <param name="coordinaterLU">上左坐标</param>
    public void init(Vector3 coordinaterLD, Vector3 coordinaterRU, Vector3 coordinaterLU, float mapWidth, float mapHeight)
    {
        mCoordinaterLD = coordinaterLD;
        mCoordinaterRU = coordinaterRU;
        mCoordinaterLU = coordinaterLU;
        mMapWidth = mapWidth;
        mMapHeight = mapHeight;
        //计算缩放系数
        mScaleX = mapWidth / (mCoordinaterRU - mCoordinaterLU).magnitude;
        mScaleY = mapHeight / (mCoordinaterLU - mCoordinaterLD).magnitude;
        // The map position of the world origin, used by GetFaceAngle as the reference point.
        mMapZero = GetMapLocalPosByWorldPos(new Vector3(0, 0, 0));
    }

    /// <summary>
    /// 将物理坐标转换为用于显示的坐标
    /// </summary>
    /// <param name="worldPos">物理坐标</param>
    /// <returns>用于在显示地图上显示的坐标</returns>
    public Vector3 GetMapLocalPosByWorldPos(Vector3 worldPos)
    {
        float result = 0;
        Vector3 v3 = new Vector3();
        v3.z = 0;
        //计算y轴分量
        Vector3 toPlayer = worldPos - mCoordinaterLD;
        Vector3 worldY = mCoordinaterLU - mCoordinaterLD;
        Vector3 yProject = Vector3.Project(toPlayer, worldY);
        // The sign test uses only the x and z parts of the projection against the axis. A point on
        // the LU side of LD gets a positive length, and others a negated one; a point halfway from
        // LD to LU yields y 0.
        result = worldY.x * yProject.x + worldY.z * yProject.z;
        if (result > 0)
        {
            v3.y = yProject.magnitude * mScaleY - mMapHeight / 2;
        }
        else
        {
            v3.y = -yProject.magnitude * mScaleY - mMapHeight / 2;
        }
        // The x component is measured from LU along LU to RU, in the same way as y.
        toPlayer = worldPos - mCoordinaterLU;
        Vector3 worldX = mCoordinaterRU - mCoordinaterLU;
        //计算x轴分量
        yProject = Vector3.Project(toPlayer, worldX);
        result = worldX.x * yProject.x + worldX.z * yProject.z;
        if (result > 0)
        {
            v3.x = yProject.magnitude * mScaleX - mMapWidth / 2;
        }
        else
        {
            v3.x = -yProject.magnitude * mScaleX - mMapWidth / 2;
        }
        return v3;
    }

    /// <summary>
    /// 修正玩家坐标
    /// </summary>
    /// <param name="worldPos">实际坐标</param>
    /// <returns>用于在地图上显示的坐标</returns>
    public Vector3 GetPlayerMapPos(Vector3 worldPos)
    {
        // Clamps to the map rectangle: with a width of 512, an x of 300 becomes 256.
        Vector3 result = GetMapLocalPosByWorldPos(worldPos);
        if (result.x < -mMapWidth / 2)
        {
            result.x = -mMapWidth / 2;
        }
        if (result.x > mMapWidth / 2)
        {
            result.x = mMapWidth / 2;
        }
        if (result.y < -mMapHeight / 2)
        {
            result.y = -mMapHeight / 2;
        }
        if (result.y > mMapHeight / 2)
        {
            result.y = mMapHeight / 2;
        }
        return result;
    }

    /// <summary>
    /// 将地图局部坐标转换为世界坐标
    /// </summary>
    public Vector3 GetWorldPosByMapLocal(Vector3 localPos)
    {
        Vector3 result = new Vector3();
        Vector3 rightBottom = mCoordinaterRU - mCoordinaterLU;
        Vector3 v3 = rightBottom.normalized;
        Vector3 u3 = (mCoordinaterLD - mCoordinaterLU).normalized;
        // Inverts the scaling from the LU corner, with x along LU to RU and y downward toward LD;
        // local (-W/2, H/2) returns LU itself.
        float xResult = (localPos.x + mMapWidth / 2) / mScaleX;
        float yResult = (mMapHeight / 2 - localPos.y) / mScaleY;
        result = v3 * xResult + u3 * yResult + mCoordinaterLU;
        return result;
    }

    /// <summary>
    /// 获取uGUI点击位置的屏幕坐标，因为摄像机是正交的，所以Z就可以为0
    /// </summary>
    public static Vector3 GetScreenClickPos()
    {
        Vector3 pos = new Vector3(0f, 0f, 0f);

        int touchNum = Input.touchCount;
        // Keeps the last touch that ended or was canceled this frame; with none, the result stays
        // (0,0,0).
        for (int i = 0; i < touchNum; i++)
        {
            Touch touch = Input.GetTouch(i);
            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                pos.x = touch.position.x;
                pos.y = touch.position.y;
            }
        }
        return pos;
    }
    
    /// <summary>
    /// 获取点击位置在指定节点下的局部坐标
    /// </summary>
    public static Vector3 GetClickLocalPos(Transform trans)
    {
        Vector3 clickPos = GetScreenClickPos();
        Camera cam2d = DlgRoot.Instance.Camera2D;
        // The 2D UI camera converts the screen point, and the result is then expressed in trans's
        // local space.
        Vector3 worldVec = cam2d.ScreenToWorldPoint(clickPos);
        Vector3 localPos = trans.InverseTransformPoint(worldVec);
        return localPos;
    }

    /// <summary>
    /// 计算各个顶点之间的单位向量集合
    /// </summary>
    public Dictionary<int, List<Vector3>> GetPointVectors(int index, Vector3 worldpos, List<Vector3> worldPaths)
    {
        Dictionary<int, List<Vector3>> result = new Dictionary<int, List<Vector3>>();
        List<Vector3> localPaths = new List<Vector3>();
        int j;
        for (j = 0; j < worldPaths.Count; j++)
        {
            localPaths.Add(GetMapLocalPosByWorldPos(worldPaths[j]));
        }
        // Returns null when index is outside the converted path.
        if (localPaths.Count <= index || index < 0)
        {
            return null;
        }
        Vector3 normalize = new Vector3();
        Vector3 pos = GetPlayerMapPos(worldpos);

        // Walks from the clamped player position toward each path point from index onward in
        // pointSpace steps, then restarts from that point. Toward (25,0) from (0,0) it records
        // (0,0), (10,0) and (20,0); a target exactly on a step, such as (20,0), is included.
        for (int i = index; i < localPaths.Count; i++)
        {
            List<Vector3> list = new List<Vector3>();
            normalize = localPaths[i] - pos;
            normalize.Normalize();
            // A path point identical to the current position is skipped without an entry.
            if (normalize.x == 0 && normalize.y == 0 && normalize.z == 0)
            {//非法
                continue;
            }
            while (!CheckArrive(normalize, pos, localPaths[i]))
            {
                list.Add(new Vector3(pos.x, pos.y, pos.z));
                pos = pos + normalize * pointSpace;
            }
            result.Add(i, list);
            pos = localPaths[i];
        }
        return result;
    }

    private bool CheckArrive(Vector3 normalize, Vector3 pos, Vector3 paths)
    {
        Vector3 v3 = paths - pos;
        // Arrival means the remaining vector has turned against the step direction on x or y.
        if (v3.x * normalize.x < 0 || v3.y * normalize.y < 0 || v3.y * normalize.y < 0)
        {
            return true;
        }
        return false;
    }

    public float GetFaceAngle(Vector3 worldVector)
    {
        float angle;
        Vector3 playerMapPos = GetMapLocalPosByWorldPos(worldVector);
        // The world vector is converted as a point and offset by mMapZero, giving its direction
        // from the world origin in map space.
        Vector3 normalize = playerMapPos - mMapZero;
        angle = Vector3.Angle(normalize, Vector3.up);
        // The angle is counter-clockwise from map up in the range 0 to 360: straight left gives
        // 90, straight right gives 270.
        if (normalize.x > 0)
        {
            angle = 360 - angle;
        }
        return angle;
    }
}
