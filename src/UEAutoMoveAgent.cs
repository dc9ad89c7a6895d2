/*
 * Plans and drives automatic movement for the host player, possibly across map instances.
 * GenerateMoveGoalNodeList turns a request into an ordered queue of goal nodes: a transfer point
 * of the start instance or same-map waypoints, then the destination. FindPathToCurGoalNode expands
 * only the front node into a position path inside the current world. Callers walk that path by
 * index with GetNextPosInCurrentMap, pop reached nodes with RemoveGoalNode and clear the path so
 * the next node gets routed. After a map load, FinishedOnLoadWorld drops nodes of other instances
 * and restarts navigation, while a line renderer mirrors the path when the debug toggle is on.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


using BelraVex;

public class UEAutoMoveAgent
{
    /// <summary>
    /// One stop in the route queue: a position inside the given instance and, for a transfer point,
    /// the radius copied from it; waypoint and destination nodes keep radius 0.
    /// </summary>
    public class AutoMoveGoalNode
    {
        public int instanceID = 0;
        public Vector3 goalPos; // 所在地图内的目标位置。
        public float radius; // 寻路的最近距离。
    }
    /// <summary>
    /// Ordered queue of stops where index 0 is the one being walked to now; after a successful
    /// GenerateMoveGoalNodeList the last entry is the requested destination.
    /// </summary>
    private List<AutoMoveGoalNode> _moveGoalNodeList = new List<AutoMoveGoalNode>();
    /// <summary>
    /// Positions from the host to the front goal node inside the current world; empty means not yet
    /// routed, and GetNextPosInCurrentMap then routes it on demand.
    /// </summary>
    private List<Vector3> _curInstancePath = new List<Vector3>();

    /// <summary>
    /// Created lazily by SetPoint on the first debug draw and kept afterwards; it is null until
    /// then, so each use checks for null.
    /// </summary>
    private UEDebugRender _MoveObj;
    private bool showDebugPath = false;

    /// <summary>
    /// Set when the request starts in another instance than the destination; FinishedOnLoadWorld
    /// clears it once a new world is loaded.
    /// </summary>
    public bool isCrossInstance { get; private set; }

    public UEAutoMoveAgent()
    {
    }

    /// <summary>
    /// Clears queue, path and drawn debug points but keeps the debug toggle and the renderer.
    /// </summary>
    public void Reset() 
    {
        isCrossInstance = false;
        _moveGoalNodeList.Clear();
        _curInstancePath.Clear();
        if(_MoveObj != null) _MoveObj.PosList.Clear();
    }

    public void ShowDebugPath() 
    { 
        // Turning the toggle off erases drawn points; turning it on draws nothing until the next
        // successful FindPathToCurGoalNode calls SetPoint.
        showDebugPath = !showDebugPath;
        if(!showDebugPath && _MoveObj != null) _MoveObj.PosList.Clear();
    }

    public void Tick()
    {
        // Does nothing until SetPoint has created the renderer.
        if (_MoveObj != null) _MoveObj.Update();
    }

    public void ClearCurrentInstancePath()
    {
        // Emptying the path makes the next GetNextPosInCurrentMap route to whatever goal node is
        // now at the front, so call it after RemoveGoalNode.
        _curInstancePath.Clear();
    }

    // 设置debug节点
    private void SetPoint(List<Vector3> list)
    {
        if(!showDebugPath) return;
        
        if (_MoveObj == null)
        {
            _MoveObj = new UEDebugRender();
            _MoveObj.CreateLineRender();
        }
        _MoveObj.PosList.Clear();
        // Point indices follow list order, so index 0 is the host position that
        // FindPathToCurGoalNode prepends.
        for (int i = 0; i < list.Count; i++)
        {
            _MoveObj.SetPoint(i, list[i]);
        }
    }

    public bool FindPathToPos(int fromInstanceID, Vector3 fromPos,int destInstanceID, Vector3 destPos, bool showNotify = false)
    {
        // Builds the goal queue first, then routes only its front node; when the first step fails
        // it has already shown its own notice if showNotify is set.
        if (!GenerateMoveGoalNodeList(fromInstanceID, fromPos, destInstanceID, destPos, showNotify))
        {
            return false;
        }
        if (!FindPathToCurGoalNode())
        {
            if (showNotify) UEGlobal.ShowNotify(UEGlobal.GetString("JUMP_MAP_CANNOT_FIND_PATH"), DlgTipMan.MessageType.ERROR);
            return false;
        }
        return true;
    }

    /// <summary>
    /// With an empty path it routes the front goal node and resets index to 0; with a path it
    /// checks only the upper bound, e.g. count 4 and index 4 returns false and leaves nextPos
    /// unchanged.
    /// </summary>
    public bool GetNextPosInCurrentMap(ref int index,ref Vector3 nextPos)
    {
        if (_curInstancePath.Count < 1)
        {
            if (FindPathToCurGoalNode())
            {
                index = 0;
                nextPos = _curInstancePath[index];
            }
            else
            {
                return false;
            }
            
        }
        else
        {
            if (index >= _curInstancePath.Count)
            {
                return false;
            }
            nextPos = _curInstancePath[index];
        }
        return true;

    }

    public List<Vector3> GetCurrentMapRoute()
    {
        return _curInstancePath;
    }

    /// <summary>
    /// An empty path also counts as last; with three points only index 2 returns true.
    /// </summary>
    public bool IsMoveIndexIsLastInCurMap(int index)
    {
        if (_curInstancePath.Count < 1)
        {
            return true;
        }
        if (index == _curInstancePath.Count - 1)
        {
            return true;
        }
        return false;
    }

    public int GetGoalNodeNum()
    {
        return _moveGoalNodeList.Count;
    }

    /// <summary>
    /// Pops the reached front node without clearing the path, so GetNextPosInCurrentMap keeps
    /// serving the old path until ClearCurrentInstancePath or Reset.
    /// </summary>
    public void RemoveGoalNode()
    {
        if (_moveGoalNodeList.Count >= 1)
        {
            _moveGoalNodeList.RemoveAt(0);
        }
    }

    /// <summary>
    /// True only when one goal node remains and the index is at its last path point or no path
    /// exists; with two or more nodes it is false even at the end of a path.
    /// </summary>
    public bool IsMoveIndexIsLastOfTheMove(int index)
    {
        if (_moveGoalNodeList.Count == 1)
        {
            if (_curInstancePath.Count < 1)
            {
                return true;
            }
            if (index == _curInstancePath.Count - 1)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Front node radius, nonzero only for a transfer point; returns false with radius untouched
    /// when the queue is empty.
    /// </summary>
    public bool GetCurTransRadius(ref float radius)
    {
        if (_moveGoalNodeList.Count < 1)
        {
            return false;
        }
        radius = _moveGoalNodeList[0].radius;

        return true;
    }

    public void FinishedOnLoadWorld()
    {
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer == null || !hostPlayer.IsAutoMoving())
        {
            Reset();
            return;
        }

        UEWorld world = UEGlobal.GetCurWorld();
        if (_moveGoalNodeList.Count < 1 || world == null)
        {
            Reset();
            return;
        }

        List<AutoMoveGoalNode> deleteList = new List<AutoMoveGoalNode>();
        // Collects leading nodes from other instances and stops at the first match, so later nodes
        // are kept; if none match, every node is removed.
        for (int i = 0; i < _moveGoalNodeList.Count; i++)
        {
            if (_moveGoalNodeList[i].instanceID != world.InstanceID)
            {
                deleteList.Add(_moveGoalNodeList[i]);
            }
            else
            {
                break;
            }
        }
        for (int i = 0; i < deleteList.Count; i++)
        {
            _moveGoalNodeList.Remove(deleteList[i]);
        }

        // The old path belonged to the previous world, so it is discarded before navigation
        // restarts.
        _curInstancePath.Clear();

        isCrossInstance = false;

        if (_moveGoalNodeList.Count > 0)
        {
             hostPlayer.FSM.AutoMove.ResetCnt();

            // Restarts navigation toward the last node, the final destination, not the front node.
            AutoMoveGoalNode goalNode = _moveGoalNodeList[_moveGoalNodeList.Count - 1];
            hostPlayer.NavToPos(goalNode.goalPos, goalNode.instanceID, hostPlayer.FSM.AfterMoveInstr, false,true, false);
        }
    }

    /// <summary>
    /// Needs two nodes; if they differ in instance, writes the second node's instance and its
    /// transfer point nearest that node, e.g. queue [transfer point in A, destination in B] gives B
    /// and the B point closest to the destination. Returns true with outputs untouched when both
    /// share an instance.
    /// </summary>
    public bool GetTransDestInfo(ref int instanceID ,ref int transPointID)
    {
        UEWorld world = UEGlobal.GetCurWorld();
        if (_moveGoalNodeList.Count < 2 || world == null)
        {
            return false;
        }
        if (_moveGoalNodeList[0].instanceID != _moveGoalNodeList[1].instanceID)
        {
            instanceID = _moveGoalNodeList[1].instanceID;

            //寻找当前地图的传送点存储起来
            UEInstance ue_instance = UEGlobal.GetInsanceConf();
            InstanceInfo cur_instance_info = ue_instance.GetInstanceInfo(instanceID);
            if (cur_instance_info == null)
            {
                return false;
            }
            InstanceInfo.TransPoint curTransInfo = cur_instance_info.FindNearestTransPos(_moveGoalNodeList[1].goalPos);
            if (curTransInfo == null)
            {
                return false;
            }
            transPointID = curTransInfo.id;
        }

        return true;
    }

    public bool FindPathToCurGoalNode()
    {

        UEWorld world = UEGlobal.GetCurWorld();
        if (_moveGoalNodeList.Count < 1 || world == null)
        {
            return false;
        }
        // Routes from the host's current position to the front node; an empty result is a failure.
        _curInstancePath = world.GetPathListBetweenTwoPosForHost(_moveGoalNodeList[0].goalPos);
       
        if (_curInstancePath.Count < 1)
        {
            return false;
        }

        // Copies the path so the host position prepended for drawing does not enter the walked
        // path.
        List<Vector3> showList = new List<Vector3>(_curInstancePath);
        showList.Insert(0, UEGlobal.GetHostPlayer().GetPos());
        SetPoint(showList);

        return true;
    }

    private bool GenerateMoveGoalNodeList(int fromInstanceID, Vector3 fromPos, int destInstanceID, Vector3 destPos,bool showNotify = false)
    {
        // All route state is reset before building, so a failed build leaves an empty queue.
        _moveGoalNodeList.Clear();
        _curInstancePath.Clear();
        isCrossInstance = false;
        if (fromInstanceID != destInstanceID)
        {
            isCrossInstance = true;
            UEInstance ue_instance = UEGlobal.GetInsanceConf();
            //寻找当前地图的传送点存储起来
            InstanceInfo cur_instance_info = ue_instance.GetInstanceInfo(fromInstanceID);
            if (cur_instance_info == null)
            {
                if (showNotify) UEGlobal.ShowNotify(UEGlobal.GetString("JUMP_MAP_NO_CUR_MAP"), DlgTipMan.MessageType.ERROR);
                return false; 
            }
            InstanceInfo.TransPoint curTransInfo = cur_instance_info.FindNearestTransPos(fromPos);
            if (curTransInfo == null)
            {
                if (showNotify) UEGlobal.ShowNotify(UEGlobal.GetString("JUMP_MAP_NO_CUR_MAP_TRANS_POINT"), DlgTipMan.MessageType.ERROR);
                return false;
            }

            //寻找临近传送点
            InstanceInfo target_instance_info = ue_instance.GetInstanceInfo(destInstanceID);
            if (target_instance_info == null)
            {
                if (showNotify) UEGlobal.ShowNotify(UEGlobal.GetString("JUMP_MAP_NO_TARGET_MAP"), DlgTipMan.MessageType.ERROR);
                return false;
            }

            if (UEGlobal.GetHostPlayer() == null || UEGlobal.GetHostPlayer().Level < target_instance_info.needLv)
            {
                if (showNotify) UEGlobal.ShowNotify(string.Format(UEGlobal.GetString("JUMP_MAP_LV_LESS"),target_instance_info.needLv.ToString()), DlgTipMan.MessageType.ERROR);
                return false;
            }

            // The target transfer point is only required to exist here; the queue stores only the
            // start instance's point, and GetTransDestInfo looks the target point up again.
            InstanceInfo.TransPoint targetTransInfo = target_instance_info.FindNearestTransPos(destPos);
            // 目标场景没有传送点
            if (targetTransInfo == null)
            {
                if (showNotify) UEGlobal.ShowNotify(UEGlobal.GetString("JUMP_MAP_NO_TARGET_MAP_TRANS_POINT"), DlgTipMan.MessageType.ERROR);
                return false;
            }

            AutoMoveGoalNode node = new AutoMoveGoalNode();
            node.instanceID = fromInstanceID;
            node.goalPos = curTransInfo.pos;
            node.radius = curTransInfo.radius;
            _moveGoalNodeList.Add(node);



        }
        else
        {


            Vector3 fromPosition = UEGlobal.GetHostPlayer().GetPos();
            // Waypoints from the instance config are tried only when the host cannot pass straight
            // to destPos.
            bool currentHasPath = BelraVex.BelraVexRoot.Scene.CheckPass(UEGlobal.GetHostPlayer().PlayerEntity,fromPosition, destPos);

            UEInstance ue_instance = UEGlobal.GetInsanceConf();
            if (!currentHasPath && ue_instance!=null)
            {
                List<InstanceInfo.PathMovePoint> tempBeginPathMoves = new List<InstanceInfo.PathMovePoint>();
                List<InstanceInfo.PathMovePoint> tempEndPathMoves = new List<InstanceInfo.PathMovePoint>();
                InstanceInfo cur_instance_info = ue_instance.GetInstanceInfo(fromInstanceID);
                if (cur_instance_info!=null && cur_instance_info.pathMovePointDic!=null)
                {
                    Dictionary<int, InstanceInfo.PathMovePoint>.Enumerator enumerator = cur_instance_info.pathMovePointDic.GetEnumerator();
                    FindPathSimple finder = new FindPathSimple();
                    //寻找路点
                    while (enumerator.MoveNext())
                    {
                        if (BelraVex.BelraVexRoot.Scene.CheckPass(UEGlobal.GetHostPlayer().PlayerEntity,fromPosition, enumerator.Current.Value.pos))
                        {
                            tempBeginPathMoves.Add(enumerator.Current.Value);
                            UELogMan.LogError("begin PathMovePoint id ==" + enumerator.Current.Value.id);
                        }
                        if (BelraVex.BelraVexRoot.Scene.CheckPass(UEGlobal.GetHostPlayer().PlayerEntity,enumerator.Current.Value.tpos, destPos))
                        {
                            tempEndPathMoves.Add(enumerator.Current.Value);
                            UELogMan.LogError("end PathMovePoint id ==" + enumerator.Current.Value.id);
                        }

                        //加入寻路器
                        finder.AddNode(enumerator.Current.Value);
                    }
                    // Each found waypoint becomes a radius-0 goal node; with no chain the queue
                    // holds just the destination.
                    if (finder.FindPath(tempBeginPathMoves, tempEndPathMoves))
                    {
                        for (int i = 0; i < finder.realPath.Count; i++)
                        {
                            AutoMoveGoalNode node = new AutoMoveGoalNode();
                            node.instanceID = destInstanceID;
                            node.goalPos = finder.realPath[i].pos;
                            _moveGoalNodeList.Add(node);
                            UELogMan.LogError("havePath pathList id ==" + finder.realPath[i].id);
                        }
                    }
                }
            }
        }
        // The destination is appended on every path that reaches here, so a true result never
        // leaves the queue empty.
        AutoMoveGoalNode node2 = new AutoMoveGoalNode();
        node2.instanceID = destInstanceID;
        node2.goalPos = destPos;
        _moveGoalNodeList.Add(node2);

        return true;
    }
}
