/*
 * Plain holder pairing a terrain vertex position with its normal.
 */
using System.Collections.Generic; //泛型的加载
using UnityEngine;

namespace BelraVex
{
    public class VertTerrain
    {
        //顶点坐标
        public Vector3 Pos;
        //法线
        public Vector3 Normal;
    }
}
