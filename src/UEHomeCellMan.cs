using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The house's decoration grid while decorating: which furniture is selected (in the scene and in
/// the UI), the cells furniture takes by (z, x), what waits to be deleted or pulled back, and the
/// height of the floor under a point.
/// </summary>
public class UEHomeCellMan
{
    // A cell's side in metres, and the floor's height.
    public const float CELL_SIZE = 0.5f;
    public float FloorHeight;

    // The furniture (mid) that takes each cell, keyed z * 10000 + x.
    public Dictionary<int, int> homeCellsZX = new Dictionary<int, int>();

    public int CurrrentSelectForUI = -1;
    public int CurrentSelectInDecorate = -1;
    public int NeedDeleteFurnitureId = -1;
    public int PullbackFurniture = -1;

    public static int CellKey(int x, int z)
    {
        return z * 10000 + x;
    }

    public static int CellOf(float v)
    {
        return Mathf.FloorToInt(v / CELL_SIZE);
    }

    /// <summary>
    /// The grid starts empty, at the floor of the house.
    /// </summary>
    public void InitHouseBaseCell()
    {
        homeCellsZX.Clear();
        CurrrentSelectForUI = -1;
        CurrentSelectInDecorate = -1;
        NeedDeleteFurnitureId = -1;
        PullbackFurniture = -1;
    }

    public void TakeCells(int mid, Vector3 pos, int sizeX, int sizeZ)
    {
        int x0 = CellOf(pos.x), z0 = CellOf(pos.z);
        for (int z = 0; z < sizeZ; z++)
            for (int x = 0; x < sizeX; x++)
                homeCellsZX[CellKey(x0 + x, z0 + z)] = mid;
    }

    private void FreeCells(int mid)
    {
        List<int> keys = new List<int>();
        foreach (KeyValuePair<int, int> kv in homeCellsZX)
        {
            if (kv.Value == mid)
                keys.Add(kv.Key);
        }
        foreach (int k in keys)
            homeCellsZX.Remove(k);
    }

    public void SelectFurnitureForUI(int mid)
    {
        CurrrentSelectForUI = mid;
    }

    public void SelectFurnitureInDecorate(int mid)
    {
        CurrentSelectInDecorate = mid;
        CurrrentSelectForUI = mid;
    }

    /// <summary>
    /// The selected furniture's cells are taken again where it now stands.
    /// </summary>
    public void ResetCurrentSelectFurnitureCellPos()
    {
        if (CurrentSelectInDecorate < 0)
            return;
        UEHomeFurnitureMan man = UEGlobal.GetFurnitureMan();
        UEHomeFurnitureObjBase f = man == null ? null : man.GetFurnitureObj(CurrentSelectInDecorate);
        FreeCells(CurrentSelectInDecorate);
        if (f != null)
            TakeCells(CurrentSelectInDecorate, f.GetPos(), 1, 1);
    }

    public void DeleteFuriniture(int mid, bool notifyServer)
    {
        if (mid < 0)
            return;
        FreeCells(mid);
        if (CurrrentSelectForUI == mid)
            CurrrentSelectForUI = -1;
        if (CurrentSelectInDecorate == mid)
            CurrentSelectInDecorate = -1;
        UEHomeFurnitureMan man = UEGlobal.GetFurnitureMan();
        UEHomeFurnitureObjBase f = man == null ? null : man.GetFurnitureObj(mid);
        // A bought piece taken up goes back to the store, as the server is told.
        if (notifyServer && f != null && f.isBuy)
            UEC2SCmd.PutFurniture(mid, 0, 0, 0, false, (int)f.TID);
        if (man != null)
            man.DeleteFurnitureByIndex(mid);
    }

    /// <summary>
    /// A furniture of a house type fits the current house when the types match (0 fits any).
    /// </summary>
    public bool CanPutFurnitureInCurrentHouse(uint tid)
    {
        DataMan dataMan = UEGlobal.GetDataMan();
        UEHomeLandMan home = UEGlobal.GetHomelandMan();
        if (dataMan == null || home == null)
            return true;
        DATA_TYPE dt;
        FURNITURE_CONFIG furniture = dataMan.GetData(tid, ID_SPACE.ID_SPACE_CONFIG, out dt) as FURNITURE_CONFIG;
        INDOOR_CONFIG indoor = dataMan.GetData(home.CurrentHouseTid, ID_SPACE.ID_SPACE_CONFIG, out dt) as INDOOR_CONFIG;
        if (furniture == null || indoor == null || furniture.home_type == 0)
            return true;
        return furniture.home_type == indoor.home_type;
    }

    public float GetHomeGiftHighByPos(Vector3 pos)
    {
        return FloorHeight;
    }

    /// <summary>
    /// Messages while decorating, the touch on screen in params 1 and 2: a tap selects the piece
    /// it hits, a move drags the selected piece over the floor's cells, and its end takes the
    /// cells where it now stands and tells the server.
    /// </summary>
    public bool ProcessMessage(UEMsg msg)
    {
        Vector2 point = new Vector2(BelraVex.UEMathUtil.Fix16ToFloat(msg.param1), BelraVex.UEMathUtil.Fix16ToFloat(msg.param2));
        switch (msg.id)
        {
            case UEMsgType.MSG_HOME_FURNITURE_SELECT:
                {
                    UEHomeFurnitureObjBase furniture = PickFurniture(point);
                    if (furniture == null)
                        return false;
                    SelectFurnitureInDecorate(furniture.MID);
                    return true;
                }
            case UEMsgType.MSG_HOME_FURNITURE_MOVE_STAR:
                return CurrentSelectInDecorate >= 0;
            case UEMsgType.MSG_HOME_FURNITURE_MOVING:
                return MoveCurrentSelectFurniture(point);
            case UEMsgType.MSG_HOME_FURNITURE_MOVE_END:
                if (CurrentSelectInDecorate < 0)
                    return false;
                ResetCurrentSelectFurnitureCellPos();
                NotifyMoved(CurrentSelectInDecorate);
                return true;
        }
        return false;
    }

    /// <summary>
    /// A touch while decorating picks the selected furniture's model, or the default pick.
    /// </summary>
    public static GameObject PickCurSelectedFurniture(Vector2 position)
    {
        UEHomeCellMan cellMan = UEGlobal.GetHomeCellMan();
        if (cellMan == null || cellMan.CurrentSelectInDecorate < 0)
            return null;
        UEHomeFurnitureObjBase furniture = PickFurniture(position);
        if (furniture == null || furniture.MID != cellMan.CurrentSelectInDecorate)
            return null;
        BelraVex.UEActorEntity entity = furniture.GetActiveEntity();
        return entity == null ? null : entity.GameObject;
    }

    // The nearest piece of furniture under the screen point, by the camera's ray.
    private static UEHomeFurnitureObjBase PickFurniture(Vector2 position)
    {
        UEWorld world = UEGlobal.GetCurWorld();
        UEHomeFurnitureMan man = UEGlobal.GetFurnitureMan();
        if (world == null || man == null || BelraVex.BelraVexRoot.Root == null || BelraVex.BelraVexRoot.UECamera == null || BelraVex.BelraVexRoot.UECamera.Camera == null)
            return null;
        BelraVex.UERayTrace trace = new BelraVex.UERayTrace();
        trace.ray = BelraVex.BelraVexRoot.UECamera.Camera.ScreenPointToRay(position);
        trace.traceDist = UEDefines.RAY_TRACE_DIST;
        if (!world.RayTrace(trace, RAYTRACE_PURPOSE.TRACE_HOMELAND_BUILD)
            || trace.traceRt.hitEntity != (uint)UEDefines.COLLISION_RESULT.ER_HOME_FURNITURE)
            return null;
        return man.GetFurnitureObj((int)trace.traceRt.objectID);
    }

    // A bought piece moved is put at its new cell, as the server is told.
    private void NotifyMoved(int mid)
    {
        UEHomeFurnitureMan man = UEGlobal.GetFurnitureMan();
        UEHomeFurnitureNormal normal = man == null ? null : man.GetFurnitureObj(mid) as UEHomeFurnitureNormal;
        if (normal != null && normal.isBuy)
            UEC2SCmd.PutFurniture(mid, normal.CellX, normal.CellZ, normal.dirType, true, (int)normal.TID);
    }

    // The selected piece goes to the cell of the floor under the screen point.
    private bool MoveCurrentSelectFurniture(Vector2 position)
    {
        UEHomeFurnitureMan man = UEGlobal.GetFurnitureMan();
        UEHomeFurnitureObjBase furniture = man == null || CurrentSelectInDecorate < 0 ? null : man.GetFurnitureObj(CurrentSelectInDecorate);
        if (furniture == null || BelraVex.BelraVexRoot.Root == null || BelraVex.BelraVexRoot.UECamera == null || BelraVex.BelraVexRoot.UECamera.Camera == null)
            return false;
        Ray ray = BelraVex.BelraVexRoot.UECamera.Camera.ScreenPointToRay(position);
        if (Mathf.Abs(ray.direction.y) < BelraVex.UEMathUtil.FLOAT_EPSILON)
            return false;
        float dist = (FloorHeight - ray.origin.y) / ray.direction.y;
        if (dist < 0)
            return false;
        Vector3 hit = ray.origin + ray.direction * dist;
        int x = CellOf(hit.x), z = CellOf(hit.z);
        furniture.SetPos(new Vector3(x * CELL_SIZE, FloorHeight, z * CELL_SIZE));
        UEHomeFurnitureNormal normal = furniture as UEHomeFurnitureNormal;
        if (normal != null)
            normal.SetCellXZ(x, z);
        return true;
    }
}
