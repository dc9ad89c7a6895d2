/*
 * Describes two kinds of scene data, a trigger region and a routing point, that are copied, loaded
 * and saved in a fixed binary field order after the base UEScnData fields. A region is a circle,
 * rectangle or polygon in the x/z plane, optionally limited in height, and carries lists of enter,
 * leave and stay events. Every geometry setter rebuilds a cached axis-aligned bound, and IsPointIn
 * uses that bound as a quick reject before the exact shape test. When both heights are zero the
 * region is treated as flat, its bound stays empty and only the x/z shape test applies.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

#endregion

namespace BelraVex
{
    public class UEScnDataRegion : UEScnData
    {
        #region member

        private Vector3 mPosition;
        private float mRadius;
        /// <summary>
        /// Rectangle extent along x; BuildBound uses half of it on each side of Position.
        /// </summary>
        private float mLength;
        /// <summary>
        /// Rectangle extent along z; BuildBound uses half of it on each side of Position.
        /// </summary>
        private float mWidth;
        /// <summary>
        /// Backing field of MinHeight.
        /// </summary>
        private float mHeight;
        private float mMaxHeight;
        /// <summary>
        /// Polygon vertices in the x/z plane: each Vector2.x is world x and each Vector2.y is world
        /// z.
        /// </summary>
        private List<Vector2> mLstPoints;
        private int mMaxHoldPlayerNum;
        private uint mControllerID;

        private bool mInitValid;
        #endregion

        #region func
        public delegate bool RegionEventReqCheck(UEScnDataRegion region);
        #endregion

        public UEScnDataRegion()
            : base(ScnDataType.SDT_REGION)
        {
            // RegionShape is an auto-property that does not rebuild the bound, so it has to be set
            // before the geometry properties, as Load and CloneData do.
            RegionShape = REGION_SHAPE.SHAPE_CIRCLE;
            // Both heights are still zero here, so the BuildBound call in this setter returns
            // early without touching the point list, which is not created yet.
            Radius = 2.0f;

            EventRequire = new UEScnRegionEventReq();
            LstEnterRegionEvent = new List<UEScnRegionEvent>();
            LstLeaveRegionEvent = new List<UEScnRegionEvent>();
            LstStayRegionEvent = new List<UEScnRegionEvent>();
            mLstPoints = new List<Vector2>();
        }

        public REGION_SHAPE RegionShape { get; set; }
        public REGION_PKTYPE RegionPKType { get; set; }

        /// <summary>
        /// 圆心位置
        /// </summary>
        public Vector3 Position
        {
            get
            {
                return mPosition;
            }
            set
            {
                mPosition = value;
                BuildBound();
            }
        }

        /// <summary>
        /// 半径（圆形时）
        /// </summary>
        public float Radius
        {
            get
            {
                return mRadius;
            }
            set
            {
                mRadius = value;
                BuildBound();
            }
        }

        /// <summary>
        /// 长（矩形时）
        /// </summary>
        public float Length
        {
            get
            {
                return mLength;
            }
            set
            {
                mLength = value;
                BuildBound();
            }
        }

        /// <summary>
        /// 宽（矩形时）
        /// </summary>
        public float Width
        {
            get
            {
                return mWidth;
            }
            set
            {
                mWidth = value;
                BuildBound();
            }
        }

        /// <summary>
        /// 最低高度
        /// </summary>
        public float MinHeight
        {
            get
            {
                return mHeight;
            }
            set
            {
                mHeight = value;
                BuildBound();
            }
        }

        /// <summary>
        /// 最高高度
        /// </summary>
        public float MaxHeight
        {
            get
            {
                return mMaxHeight;
            }
            set
            {
                mMaxHeight = value;
                BuildBound();
            }
        }

        /// <summary>
        /// 点列表（多边形时）
        /// </summary>
        public List<Vector2> LstPoints
        {
            get
            {
                return mLstPoints;
            }
            set
            {
                mLstPoints = value;
                BuildBound();
            }
        }

        /// <summary>
        /// 势力最大值限制，大于限制值加势力Buff
        /// </summary>
        public int MaxHoldPlayerNum
        {
            get
            {
                return mMaxHoldPlayerNum;
            }
            set
            {
                mMaxHoldPlayerNum = value;
            }
        }

        public uint ControllerID
        {
            get
            {
                return mControllerID;
            }
            set
            {
                mControllerID = value;
            }
        }

        /// <summary>
        /// 初始值，初始时加势力Buff
        /// </summary>
        public bool InitValid
        {
            get
            {
                return mInitValid;
            }
            set
            {
                mInitValid = value;
            }
        }
        /// <summary>
        /// 事件触发需求
        /// </summary>
        public UEScnRegionEventReq EventRequire { get; set; }

        /// <summary>
        /// 进入区域事件列表
        /// </summary>
        public List<UEScnRegionEvent> LstEnterRegionEvent { get; set; }

        /// <summary>
        /// 离开区域事件列表
        /// </summary>
        public List<UEScnRegionEvent> LstLeaveRegionEvent { get; set; }

        /// <summary>
        /// 停留区域事件列表
        /// </summary>
        public List<UEScnRegionEvent> LstStayRegionEvent { get; set; }

        #region interface

        /// <summary>
        /// Takes x as Length and z as Width, and spreads y evenly around Position.y. For example,
        /// Position.y 10 and scale.y 4 give MinHeight 8 and MaxHeight 12. A flat region keeps zero
        /// heights and an empty bound, so no rebuild is needed for it.
        /// </summary>
        public void SetScaleValue(Vector3 scale)
        {
            mLength = scale.x;
            mWidth = scale.z;

            if (Is2DRegion() == false)
            {
                mMaxHeight = Position.y + scale.y / 2.0f;
                mHeight = Position.y - scale.y / 2.0f;
                BuildBound();
            }
        }

        public Bounds GetAABB()
        {
            return mAABB;
        }
        #endregion

        private Bounds mAABB;

        /// <summary>
        /// A region is flat when both MinHeight and MaxHeight compare equal to zero through
        /// UEMathUtil.FloatEqual.
        /// </summary>
        public bool Is2DRegion()
        {
            return UEMathUtil.FloatEqual(MinHeight, 0.0f) && UEMathUtil.FloatEqual(MaxHeight, 0.0f);
        }

        #region private interface

        /// <summary>
        /// Clears the bound first, so a flat region, or a polygon with no points, ends with a zero
        /// bound at the origin. Circle example: Position (10,0,5), Radius 2, heights 0 to 4 give
        /// min (8,0,3) and max (12,4,7).
        /// </summary>
        private void BuildBound()
        {
            mAABB.center = Vector3.zero;
            mAABB.extents = Vector3.zero;

            if (Is2DRegion() == true)
            {
                return;
            }

            if (RegionShape == REGION_SHAPE.SHAPE_CIRCLE)
            {
                Vector3 vecMin = new Vector3(Position.x - Radius,
                                             MinHeight,
                                             Position.z - Radius);
                Vector3 vecMax = new Vector3(Position.x + Radius,
                                             MaxHeight,
                                             Position.z + Radius);
                mAABB.center = Position;
                mAABB.SetMinMax(vecMin, vecMax);
            }
            else if (RegionShape == REGION_SHAPE.SHAPE_RECT)
            {
                Vector3 vecMin = new Vector3(Position.x - 0.5f * Length,
                                             MinHeight,
                                             Position.z - 0.5f * Width);
                Vector3 vecMax = new Vector3(Position.x + 0.5f * Length,
                                             MaxHeight,
                                             Position.z + 0.5f * Width);
                mAABB.center = Position;
                mAABB.SetMinMax(vecMin, vecMax);
            }
            else if (RegionShape == REGION_SHAPE.SHAPE_POLYGON)
            {
                if (LstPoints != null && LstPoints.Count > 0)
                {
                    // Starting from the first vertex, instead of the zeroed bound, keeps the
                    // origin from being pulled into the box by Encapsulate.
                    mAABB.center = new Vector3(LstPoints[0].x,
                                               0.5f * (MinHeight + MaxHeight),
                                               LstPoints[0].y);
                    for (int i = 0; i < LstPoints.Count; i++)
                    {
                        var vecMin = new Vector3(LstPoints[i].x,
                                                 MinHeight,
                                                 LstPoints[i].y);
                        var vecMax = new Vector3(LstPoints[i].x,
                                                 MaxHeight,
                                                 LstPoints[i].y);
                        // Each vertex is added at both the lowest and the highest height, so the
                        // box spans the full height range.
                        mAABB.Encapsulate(vecMin);
                        mAABB.Encapsulate(vecMax);
                    }
                }
            }
        }

        #endregion

        #region override interface

        public override void CloneData(UEScnData data)
        {
            base.CloneData(data);

            UEScnDataRegion region = data as UEScnDataRegion;
            if (region != null)
            {
                RegionShape = region.RegionShape;
                RegionPKType = region.RegionPKType;
                // Each setter here rebuilds the bound, so it is correct once LstPoints, the last
                // geometry value, has been assigned.
                Position = region.Position;
                Radius = region.Radius;
                Length = region.Length;
                Width = region.Width;
                MinHeight = region.MinHeight;
                MaxHeight = region.MaxHeight;
                {
                    int count = region.LstPoints.Count;
                    // The points are copied into a new list so that the two regions do not share
                    // one list.
                    List<Vector2> lstPoints = new List<Vector2>();
                    for (int i = 0; i < count; i++)
                    {
                        Vector2 point;
                        point.x = region.LstPoints[i].x;
                        point.y = region.LstPoints[i].y;
                        lstPoints.Add(point);
                    }
                    LstPoints = lstPoints;
                }
                MaxHoldPlayerNum = region.MaxHoldPlayerNum;
                ControllerID = region.ControllerID;
                InitValid = region.InitValid;
                EventRequire.CloneData(region.EventRequire);
            }
        }

        /// <summary>
        /// Reads fields in exactly the order Save writes them. Events are appended to the existing
        /// lists. An unknown event type makes CreateEvent return null, and Load then stops with
        /// false, leaving the lists partly filled.
        /// </summary>
        public override bool Load(UEBinaryFile fs, uint version)
        {
            if (fs == null || fs.Reader == null)
            {
                return false;
            }

            if (!base.Load(fs, version))
            {
                return false;
            }

            RegionShape = (REGION_SHAPE)fs.Reader.ReadInt32();
            RegionPKType = (REGION_PKTYPE)fs.Reader.ReadInt32();
            Position = EditSLBinary.LoadVector3(fs);
            Radius = fs.Reader.ReadSingle();
            Length = fs.Reader.ReadSingle();
            Width = fs.Reader.ReadSingle();
            MinHeight = fs.Reader.ReadSingle();
            MaxHeight = fs.Reader.ReadSingle();

            {
                // The point list is stored as an Int32 count followed by x and y floats for each
                // point.
                int count = fs.Reader.ReadInt32();
                List<Vector2> lstPoints = new List<Vector2>();
                for (int i = 0; i < count; i++)
                {
                    Vector2 point;
                    point.x = fs.Reader.ReadSingle();
                    point.y = fs.Reader.ReadSingle();
                    lstPoints.Add(point);
                }
                LstPoints = lstPoints;
            }

            MaxHoldPlayerNum = fs.Reader.ReadInt32();
            ControllerID = fs.Reader.ReadUInt32();
            InitValid = EditSLBinary.LoadBool(fs);
            EventRequire.Load(fs, version);

            {
                // Each event is stored as its Int32 type code followed by that event's own data.
                // CreateEvent picks the concrete event class from the type code.
                int count = fs.Reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    REGION_EVENT_TYPE eventType = (REGION_EVENT_TYPE)fs.Reader.ReadInt32();
                    UEScnRegionEvent evt = UEScnRegionEvent.CreateEvent(eventType);
                    if (evt == null)
                    {
                        return false;
                    }
                    evt.Load(fs, version);
                    LstEnterRegionEvent.Add(evt);
                }
            }

            {
                int count = fs.Reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    REGION_EVENT_TYPE eventType = (REGION_EVENT_TYPE)fs.Reader.ReadInt32();
                    UEScnRegionEvent evt = UEScnRegionEvent.CreateEvent(eventType);
                    if (evt == null)
                    {
                        return false;
                    }
                    evt.Load(fs, version);
                    LstLeaveRegionEvent.Add(evt);
                }
            }
            // Stay events are present only in data with a version above 1. Save always writes this
            // block.
            if (version > 1)
            {
                int count = fs.Reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    REGION_EVENT_TYPE eventType = (REGION_EVENT_TYPE)fs.Reader.ReadInt32();
                    UEScnRegionEvent evt = UEScnRegionEvent.CreateEvent(eventType);
                    if (evt == null)
                    {
                        return false;
                    }
                    evt.Load(fs, version);
                    LstStayRegionEvent.Add(evt);
                }
            }
            return true;
        }

        /// <summary>
        /// Writes base data, then region fields, then three event lists, each as a count followed
        /// by type code and event body; Load depends on this order.
        /// </summary>
        public override bool Save(UEBinaryFile fs)
        {
            if (fs == null || fs.Writer == null)
            {
                return false;
            }
            if (!base.Save(fs))
            {
                return false;
            }

            fs.Writer.Write((int)RegionShape);
            fs.Writer.Write((int)RegionPKType);
            EditSLBinary.SaveVector3(fs, Position);
            fs.Writer.Write(Radius);
            fs.Writer.Write(Length);
            fs.Writer.Write(Width);
            fs.Writer.Write(MinHeight);
            fs.Writer.Write(MaxHeight);

            {
                fs.Writer.Write(LstPoints.Count);
                for (int i = 0; i < LstPoints.Count; i++)
                {
                    fs.Writer.Write(LstPoints[i].x);
                    fs.Writer.Write(LstPoints[i].y);
                }
            }

            fs.Writer.Write(MaxHoldPlayerNum);
            fs.Writer.Write(ControllerID);
            EditSLBinary.SaveBool(fs, InitValid);
            EventRequire.Save(fs);

            fs.Writer.Write(LstEnterRegionEvent.Count);
            for (int i = 0; i < LstEnterRegionEvent.Count; i++)
            {
                fs.Writer.Write((int)LstEnterRegionEvent[i].EventType);
                LstEnterRegionEvent[i].Save(fs);
            }

            fs.Writer.Write(LstLeaveRegionEvent.Count);
            for (int i = 0; i < LstLeaveRegionEvent.Count; i++)
            {
                fs.Writer.Write((int)LstLeaveRegionEvent[i].EventType);
                LstLeaveRegionEvent[i].Save(fs);
            }
            fs.Writer.Write(LstStayRegionEvent.Count);
            for (int i = 0; i < LstStayRegionEvent.Count; i++)
            {
                fs.Writer.Write((int)LstStayRegionEvent[i].EventType);
                LstStayRegionEvent[i].Save(fs);
            }

            return true;
        }

        #endregion

        /// <summary>
        /// For a region with height, a point outside the cached bound is rejected at once. The
        /// shape test itself works in x/z, except the circle test, which measures distance over all
        /// three axes. Rect example: Position x 10 and z 5, Length 4, Width 2 give x 8..12 and z
        /// 4..6.
        /// </summary>
        public bool IsPointIn(Vector3 pos)
        {
            if (Is2DRegion() == false
                && !mAABB.Contains(pos))
            {
                return false;
            }

            if (RegionShape == REGION_SHAPE.SHAPE_CIRCLE)
            {
                Vector3 vec = Position - pos;
                return vec.magnitude <= Radius ? true : false;
            }
            else if (RegionShape == REGION_SHAPE.SHAPE_RECT)
            {
                Rect rc = new Rect(Position.x - 0.5f * Length,
                                   Position.z - 0.5f * Width,
                                   Length,
                                   Width);
                return rc.Contains(new Vector2(pos.x, pos.z));
            }
            else if (RegionShape == REGION_SHAPE.SHAPE_POLYGON)
            {
                // Ray casting: counts polygon edges crossed by a ray from the point toward +x.
                // Square (0,0),(4,0),(4,4),(0,4) and point (2,2): only edge (4,0)-(4,4) crosses,
                // at x 4, so the count is 1 and the point is inside.
                int crossCount = 0;
                for (int i = 0; i < LstPoints.Count; i++)
                {
                    //循环查找和射线相交的线段
                    if (IsCrossLine(pos.x, pos.z, i))
                    {
                        crossCount++;
                    }
                }

                //若交点数目是奇数则点在多边形内
                return (crossCount % 2) > 0;
            }
            return false;
        }
        #region private interface
        /// <summary>
        /// Tests the edge from vertex idx to the next vertex, wrapping to vertex 0 after the last,
        /// against the +x ray from (x, y). Returns false when there are fewer than two vertices or
        /// idx is out of range.
        /// </summary>
        protected bool IsCrossLine(float x, float y, int idx)
        {
            int vertexCount = LstPoints.Count;
            if (vertexCount < 2)
            {
                return false;
            }
            if (idx < 0 || idx >= vertexCount)
            {
                return false;
            }

            //寄存线段 (xp0,yp0) -> (xp1,yp1)
            Vector2 pos0 = LstPoints[idx];
            Vector2 pos1 = LstPoints[(idx + 1) % vertexCount];

            //1.若线段为水平线，而射线与线有交点，那么该点必然在region上，根据一般的处理知道的点在左边，也就是说，射线水平时，水平线上的点在射线的左边
            if (pos0.y == pos1.y)
            {
                // Horizontal edges are never counted, which also keeps the slope division below
                // from dividing by zero.
                return false;
            }

            //2.若线段与射线无交点（线段在射线左边），continue
            if (pos0.x < x && pos1.x < x)
            {
                // Both ends lie left of the point, so the edge cannot meet a ray going toward +x.
                return false;
            }

            //3.若线段射线平行，但线段在 射线偏上或偏下，continue
            if ((pos0.y < y&& pos1.y < y) ||
                (pos0.y > y&& pos1.y > y))
            {
                // Both ends lie on the same side of the ray's line, so the edge does not reach it.
                return false;
            }

            //4.若线段为竖直线或射线经过终点，则特殊判定（2条同方向的平行线交于一点时按2个交点计算，计算方法按照jordan定理）
            if (pos0.y == y)
            {
                //求得x-1 顶点
                Vector2 posPre = Vector2.zero;
                // Ends true when the previous vertex, at index idx-1 with wrap, is off the ray's
                // line. Otherwise this edge is not counted.
                bool heightEquireToY = false;   //保存替代顶点的高度是否eque y
                for (int i = 1; i < vertexCount; i++)
                {
                    posPre = LstPoints[(idx + vertexCount - 1) % vertexCount];
                    if (posPre.y != y)
                    {
                        heightEquireToY = true;
                        break;
                    }
                }
                if (!heightEquireToY)
                {
                    return false;
                }

                //比较 (x-1,y-1) 和 (x-1,y2) 和 (x2,y2) 三个点的大小，判断是否是升序或降序，若不是则代表异向
                if ((posPre.y < y && pos1.y > y) || (posPre.y > y && pos1.y < y))
                {
                    // The ray passes straight through the vertex, because the neighbours lie on
                    // opposite sides. This edge is skipped, and the previous edge, which ends at
                    // the vertex, counts it once. At a peak or valley both edges count, so parity
                    // is unchanged.
                    return false;
                }
            }

            //正常情况（y != y1 && y0 != y）
            float fk = (pos1.x - pos0.x) / (pos1.y - pos0.y);
            float fCrossX = (y - pos0.y) * fk + pos0.x;
            // Only crossings strictly to the right of the point count.
            return fCrossX > x;
        }
        #endregion
    }

    /// <summary>
    /// A routing point that adds a single position, stored after the base data.
    /// </summary>
    public class UEScnDataRouting : UEScnData
    {
        public UEScnDataRouting()
            : base(ScnDataType.SDT_ROUTING)
        {

        }

        public Vector3 Position { get; set; }
        #region override interface

        public override void CloneData(UEScnData data)
        {
            base.CloneData(data);

            UEScnDataRouting routing = data as UEScnDataRouting;
            if (routing != null)
            {
                Position = routing.Position;
            }
        }

        public override bool Load(UEBinaryFile fs, uint version)
        {
            if (base.Load(fs, version) == false)
            {
                return false;
            }
            Position = EditSLBinary.LoadVector3(fs);

            return true;
        }

        public override bool Save(UEBinaryFile fs)
        {
            if (base.Save(fs) == false)
            {
                return false;
            }

            EditSLBinary.SaveVector3(fs, Position);

            return true;
        }

        #endregion
    }
}
