/*
 * Breadth-first search through a graph of PathMovePoint nodes. Points are registered with AddNode
 * before FindPath runs. Each round tests the ends of the current partial paths against the end
 * ids, then grows every path by one hop through targetId, resolving ids with FindNode. A visited
 * id set shared by all rounds keeps two paths from claiming one point.
 */
using System.Collections.Generic;
using BelraVex;
using UnityEngine;
public   class FindPathSimple
{
    public  class SimplePath
    {
        public InstanceInfo.PathMovePoint CurNode;
        public List<InstanceInfo.PathMovePoint> NodeList = new List<InstanceInfo.PathMovePoint>();
        /// <summary>
        /// Copies the list but not the points, so a branch can append without changing its parent
        /// path.
        /// </summary>
        public  SimplePath Clone()
        {
            SimplePath newSimplePath = new SimplePath();
            for (int i = 0;i < NodeList.Count; ++i )
                newSimplePath.NodeList.Add(this.NodeList[i]);
            newSimplePath.CurNode = this.CurNode;
            return newSimplePath;
        }

    };
    private List<InstanceInfo.PathMovePoint> AllNode = new List<InstanceInfo.PathMovePoint>();
    /// <summary>
    /// Refers to the winning path's own list rather than a copy; a failed search leaves the
    /// previous value in place.
    /// </summary>
    public  List<InstanceInfo.PathMovePoint> realPath;
    /// <summary>
    /// Returns true and sets realPath to the first path, counted in hops, that reaches any end
    /// point's id; the begin points come first in that path. Each point id is reached at most once,
    /// so the search ends when no new point can be reached.
    /// </summary>
    public   bool   FindPath(List<InstanceInfo.PathMovePoint >beginList, List<InstanceInfo.PathMovePoint> endList)
    {
        if (beginList == null || beginList.Count == 0) return false;
        if (endList == null || endList.Count == 0) return false;
        int nodeSize = 0;
        Dictionary<int, SimplePath> curArray = new Dictionary<int, SimplePath>();
        HashSet<int> visited = new HashSet<int>();
        for (int i = 0; i < beginList.Count; ++i)
        {
            SimplePath temp = new SimplePath();
            temp.NodeList.Add(beginList[i]);
            temp.CurNode = beginList[i];
            // Begin ids are claimed before any expansion so that no path steps back onto a start.
            visited.Add(beginList[i].id);
            curArray[nodeSize++] = temp;
        }

        // Example: begin 1 targets 2 and 3, point 2 targets 4, end 4. Round one tests [1] and
        // grows [1,2] and [1,3]; round two grows [1,2,4]; round three returns it.
        while (true)
        {
            //遍历
            Dictionary<int, SimplePath>.Enumerator it = curArray.GetEnumerator();
            while (it.MoveNext())
            {
                SimplePath iter = it.Current.Value;
                for (int i = 0; i < endList.Count; ++i)
                {
                    if (endList[i].id == iter.CurNode.id)
                    {
                        //结束节点
                        realPath = iter.NodeList;
                        return true;
                    }
                }
            }
            //在base基础上算出每个base的下一个节点
            Dictionary<int, SimplePath> newArray = new Dictionary<int, SimplePath>();
            nodeSize = 0;
            it = curArray.GetEnumerator();
            while (it.MoveNext())
            {
                SimplePath iter = it.Current.Value;
                InstanceInfo.PathMovePoint curPathPoint = iter.CurNode;
                for (int i = 0; i < curPathPoint.targetId.Count; ++i)
                {
                    InstanceInfo.PathMovePoint otherPathPoint = FindNode(curPathPoint.targetId[i]);
                    // Add returns false for an id already claimed, so only the first path to reach
                    // a point extends through it; ids with no registered point are dead ends.
                    if (otherPathPoint != null && visited.Add(otherPathPoint.id))
                    {
                        SimplePath simplePath = iter.Clone();
                        simplePath.NodeList.Add(otherPathPoint);
                        simplePath.CurNode = otherPathPoint;
                        newArray[nodeSize] = simplePath;
                        nodeSize++;
                    }
                }
            }
            curArray = newArray;
            // No new path this round means every reachable point was already tested.
            if (nodeSize == 0)
            {
                return false;
            }
        }
    }
    private  InstanceInfo.PathMovePoint FindNode(int id)
    {
        for (int index = 0; index < AllNode.Count; ++index)
        {
            if (AllNode[index].id == id) return AllNode[index];
        }
        return null;
    }
    public  void AddNode(InstanceInfo.PathMovePoint node)
    {
        AllNode.Add(node);
    }
};
