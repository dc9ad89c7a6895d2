/*
 * Describes one collision volume (a cylinder, a box or a wall along a polyline) and keeps an
 * axis-aligned bounding box in step with it. Each setter for position, size or points calls
 * BuildBound, so the box is recomputed on every change; SetScaleValue writes three sizes directly
 * and rebuilds once. Load and Save handle the fields in the same order after the base ID, and Load
 * accepts data versions up to CONVEX_DATA_VERSION. For walls, CreateMeshList turns each pair of
 * consecutive points into a thin box mesh built by BuildBoxMesh.
 */
using System;
using System.Collections.Generic; //泛型的加载
using UnityEngine;

namespace BelraVex
{
    public class UETerrDataCollideWall: UETerrData
    {
        /// <summary>
        /// The point list is created last, so the BuildBound calls made by the setters below see a
        /// null list and leave the box empty.
        /// </summary>
        public UETerrDataCollideWall()
            : base(TERRAINDATA_TYPE.COLLIDE_WALL)
        {
            CollideShape = COLLIDE_SHAPE.COLLIDE_WALL;
            Radius = 2f;
            Height = 50f;
            Width = 0.5f;
            Length = 1f;
            SkipCameraCollide = false;
            SkipRayTrace = false;
            _lstPoints = new List<Vector3>();
        }
        
        /// <summary>
        /// Changing the shape alone does not rebuild the bounding box; it updates at the next
        /// setter call or BuildBound call.
        /// </summary>
        public COLLIDE_SHAPE CollideShape
        {
            get;
            set;
        }

        public Vector3 Position
        {
            get { return _position; }
            set 
            { 
                _position = value;
                BuildBound();
            }
        }
        public float Radius
        {
            get { return _radius; }
            set 
            { 
                _radius = value; 
                BuildBound();
            }
        }

        public float Length
        {
            get { return _length; }
            set 
            { 
                _length = value;
                BuildBound();
            }
        }

        public float Width
        {
            get { return _width; }
            set 
            { 
                _width = value; 
                BuildBound();
            }
        }

        public float Height
        {
            get { return _height; }
            set
            {
                _height = value;
                BuildBound();
            }
        }

        public bool SkipCameraCollide
        {
            get { return this._skipCameraCollide; }
            set { this._skipCameraCollide = value; }
        }

        public bool SkipRayTrace
        {
            get { return this._skipRayTrace; }
            set { this._skipRayTrace = value; }
        }


        public List<Vector3> LstPoints
        {
            get { return _lstPoints; }
            set 
            { 
                _lstPoints = value;
                BuildBound();
            }
        }

        /// <summary>
        /// Maps scale x to length, z to width and y to height, writing the fields directly so
        /// BuildBound runs once instead of three times.
        /// </summary>
        public void SetScaleValue(Vector3 scale)
        {
            _length = scale.x;
            _width = scale.z;
            _height = scale.y;
            BuildBound();
        }

        public Bounds GetAABB()
        {
            return this._AABB;
        }

        /// <summary>
        /// Starts from a zero-size box at the origin; for a shape other than the three below it
        /// stays that way.
        /// </summary>
        public void BuildBound()
        {
            _AABB.center = Vector3.zero;
            _AABB.extents = Vector3.zero;
            if (CollideShape == COLLIDE_SHAPE.COLLIDE_CLINDER)
            {
                // Cylinder: the radius spans x and z around Position, and the height is split
                // evenly above and below it.
                Vector3 min = new Vector3(Position.x - Radius, Position.y - Height / 2, Position.z - Radius);
                Vector3 max = new Vector3(Position.x + Radius, Position.y + Height / 2, Position.z + Radius);
                _AABB.center = Position;
                _AABB.SetMinMax(min, max);
            }
            else if (CollideShape == COLLIDE_SHAPE.COLLIDE_BOX)
            {
                // Box: length lies along x and width along z, both centred on Position.
                Vector3 min = new Vector3(Position.x - 0.5f * Length, Position.y - Height / 2, Position.z - 0.5f * Width);
                Vector3 max = new Vector3(Position.x + 0.5f * Length, Position.y + Height / 2, Position.z + 0.5f * Width);
                _AABB.center = Position;
                _AABB.SetMinMax(min, max);
            }
            else if (CollideShape == COLLIDE_SHAPE.COLLIDE_WALL)
            {
                // Wall: each point and the point Height above it are enclosed, so points (0, 0, 0)
                // and (4, 1, 0) with height 50 give min (0, 0, 0) and max (4, 51, 0); centring
                // first on the first point keeps the origin out of the result.
                if (LstPoints != null && LstPoints.Count > 0)
                {
                    _AABB.center = new Vector3(LstPoints[0].x, LstPoints[0].y + 0.5f * Height, LstPoints[0].z);
                    for (int i = 0; i < LstPoints.Count; i++)
                    {
                        Vector3 min = new Vector3(LstPoints[i].x, LstPoints[i].y, LstPoints[i].z);
                        Vector3 max = new Vector3(LstPoints[i].x, LstPoints[i].y + Height, LstPoints[i].z);
                        _AABB.Encapsulate(min);
                        _AABB.Encapsulate(max);
                    }
                }
            }
        }

        /// <summary>
        /// Rejects versions newer than CONVEX_DATA_VERSION before reading anything, then reads the
        /// base ID and the fields in Save's order; every setter rebuilds the box, the last time
        /// once the points are assigned.
        /// </summary>
        public override bool Load(UEBinaryFile fs, uint version)
        {
            if (fs == null || fs.Reader == null)
            {
                return false;
            }

            if (version > UEConvexVersion.CONVEX_DATA_VERSION)
            {
                return false;
            }

            if (!base.Load(fs, version))
            {
                return false;
            }
            // The shape is read before the sizes, so their setters rebuild the box for the right
            // shape.
            CollideShape = (COLLIDE_SHAPE)fs.Reader.ReadInt32();
            Position = EditSLBinary.LoadVector3(fs);
            Radius = fs.Reader.ReadSingle();
            Length = fs.Reader.ReadSingle();
            Width = fs.Reader.ReadSingle();
            Height = fs.Reader.ReadSingle();
            int pointCount = fs.Reader.ReadInt32();
            List<Vector3> listPoint = new List<Vector3>();

            for (int i = 0; i < pointCount; i++)
            {
                Vector3 temp = new Vector3();
                temp.x = fs.Reader.ReadSingle();
                temp.y = fs.Reader.ReadSingle();
                temp.z = fs.Reader.ReadSingle();
                listPoint.Add(temp);
            }
            LstPoints = listPoint;
            return true;
        }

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
            fs.Writer.Write((int)CollideShape);
            EditSLBinary.SaveVector3(fs,Position);
            fs.Writer.Write(Radius);
            fs.Writer.Write(Length);
            fs.Writer.Write(Width);
            fs.Writer.Write(Height);
            fs.Writer.Write(LstPoints.Count);
            for (int i = 0; i < LstPoints.Count; i++)
            {
                fs.Writer.Write(LstPoints[i].x);
                fs.Writer.Write(LstPoints[i].y);
                fs.Writer.Write(LstPoints[i].z);
            }
        
            return true;
        }

        //拷贝如果说点列的数据发生变法需要返回true
        public bool UpdatePointLst(List<Vector3> list)
        {
            // Replaces the list and returns true when the stored list is null, the counts differ
            // or any point differs; the caller's list is kept by reference, not copied.
            if (list == null)
            {
                return false;
            }

            if (_lstPoints == null)
            {
                LstPoints = list;
                return true;
            }

            if ( list.Count != _lstPoints.Count)
            {
                LstPoints = list;
                return true;
            }

            bool bUpdate = false;
            for (int i = 0; i < _lstPoints.Count; i++)
            {
                // Vector3.Equals compares components exactly, unlike Unity's == operator, which
                // tolerates tiny differences.
                if (!_lstPoints[i].Equals(list[i]))
                {
                    bUpdate = true;
                    break;
                }
            }

            if (bUpdate)
            {
                LstPoints = list;
                return true;
            }

            return false;
        }
        

        /// <summary>
        /// Needs at least two points; n points give n - 1 segment meshes, so 3 points give 2.
        /// </summary>
        public List<Mesh> CreateMeshList()
        {
            if (_lstPoints == null || _lstPoints.Count < 2)
            {
                return null;
            }
            List<Mesh> lstMesh = new List<Mesh>();
            Vector3 posLast = Vector3.zero;
            for (int i = 0; i < _lstPoints.Count; i++)
            {
                if (i != 0)
                {
                    lstMesh.Add(BuildBoxMesh(posLast, _lstPoints[i]));
                }
                posLast = _lstPoints[i];
            }

            return lstMesh;
        }

       public Mesh BuildBoxMesh(Vector3 start, Vector3 end)
        {
            // Each segment becomes a box with 8 shared corners and 12 triangles.
            int vertNum = 8;
            int indexNum = 36;

            //verts
            Vector3[] verts = new Vector3[vertNum];
            //normal
            Vector3[] normals = new Vector3[vertNum];

            //indexs;
            int[] indexList = new int[]
            {
                0,1,2, 0,2,3, 
                1,5,6, 1,6,2,
                2,6,7, 2,7,3,
                3,7,4, 3,4,0,
                4,5,1, 4,1,0,
                5,7,6, 5,4,7
            };

            // Corners 0 to 3 lie on the segment, from its base up by the wall height; corners 4 to
            // 7 repeat them offset sideways.
            Vector3 v1 = end;
            Vector3 v2 = start;
            Vector3 v3 = new Vector3(0, _height, 0);
            // Horizontal unit direction perpendicular to the segment; for start (0, 0, 0) and end
            // (4, 0, 0) it is (0, 0, 1), scaled below to 0.5, so the box spans z from 0 to 0.5
            // regardless of Width.
            Vector3 v4 = Vector3.Cross(end - start, Vector3.up);
            v4.Normalize();

            v4 = 0.5f * v4;
            verts[0] = v1;
            verts[1] = v2;
            verts[2] = v2 + v3;
            verts[3] = v1 + v3;
            verts[4] = v1 + v4;
            verts[5] = v2 + v4;
            verts[6] = v2 + v3 + v4;
            verts[7] = v1 + v3 + v4;

            //算每个三角形面的法线.且是每个面的顶点为一样的法线
            for (int i = 0; i < indexNum; i += 3)
            {
                Vector3 a = new Vector3(verts[indexList[i]].x, verts[indexList[i]].y, verts[indexList[i]].z);
                Vector3 b = new Vector3(verts[indexList[i + 1]].x, verts[indexList[i + 1]].y, verts[indexList[i + 1]].z);
                Vector3 c = new Vector3(verts[indexList[i + 2]].x, verts[indexList[i + 2]].y, verts[indexList[i + 2]].z);
                // Because the 8 corners are shared, each triangle overwrites the normals of its
                // three corners, so every corner ends with the normal of the last triangle in
                // indexList that uses it.
                Vector3 n = Vector3.Cross(a - b, b - c);
                n.Normalize();
                normals[indexList[i]].x = n.x;
                normals[indexList[i]].y = n.y;
                normals[indexList[i]].z = n.z;
                normals[indexList[i + 1]].x = n.x;
                normals[indexList[i + 1]].y = n.y;
                normals[indexList[i + 1]].z = n.z;
                normals[indexList[i + 2]].x = n.x;
                normals[indexList[i + 2]].y = n.y;
                normals[indexList[i + 2]].z = n.z;
            }

            Mesh result = new Mesh();
            result.vertices = verts;
            result.triangles = indexList;
            result.normals = normals;

            return result;
        }
        
        //碰撞体位置
        Vector3 _position;
        //碰撞墙配置信息
        //半径，当类型为圆柱体时使用
        float _radius;
        //长度
        float _length;
        //宽度
        float _width; 
        //高度
        float _height;
        //墙的点列表
        List<Vector3> _lstPoints;
        //越过镜头碰撞.
        bool _skipCameraCollide;
        //跳过射线碰撞检测
        bool _skipRayTrace;
        //AABB包围盒
        Bounds _AABB;
    }
}
