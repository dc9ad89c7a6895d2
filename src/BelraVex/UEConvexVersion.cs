/*
 * Version constant for collision data; UETerrDataCollideWall.Load rejects newer versions.
 */
using System.Collections.Generic; //泛型的加载
using UnityEngine;

namespace BelraVex
{
    public class UEConvexVersion
    {
        //数据版本定义
        public const uint CONVEX_DATA_VERSION = 2;
    }
}
