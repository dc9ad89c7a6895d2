/*
 * Caches one terrain block's vertex heights, positions and bounding box, keeps them in step with
 * its mesh, and casts rays against the block's height grid. Init or SetMeshFilter sets up the grid
 * layout, height array and AABB; SetHeight and SetVertPos edit vertices and grow the AABB, and
 * UpdateMesh pushes edited positions back into the mesh. RayTraceInGridArea reads the ray held in
 * the parent's shared TerrainRayTrace object, has InitGrid2DDA clip it to the AABB and turn it
 * into grid-cell stepping values, then walks cells and lets RayTraceInGrid test each cell's two
 * triangles, writing the hit fraction and normal back into that shared object. UECDBrushCell
 * groups CDBrush objects under one merged AABB.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// 地块
    /// </summary>
    public partial class UEBlockCacheData
    {
        /// <summary>
        /// Stepping state written by InitGrid2DDA and read by RayTraceInGridArea, which also
        /// overwrites d on every step.
        /// </summary>
        protected UETwoDDDA _Grid2DDA = new UETwoDDDA();
        /// <summary>
        /// Replaced in the constructor by the parent's TerrainRayTrace, so ray input and hit output
        /// are shared with the parent and every block that uses the same object.
        /// </summary>
        protected UETerrainRaytrace _RayTraceInfo = new UETerrainRaytrace();

        protected MeshFilter mMeshFilter;
        protected Vector3[] mPos;
        /// <summary>
        /// After Init this holds (mBlockGrid+1)^2 heights in row-major order; after SetMeshFilter
        /// it holds one height per mesh vertex instead.
        /// </summary>
        protected float[] mHeightData;
        /// <summary>
        /// Init makes it flat (y 0 to 0) over the block rect; AddVertex calls only grow it, so
        /// lowering a vertex never shrinks it.
        /// </summary>
        protected AABB mAABB;
        protected float mGridSize = 0;
        protected int mBlockGrid;
        protected Rect mBlockRect;
        protected int mIndex;
        protected UETerrain mParent;
        /// <summary>
        /// Inverse of the cell size, set only in Init; used to turn world offsets into cell
        /// coordinates and to scale the triangle expansion.
        /// </summary>
        protected float _InvBlockSize;

        /// <summary>
        /// Scratch buffers reused by every RayTraceInGrid call, so each ray test overwrites the
        /// previous one's values.
        /// </summary>
        private int[] mGridRayIndices = new int[6];
        private Vector3[] vCorner = new Vector3[6];
        private Vector3 vHit;
        private float fEpsilon;
        private float fFraction;

        public UEBlockCacheData(int index, UETerrain parent)
        {
            mIndex = index;
            mParent = parent;
          
            // Overrides the field initializer so ray queries read from and write to the parent's
            // trace object.
            _RayTraceInfo = parent.TerrainRayTrace;
        }

        public int Index
        {
            get { return mIndex; }
        }

        public float GridSize
        {
            get { return mGridSize; }
        }

        public int BlockGrid
        {
            get { return mBlockGrid; }
        }

        public Rect BlockRect
        {
            get { return mBlockRect; }
        }

        public float[] HeightData
        {
            get { return mHeightData; }
        }

        public void Init(float gridsize, int blockgrid, Rect blockrect)
        {
            this.mGridSize = gridsize;
            this.mBlockGrid = blockgrid;
            this.mBlockRect = blockrect;
            // One height per grid corner, so a block of 16 cells per side stores 17 * 17 = 289
            // heights.
            this.mHeightData = new float[(this.mBlockGrid + 1) * (this.mBlockGrid + 1)];

            // Starts with zero height; SetHeight widens it in y as heights arrive.
            this.mAABB = new AABB(new Vector3(this.mBlockRect.xMin, 0, this.mBlockRect.yMin), new Vector3(this.mBlockRect.xMax, 0, this.mBlockRect.yMax));

            _InvBlockSize = 1.0f / mGridSize;
        }

        public void SetHeight(int vertindex, Vector3 pos)
        {
            this.mHeightData[vertindex] = pos.y;

            // Grows the bounds so the ray test's AABB clip still covers the new vertex.
            mAABB.AddVertex(pos);
        }

        public bool IsVertIndexValid(int vertindex)
        {
            if (null == mHeightData) return false;
            if (vertindex < 0 || vertindex >= mHeightData.Length) return false;
            return true;
        }

        public bool IsInBlock(float x, float z)
        {
            // All four edges are inclusive, so a point on a shared edge counts as inside both
            // neighbouring blocks.
            if (this.mBlockRect.xMin <= x && this.mBlockRect.xMax >= x && this.mBlockRect.yMin <= z && this.mBlockRect.yMax >= z)
            {
                return true;
            }
            return false;
        }

        public bool GetVertPosByIndex(int vertindex, ref Vector3 vpos)
        {
            if (!IsVertIndexValid(vertindex)) return false;
            // Validity is checked against mHeightData first, then the position itself comes from
            // GetPosByIndex.
            if (!GetPosByIndex(vertindex, ref vpos))
            {
                return false;
            }
            return true;
        }

        public int GetVertIndexInBlock(float vx, float vz)
        {
            // Only points whose floored world coordinates are multiples of (int)mGridSize map to a
            // vertex; others give -1, and a cell size below 1 makes the modulus divide by zero.
            int x = Mathf.FloorToInt(vx);
            if (x % (int)mGridSize != 0)
            {                
                return -1;
            }

            int z = Mathf.FloorToInt(vz);
            if (z % ((int)mGridSize) != 0)
            {                
                return -1;
            }

            // Columns count from xMin and rows from yMax, so row 0 is the block's max-z edge.
            // Example: xMin 0, yMax 32, cell size 2, 16 cells: (4, 30) gives column 2, row 1,
            // index 1 * 17 + 2 = 19. Abs means points outside the rect still give a non-negative
            // index, so callers check it with IsVertIndexValid.
            int newx = Mathf.FloorToInt(Mathf.Abs(vx - this.mBlockRect.xMin) / mGridSize);
            int newz = Mathf.FloorToInt(Mathf.Abs(this.mBlockRect.yMax -  vz) / mGridSize);

            int blockgrid = Mathf.FloorToInt(newz * (this.mBlockGrid + 1) + newx);

            return blockgrid;
        }

        public MeshFilter GetMeshFilter()
        {
            return this.mMeshFilter;
        }

        public void SetMeshFilter(MeshFilter mf, float offset = 0)
        {
            if (null == mf) return;

            this.mMeshFilter = mf;
            // Heights are rebuilt from the mesh vertices; offset shifts only the heights, not mPos
            // or the AABB.
            this.mPos = mf.sharedMesh.vertices;
            this.mHeightData = new float[this.mPos.Length];
            for (int i = 0; i < this.mPos.Length; i++)
            {
                this.mHeightData[i] = this.mPos[i].y + offset;
            }


            // The AABB comes from the mesh's own bounds here, not from the block rect.
            this.mAABB = new AABB(mf.sharedMesh.bounds.min, mf.sharedMesh.bounds.max);
        }

        public void Clone(UEBlockCacheData data,float offset)
        {
            // Positions and heights are copied with offset added to y, and the AABB is rebuilt
            // from the shifted positions; the mesh filter, index and inverse cell size are not
            // copied, and data must already have mPos set.
            this.mAABB.Clear();

            this.mPos = new Vector3[data.mPos.Length];
            int index = 0;
            foreach (Vector3 v in data.mPos)
            {
                this.mPos[index] = new Vector3(v.x, v.y + offset, v.z);
                this.mAABB.AddVertex(this.mPos[index]);
                index++;
            }

            this.mHeightData = new float[data.mHeightData.Length];
            index = 0;
            foreach (float f in data.mHeightData)
            {
                this.mHeightData[index] = data.mHeightData[index] + offset;
                index++;
            }

            this.mGridSize = data.mGridSize;
            this.mBlockGrid = data.mBlockGrid;
            this.mBlockRect = data.mBlockRect;
        }

        public void ReCalocLightMapUV(int lmpindex, Vector4 lmpoffset)
        {
            Vector2[] uv2 = mMeshFilter.sharedMesh.uv2;
            Vector2[] uv = mMeshFilter.sharedMesh.uv;

            // The lightmap channel becomes the primary UV set, so the whole block maps into the
            // lightmap region that lmpoffset places within atlas lmpindex.
            uv2 = uv;

            mMeshFilter.sharedMesh.uv2 = uv2;
            mMeshFilter.gameObject.GetComponent<MeshRenderer>().lightmapIndex = lmpindex;
            mMeshFilter.gameObject.GetComponent<MeshRenderer>().lightmapScaleOffset = lmpoffset;
        }

        public bool GetVertNorByPos(float x, float z, ref int vertindex, ref Vector3 nor)
        {
            vertindex = GetVertIndexInBlock(x, z);
            if (!IsVertIndexValid(vertindex)) return false;

            if (null != mMeshFilter)
            {
                // Assumes the mesh's vertex order matches the grid layout, so the grid index picks
                // the normal of the same vertex.
                nor = mMeshFilter.sharedMesh.normals[vertindex];
                return true;
            }
            return false;
        }

        public void SetVertPos(int vertindex, Vector3 pos)
        {
            if (!IsVertIndexValid(vertindex)) return;
            // The height, the cached position, the AABB and the parent's collision height map are
            // all updated; the rendered mesh only changes after UpdateMesh.
            mHeightData[vertindex] = pos.y;
            if (mPos != null)
            {
                mPos[vertindex] = pos;
            }
            mAABB.AddVertex(pos);
            mParent.CollideHMap.SetPosHeight(pos);
        }

        public void SetMeshFilterNoNavMesh(Boolean nonavmesh, string nonavstr)
        {
            if (null != mMeshFilter)
            {
                // The tag is applied before deactivation; when nonavmesh is true the mesh object
                // is hidden.
                mMeshFilter.gameObject.tag = nonavstr;
                mMeshFilter.gameObject.SetActive(!nonavmesh);
            }
        }

        public void UpdateMesh()
        {
            if (null != mMeshFilter)
            {
                // Writes back positions edited through SetVertPos and refreshes the mesh bounds
                // used for culling.
                this.mMeshFilter.sharedMesh.vertices = this.mPos;
                this.mMeshFilter.sharedMesh.RecalculateBounds();
            }
        }

        public void RecalocUV()
        {
            if (null == mMeshFilter) return;
            Vector2 ndsize = mParent.GetBlockOffset(mIndex);

            Vector2[] uv = mMeshFilter.sharedMesh.uv;
            for (int z = 0; z < mBlockGrid + 1; z++)
            {
                for (int x = 0; x < mBlockGrid + 1; x++)
                {
                    // Grid vertices are walked row by row; indices past the UV array are skipped,
                    // and vertices whose position can't be read keep their old UV.
                    int vertindex = x + z * (mBlockGrid + 1);
                    if (vertindex < 0 || vertindex >= uv.Length) continue;

                    Vector3 vp = Vector3.zero;
                    if (this.GetVertPosByIndex(vertindex, ref vp))
                    {
                        // Each vertex's UV spans the whole terrain rect rather than the block.
                        // Example: terrain xMin 0, width 256, vertex x 64 gives u 0.25.
                        float mh = Mathf.Abs(vp.z - mParent.TerrainRect.yMin);
                        float mv = Mathf.Abs(vp.x - mParent.TerrainRect.xMin);
                        uv[vertindex].x = mv / mParent.TerrainRect.width;
                        uv[vertindex].y = mh / mParent.TerrainRect.height;
                    }
                }
            }
            mMeshFilter.sharedMesh.uv = uv;
        }

        public List<int> GetBorderVertIndexList()
        {
            List<int> plst = new List<int>();

            // Collects the outer ring of a (g+1) x (g+1) grid: the first loop adds the first and
            // last rows, the second the first and last columns, with Contains removing corner
            // duplicates. For g = 2 the result is 0, 6, 1, 7, 2, 8, 3, 5. Each Contains is a
            // linear search.
            float gx = this.mBlockGrid;
            float gz = this.mBlockGrid;
            for (int w = 0; w < gx + 1; w++)
            {
                plst.Add(Mathf.FloorToInt(w * 1));
                int vertindex = Mathf.FloorToInt(gz * (gx + 1) + w);
                if (!plst.Contains(vertindex)) plst.Add(vertindex);
            }

            for (int h = 0; h < gz + 1; h++)
            {
                int vertindex = Mathf.FloorToInt(h * (gx + 1));
                if (!plst.Contains(vertindex)) plst.Add(vertindex);

                vertindex = Mathf.FloorToInt(h * (gx + 1) + gz);
                if (!plst.Contains(vertindex)) plst.Add(vertindex);
            }

            return plst;
        }

        private bool InitGrid2DDA(ref Rect rcGrid)
        {
            // The caller's rect is clamped to the block's cell range through the ref parameter.
            rcGrid.xMin = Mathf.Clamp(rcGrid.xMin, 0, this.mBlockGrid);
            rcGrid.xMax = Mathf.Clamp(rcGrid.xMax, 0, this.mBlockGrid);
            rcGrid.yMin = Mathf.Clamp(rcGrid.yMin, 0, this.mBlockGrid);
            rcGrid.yMax = Mathf.Clamp(rcGrid.yMax, 0, this.mBlockGrid);

            Vector3 vWorldStart = Vector3.zero;
            Vector3 vWorldEnd = Vector3.zero;


            Vector3 vDirDelta;

            float fFrac = 0;
            Vector3 ptnor = Vector3.zero;
            // The entry point comes from the ray start moving forward and the exit point from the
            // ray end moving backward; a miss on either means the ray never enters this block.
            if (!UECollisionUtil.RayToAABB3(_RayTraceInfo.vStart, _RayTraceInfo.vDelta, mAABB.Mins, mAABB.Maxs, out vWorldStart, out fFrac, out ptnor))
                return false;

            if (!UECollisionUtil.RayToAABB3(_RayTraceInfo.vEnd, -_RayTraceInfo.vDelta, mAABB.Mins, mAABB.Maxs, out vWorldEnd, out fFrac, out ptnor))
                return false;
           

            //在grid中的坐标
            float invgridsize = _InvBlockSize;
            vDirDelta = _RayTraceInfo.vDelta;
            //start
            float x0 = (float)(vWorldStart.x - this.mAABB.Mins.x) * invgridsize;
            float x1 = (float)(vWorldEnd.x - this.mAABB.Mins.x) * invgridsize;
            //flip z
            float z0 = -(float)(vWorldStart.z - this.mAABB.Maxs.z) * invgridsize;
            float z1 = -(float)(vWorldEnd.z - this.mAABB.Maxs.z) * invgridsize;

            _Grid2DDA.vStart[0] = Mathf.FloorToInt(x0);
            _Grid2DDA.vEnd[0] = Mathf.FloorToInt(x1);
            _Grid2DDA.vStart[1] = Mathf.FloorToInt(z0);
            _Grid2DDA.vEnd[1] = Mathf.FloorToInt(z1);

            if (vDirDelta.x < 0) _Grid2DDA.s[0] = -1;
            else _Grid2DDA.s[0] = 1;

            // The z step sign is inverted because rows grow toward smaller world z.
            if (vDirDelta.z < 0) _Grid2DDA.s[1] = 1;
            else _Grid2DDA.s[1] = -1;

            //边界处理：如果在边界上，那么就取前一个格子的计算，所以这里减去一
            if (_Grid2DDA.s[0] < 0 && (float)(x0 - (int)x0) == 0)
                _Grid2DDA.vStart[0]--;

            if (_Grid2DDA.s[1] < 0 && (float)(z0 - (int)z0) == 0)
                _Grid2DDA.vStart[1]--;




            //处理超出边界的情况
            _Grid2DDA.vStart[0] = Mathf.Clamp(_Grid2DDA.vStart[0], 0, mBlockGrid - 1);//第一个x Grid 的x计算
            _Grid2DDA.vEnd[0] = Mathf.Clamp(_Grid2DDA.vEnd[0], 0, mBlockGrid - 1);
            _Grid2DDA.vStart[1] = Mathf.Clamp(_Grid2DDA.vStart[1], 0, mBlockGrid - 1);
            _Grid2DDA.vEnd[1] = Mathf.Clamp(_Grid2DDA.vEnd[1], 0, mBlockGrid - 1);

            //这里两个的差值，是。为了区分两个不同 格子之间的间隔数目
            _Grid2DDA.aSteps[0] = Mathf.Abs(_Grid2DDA.vEnd[0] - _Grid2DDA.vStart[0]) + 1;
            _Grid2DDA.aSteps[1] = Mathf.Abs(_Grid2DDA.vEnd[1] - _Grid2DDA.vStart[1]) + 1;


            vDirDelta.x = Mathf.Abs(vDirDelta.x);
            vDirDelta.z = Mathf.Abs(vDirDelta.z);


            // fArg1 and fArg2 are the world distances from the entry point to the next x and z
            // cell lines in the direction of travel; a distance of zero means the ray starts on a
            // line, so a full cell is used instead.
            float fArg1, fArg2;
            if (_Grid2DDA.s[0] > 0)
                fArg1 = (vWorldStart.x - (this.mAABB.Mins.x + ((_Grid2DDA.vStart[0] + 1) * this.mGridSize))) * -1.0f;
            else
                fArg1 = vWorldStart.x - ((this.mAABB.Mins.x + (_Grid2DDA.vStart[0] * this.mGridSize)));

            if (fArg1 == 0) fArg1 = this.mGridSize;


            if (_Grid2DDA.s[1] > 0)
                fArg2 = vWorldStart.z - (this.mAABB.Maxs.z - ((_Grid2DDA.vStart[1] + 1) * this.mGridSize));
            else
                fArg2 = (this.mAABB.Maxs.z - ((_Grid2DDA.vStart[1]) * this.mGridSize) - vWorldStart.z);

            if (fArg2 == 0) fArg2 = this.mGridSize;



            // With no horizontal component the stepping values stay at zero, so f never exceeds
            // mGridSize and only the major axis advances.
            if (vDirDelta.x == 0 && vDirDelta.z == 0)
            {
                _Grid2DDA.iMajor = 0;
                _Grid2DDA.d = 0;
                _Grid2DDA.e = 0;
                _Grid2DDA.i = 0;
                _Grid2DDA.c = 0;
            }
            else if (vDirDelta.x > vDirDelta.z)
            {
                _Grid2DDA.iMajor = 0;
                float fArg = vDirDelta.z / vDirDelta.x;
                _Grid2DDA.d = fArg2;
                _Grid2DDA.e = this.mGridSize - fArg2;
                _Grid2DDA.i = fArg * this.mGridSize;
                _Grid2DDA.c = fArg * fArg1;
            }
            else
            {
                _Grid2DDA.iMajor = 1;
                float fArg = vDirDelta.x / vDirDelta.z;
                _Grid2DDA.d = fArg1;
                _Grid2DDA.e = this.mGridSize - fArg1;
                _Grid2DDA.i = fArg * this.mGridSize;
                _Grid2DDA.c = fArg * fArg2;
            }
            return true;
        }

        internal bool RayTraceInGridArea(Rect rcGridArea)
        {

            Rect rcGrid = rcGridArea;
            if (!InitGrid2DDA(ref rcGrid))
            {
                return false;
            }


            int nX = _Grid2DDA.vStart[0];
            int nZ = _Grid2DDA.vStart[1];
            int sx = _Grid2DDA.s[0];
            int sz = _Grid2DDA.s[1];

            // Cell coordinates are offset by the clamped rect's origin before testing;
            // RayTraceInGrid rejects any cell outside the block.
            if (RayTraceInGrid((int)rcGrid.xMin + nX, (int)rcGrid.yMin + nZ))
                return true;


            // Entry and exit fall in the same cell, which has already been tested.
            if (_Grid2DDA.aSteps[0] == 1 && _Grid2DDA.aSteps[1] == 1)
            {
                return false;
            }

            if (_Grid2DDA.iMajor == 0)  //x is Major
            {
                // Example with cell size 1, slope 0.5 and 0.3 to the first z line: f starts at
                // 0.7, after one x step reaches 1.2, so the row changes and f drops to 0.2.
                float f = _Grid2DDA.e;

                int xcount = 1;
                int zcount = 1;
                while (xcount < _Grid2DDA.aSteps[0] || zcount < _Grid2DDA.aSteps[1])
                {
                    // Once the major axis has run out of cells, the remaining minor-axis cells are
                    // walked in a straight line.
                    if (xcount == _Grid2DDA.aSteps[0])
                    {
                        for (; zcount < _Grid2DDA.aSteps[1]; zcount++)
                        {
                            nZ += sz;
                            if (RayTraceInGrid((int)rcGrid.xMin + nX, (int)rcGrid.yMin + nZ)) return true;
                        }
                        return false;
                    }

                    //边界
                    bool bChange = false;
                    f += _Grid2DDA.i;
                    if (f > mGridSize)
                    {
                        nZ += sz;
                        f -= mGridSize;
                        bChange = true;
                        zcount++;
                    }



                    if (xcount < _Grid2DDA.aSteps[0])
                    {
                        nX += sx;
                        xcount++;

                        // When both axes change in one step the ray crosses a corner region; c > d
                        // means the minor line was crossed first, so the cell at the old x and new
                        // z is tested, otherwise the one at the new x and old z.
                        if (bChange)
                        {
                            if (_Grid2DDA.c > _Grid2DDA.d)
                            {
                                if (RayTraceInGrid((int)rcGrid.xMin + nX - sx, (int)rcGrid.yMin + nZ))
                                    return true;
                            }
                            else if (RayTraceInGrid((int)rcGrid.xMin + nX, (int)rcGrid.yMin + nZ - sz))
                                return true;
                        }

                    }

                    if (RayTraceInGrid((int)rcGrid.xMin + nX, (int)rcGrid.yMin + nZ))
                        return true;

                    // d becomes the minor distance left to the next line for the following
                    // comparison; c is not refreshed.
                    _Grid2DDA.d = mGridSize - f;

                }//while
            }
            else
            {
                float f = _Grid2DDA.e;

                int xcount = 1;
                int zcount = 1;
                while (xcount < _Grid2DDA.aSteps[0] || zcount < _Grid2DDA.aSteps[1])
                {
                    // Same walk as the x-major branch with the axes swapped.
                    if (zcount == _Grid2DDA.aSteps[1])
                    {
                        for (; xcount < _Grid2DDA.aSteps[0]; xcount++)
                        {
                            nX += sx;
                            if (RayTraceInGrid((int)rcGrid.xMin + nX, (int)rcGrid.yMin + nZ))
                                return true;
                        }
                        return false;
                    }

                    bool bChange = false;
                    f += _Grid2DDA.i;
                    if (f > mGridSize)
                    {
                        nX += sx;
                        f -= mGridSize;
                        bChange = true;
                        xcount++;
                    }

                    if (zcount < _Grid2DDA.aSteps[1])
                    {
                        nZ += sz;
                        zcount++;

                        if (bChange)
                        {
                            if (_Grid2DDA.c > _Grid2DDA.d)
                            {
                                if (RayTraceInGrid((int)rcGrid.xMin + nX, (int)rcGrid.yMin + nZ - sz))
                                    return true;
                            }
                            else if (RayTraceInGrid((int)rcGrid.xMin + nX - sx, (int)rcGrid.yMin + nZ))
                                return true;
                        }

                    }

                    if (RayTraceInGrid((int)rcGrid.xMin + nX, (int)rcGrid.yMin + nZ))
                        return true;

                    _Grid2DDA.d = mGridSize - f;

                }
            }

            return false;
        }


        //vStart是世界的射线起点
        bool RayTraceInGrid(int nx, int nz)
        {
            // Cells outside 0..mBlockGrid-1 have no corner data and never hit.
            if (nx < 0 || nx >= mBlockGrid || nz < 0 || nz >= mBlockGrid)
                return false;

            vHit = Vector3.zero;
            // Expansion factor relative to edge length: a cell size of 2 pushes each corner
            // outward by 0.0005 of its edges.
            fEpsilon = 0.001f * _InvBlockSize;
            fFraction = 0;


            // find the four vertex in the grid
            int gridXY = (mBlockGrid + 1);
            //右上
            mGridRayIndices[0] = nz * gridXY + nx;
            // The two triangles share the diagonal from (nx, nz) to (nx+1, nz+1) and together
            // cover the whole cell.
            mGridRayIndices[1] = nz * gridXY + nx + 1;
            mGridRayIndices[2] = (nz + 1) * gridXY + nx + 1;
            //左下
            mGridRayIndices[3] = nz * gridXY + nx;
            mGridRayIndices[4] = (nz + 1) * gridXY + nx + 1;
            mGridRayIndices[5] = (nz + 1) * gridXY + nx;

            int i;
            for (i = 0; i < 6; i++)
            {
                vCorner[i].Set(0, 0, 0);

                GetPosByIndex(mGridRayIndices[i], ref vCorner[i]);
            }


            Vector3 vEdgeA = vCorner[1] - vCorner[0];
            Vector3 vEdgeB = vCorner[2] - vCorner[0];

            // expand the triangle
            vCorner[0] -= (vEdgeA + vEdgeB) * fEpsilon;
            vCorner[1] += vEdgeA * fEpsilon;
            vCorner[2] += vEdgeB * fEpsilon;

            // first triangle
            if (UECollisionUtil.RayToTriangle(_RayTraceInfo.vStart, _RayTraceInfo.vDelta, vCorner[0], vCorner[1], vCorner[2],out vHit,false, out fFraction))
            {
                // Only the fraction and the face normal are written back; the hit point stays in
                // vHit, and the second triangle is not tested once the first hits.
                _RayTraceInfo.fFraction = fFraction;

                // Edges taken before expansion, so the normal reflects the real triangle; its
                // direction follows the corner winding.
                _RayTraceInfo.vNormal = Vector3.Cross(vEdgeA, vEdgeB);
                _RayTraceInfo.vNormal.Normalize();

                return true;
            }

            vEdgeA = vCorner[4] - vCorner[3];
            vEdgeB = vCorner[5] - vCorner[3];

            // expand the triangle
            vCorner[3] -= (vEdgeA + vEdgeB) * fEpsilon;
            vCorner[4] += vEdgeA * fEpsilon;
            vCorner[5] += vEdgeB * fEpsilon;

            // second triangle
            if (UECollisionUtil.RayToTriangle(_RayTraceInfo.vStart, _RayTraceInfo.vDelta, vCorner[3], vCorner[4], vCorner[5], out vHit, false, out fFraction))
            {
                _RayTraceInfo.fFraction = fFraction;

                _RayTraceInfo.vNormal = Vector3.Cross(vEdgeA, vEdgeB);
                _RayTraceInfo.vNormal.Normalize();
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Groups a list of CDBrush objects with one AABB that RebuildAABB recomputes by clearing it
    /// and merging each brush's BoundAABB; a null list leaves the current AABB untouched.
    /// </summary>
    public class UECDBrushCell
    {
        public UECDBrushCell()
        {

        }

        public AABB AABB { get; set; }
        public List<CDBrush> LstCDBrush { get; set; }

        public bool Used { get; set; }

        public void RebuildAABB()
        {
            if (null == this.LstCDBrush)
            {
                return;
            }

            this.AABB.Clear();
            for (int i = 0; i < this.LstCDBrush.Count; i++)
            {
                CDBrush cdbrush = this.LstCDBrush[i];
                this.AABB.Merge(cdbrush.BoundAABB);
            }
        }
    }
}
