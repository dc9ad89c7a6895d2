/*
 * UECollide subtype that only passes DYN_CONVEX_DATA to its base as the type tag.
 */
using UnityEngine;
namespace BelraVex
{
    //动态碰撞体
    public class UEDynCollideData : UECollide
    {
        public UEDynCollideData()                  
            : base(TERRAINDATA_TYPE.DYN_CONVEX_DATA)
        {
           
        }
  
    }
}
