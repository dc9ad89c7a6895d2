/*
 * Keeps a regular grid of collision heights for the terrain, stored row by row with row 0 at the
 * terrain's top edge (largest z) and columns growing with x. The grid is filled either by sampling
 * the parent UETerrain one vertex at a time in InitByTerrain or by reading a binary stream in
 * Load; UnLoad empties it, and IsLoaded gates every query. GetPosHeight interpolates a height and
 * normal on one of the two triangles of a cell, GetMapHeight returns a stored vertex height, and
 * SetPosHeight overwrites one vertex. The GetFacesOfArea overloads turn a rectangle of cells into
 * vertex and triangle-index buffers, and binary Save resamples the terrain before writing.
 */
using UnityEngine;
using System;
using System.Collections.Generic; //泛型的加载

namespace BelraVex
{
    //碰撞信息，跟渲染Mesh的分辨率可能不同，读取方式 和 Mesh一样
    public class UECollideHMap
    {
        //为了镜头的通过性，在每个点坐标上减去一定的高度
        public const float CollideDeltaH = 0.05f;
        /// <summary>
        /// Stored for any vertex whose terrain sample fails in InitByTerrain.
        /// </summary>
        public const float HEIGHT_MIN = 0.0f;
        public const float HEIGHT_MAX = 9999.0f;

        //地块索引x方向的数量,顶点要跟着加1 x 2 ,如果是2 * 2的话，顶点为3 * 3 
        protected int _NumTotalGridRow = 0;
        protected int _NumTotalGridCol = 0;
        /// <summary>
        /// Height lookups here do not use the block size; it is copied from the terrain or the
        /// stream and written back by both Save methods.
        /// </summary>
        protected float _BlockSize = 0.0f;
        //x方向x增加1,z方向z减少1
        protected float _GridSize = 0.0f;
        /// <summary>
        /// Cached reciprocal used by the center-based GetFacesOfArea overloads; GetPosHeight
        /// computes its own from GridSize instead.
        /// </summary>
        protected float _GridSizeInv = 0.0f;
        /// <summary>
        /// World x of column 0 and world z of row 0; InitByTerrain takes them from the terrain
        /// rectangle, while Load derives them by centring the grid on the world origin.
        /// </summary>
        protected float _LeftTopX = 0.0f;
        protected float _LeftTopZ = 0.0f;
        
        //有序序列;每一个渲染块包含灰度图数据大小(pixel * pixel)个
        protected List<float> _CollideHMap = new List<float>();
        /// <summary>
        /// Supplies the terrain config, rectangle, grid size and per-point sampling used by
        /// InitByTerrain, SetPosHeight and GetMapHeight.
        /// </summary>
        protected UETerrain mParent = null;

        public UECollideHMap(UETerrain parent)
        {
            mParent = parent;
        }

        public int NumTotalGridRow
        {
            get { return _NumTotalGridRow; }
            set { _NumTotalGridRow = value; }
        }

        public int NumTotalGridCol
        {
            get { return _NumTotalGridCol; }
            set { _NumTotalGridCol = value; }
        }

        public float BlockSize
        {
            get { return _BlockSize; }
            set { _BlockSize = value; }
        }

        public float GridSize
        {
            get { return _GridSize; }
            set { _GridSize = value; }
        }

        public float GridSizeInv
        {
            get { return _GridSizeInv; }
            set { _GridSizeInv = value; }
        }

        public List<float> HeightMap
        {
            get { return _CollideHMap; }
        }

        /// <summary>
        /// An empty list counts as not loaded, so every query returns its fallback (0, an up normal
        /// or false) after UnLoad or before any build.
        /// </summary>
        public bool IsLoaded()
        {
            return _CollideHMap.Count > 0;
        }

        public int GetRowVertNum()
        {
            return (_NumTotalGridRow + 1);
        }

        public int GetColVertNum()
        {
            return (_NumTotalGridCol + 1);
        }

        /// <summary>
        /// Rebuilds the whole grid from the parent terrain: header values come from a fresh terrain
        /// config, then one height is sampled per vertex in row-major order, so a 2 by 2 cell grid
        /// yields 9 entries.
        /// </summary>
        public void InitByTerrain()        
        {
            //初始化头部信息
            UETerrainConfig terrainCfg = mParent.CreateCurTerrainConfig();
            NumTotalGridRow = terrainCfg.TotalGridRow;
            NumTotalGridCol = terrainCfg.TotalGridCol;
            GridSize = terrainCfg.GridSize;
            GridSizeInv = 1.0f / this.GridSize;

            BlockSize = mParent.BlockSize;

            //需要先计算所有顶点的信息
            _LeftTopX = mParent.TerrainRect.xMin;
            _LeftTopZ = mParent.TerrainRect.yMax;

            // Clearing first makes a repeated call replace the grid instead of appending to it.
            _CollideHMap.Clear();

            //负数数据，每一个地块的顶点数量=地块索引数量+1
            for (int i = 0; i < GetRowVertNum(); i++)
            {
                for (int j = 0; j < GetColVertNum(); j++)
                {
                    // Row-major index; it equals the list count at this point because every vertex
                    // adds exactly one entry, whether its sample succeeds or fails.
                    int nIndex = i * GetColVertNum() + j;

                    // Column j lies j grid steps right of the left edge in x; row i lies i steps
                    // below the top edge in z.
                    float fX = GridSize * j + _LeftTopX;
                    float fZ = _LeftTopZ - i * GridSize;

                    Vector2 vPos = new Vector2(fX, fZ);

                    int nSectionIndex = 0;
                    int nBlockIndex = 0;
                    Vector3 vPosHeight = Vector3.zero;
                    if (false == mParent.GetTerrainPos(vPos, ref nSectionIndex, ref nBlockIndex, ref vPosHeight))
                    {
                        UELogMan.LogMsg("pos: " + vPos, LoggerFile.LF_DEFAULT);
                        // A failed sample stores HEIGHT_MIN so the row-major index still matches
                        // its position.
                        _CollideHMap.Add(HEIGHT_MIN);
                        continue;
                    }
                    _CollideHMap.Add(vPosHeight.y);
                }
            }
        }

        /// <summary>
        /// Writes a height into the vertex picked from pos using the parent's rectangle and grid
        /// size; an index outside the list is ignored without any message.
        /// </summary>
        public void SetPosHeight(Vector3 pos)
        {
            Rect terRect = mParent.TerrainRect;            
            // The offset is floored to whole world units before the division by the grid size, so
            // with xMin -64, x -60.7 and grid size 2, tx becomes floor(3 / 2) = 1.
            int tx = Mathf.FloorToInt(pos.x - terRect.xMin);
            tx = Mathf.FloorToInt(tx / mParent.GridSize);
            int tz = Mathf.FloorToInt(terRect.yMax - pos.z);
            tz = Mathf.FloorToInt(tz / mParent.GridSize);
            // The row stride is the terrain width in cells plus one, the vertex count per row.
            int index = Mathf.FloorToInt(tx + tz * (terRect.width / mParent.GridSize + 1));
            if (index >= 0 && index < HeightMap.Count)
            {
                HeightMap[index] = pos.y;
            }
        }

        /// <summary>
        /// Returns the height at pos by planar interpolation over the cell triangle containing it,
        /// and that triangle's normal through the out parameter; when not loaded or outside the
        /// grid it returns 0 with an up normal.
        /// </summary>
        public float GetPosHeight(Vector3 pos, out Vector3 normal)
        {
            normal = Vector3.up;
            if (!IsLoaded())
            {
                normal = Vector3.up;
                return 0.0f;
            }

            int nColVertNum = GetColVertNum();
            int nRowVertNum = GetRowVertNum();
            float gridSizeInv = 1.0f / GridSize; 
            float leftTopX = _LeftTopX;
            float leftTopZ = _LeftTopZ;
            // Position in cell units from the top-left origin: px grows with x, py grows as z
            // decreases; the integer part picks the cell and the fraction the spot inside it.
            float px = (pos.x - leftTopX) * gridSizeInv;
            float py = (leftTopZ - pos.z) * gridSizeInv;
            int nColIndex = (int)(px);
            int nRowIndex = (int)(py);
            float fracx = px - nColIndex;
            float fracy = py - nRowIndex;

            //越界错误
            if (nColIndex < 0 ||
                nRowIndex < 0 ||
                nColIndex >= nColVertNum ||
                nRowIndex >= nRowVertNum)
            {
                normal = Vector3.up;
                return 0.0f;
            }

            //获取对应位置到三角形三个顶点的矢量
            int nIndex = (nRowIndex * nColVertNum + nColIndex);

            //跨页读取 或 越界读取
            if (nIndex >= _CollideHMap.Count || 
                (nIndex + nColVertNum) >= _CollideHMap.Count || 
                (nIndex + nColVertNum + 1) >= _CollideHMap.Count)
            {
                normal = Vector3.up;
                return 0.0f;
            }

            // Corners used: nIndex is the cell's top-left vertex, nIndex + 1 its top-right, nIndex
            // + nColVertNum its bottom-left and nIndex + nColVertNum + 1 its bottom-right, where
            // bottom means the next row at lower z.
            Vector3 P0 = Vector3.zero;
            Vector3 P1 = Vector3.zero;
            // The diagonal from top-left to bottom-right splits the cell; fracx < fracy selects
            // the half holding the bottom-left corner, otherwise the half holding the top-right
            // corner.
            Vector3 P2 = Vector3.zero;

            //在右上三角
            if (fracx < fracy)
            {
                //clockwise
                P0.Set(leftTopX + GridSize * nColIndex, _CollideHMap[nIndex + nColVertNum], leftTopZ - GridSize * (nRowIndex + 1));
                P1.Set(leftTopX + GridSize * (nColIndex + 1), _CollideHMap[nIndex + nColVertNum + 1], leftTopZ - GridSize * (nRowIndex + 1));
                P2.Set(leftTopX + GridSize * nColIndex, _CollideHMap[nIndex], leftTopZ - GridSize * nRowIndex);
                // P0 is the bottom-left corner, so the distance toward P2 (top-left) is 1 - fracy;
                // fracx 0.2 and fracy 0.6 give P0.y + 0.2 × (P1.y - P0.y) + 0.4 × (P2.y - P0.y).
                fracy = 1 - fracy;
                normal = Vector3.Cross(P1 - P2, P0 - P2);
                normal.Normalize();
            }
            else//在左下三角 
            {
                P0.Set(leftTopX + GridSize * (nColIndex + 1), _CollideHMap[nIndex + 1], leftTopZ - GridSize * nRowIndex);
                P1.Set(leftTopX + GridSize * nColIndex, _CollideHMap[nIndex], leftTopZ - GridSize * nRowIndex);
                P2.Set(leftTopX + GridSize * (nColIndex + 1), _CollideHMap[nIndex + nColVertNum + 1], leftTopZ - GridSize * (nRowIndex + 1));
                // P0 is the top-right corner and P1 lies left of it, so the distance toward P1 is
                // 1 - fracx while fracy already measures the step toward P2; fracx 0.7 and fracy
                // 0.3 give weights 0.3 and 0.3.
                fracx = 1 - fracx;
                normal = Vector3.Cross(P0 - P1, P2 - P1);
                normal.Normalize();
            }
            //线性插值出高度值
            return (P0.y + (P1.y - P0.y) * (fracx) + (P2.y - P0.y) * (fracy));
        }

        /// <summary>
        /// Returns the stored height of the top-left vertex of the cell containing (x, z) without
        /// interpolation, or 0 when not loaded or when the index falls outside the list.
        /// </summary>
        public float GetMapHeight(float x, float z)
        {
            if (!IsLoaded())
            {
                return 0.0f;
            }
            // Unlike GetPosHeight, the origin here comes from the parent's rectangle rather than
            // the stored corner fields.
            Rect terrainRect = mParent.TerrainRect;
            // Dividing in floating point before truncating keeps a fractional GridSize such as
            // 0.5 valid.
            int col = (int)((x - terrainRect.xMin) / GridSize);
            int row = (int)((terrainRect.yMax - z) / GridSize);
            int pixelIndex = (int)(row * GetColVertNum() + col);
            if (pixelIndex < 0 || pixelIndex >= _CollideHMap.Count)
            {
                return 0;
            }
            return _CollideHMap[pixelIndex];
        }

        /// <summary>
        /// Builds a rectangle numgridH cells wide and numgridV tall around the cell under center
        /// and forwards it to the array overload; center in cell (10, 7) with 4 by 3 cells spans
        /// columns 8 to 12 and rows 6 to 9.
        /// </summary>
        public bool GetFacesOfArea(Vector3 center, int numgridH, int numgridV, ref Vector3[] vertbuf, ref int[] idxbuf)
        {
            if (false == this.IsLoaded())
            {
                return false;
            }

            Rect rcGridArea = new Rect();
            rcGridArea.xMin = (int)((center.x - _LeftTopX) * _GridSizeInv) - (numgridH >> 1);
            rcGridArea.yMin = (int)((_LeftTopZ - center.z) * _GridSizeInv) - (numgridV >> 1);
            rcGridArea.xMax = rcGridArea.xMin + numgridH;
            rcGridArea.yMax = rcGridArea.yMin + numgridV;

            return GetFacesOfArea(rcGridArea, vertbuf, idxbuf);
        }

       /// <summary>
       /// Resets idxbuf to numgridH × numgridV × 6 zeros, two triangles of three indices per cell,
       /// because the Rect overload assigns through the indexer and needs the slots to exist; when
       /// clamping shrinks the area, the unwritten tail stays zero.
       /// </summary>
       public bool GetFacesOfArea(Vector3 center, int numgridH, int numgridV, ref Vector3[] vertbuf, ref List<int> idxbuf)
        {
            if (false == this.IsLoaded())
            {
                return false;
            }

            idxbuf.Clear();
            int idxCount = (numgridH * numgridV * 2 * 3);
            for (int i = 0; i < idxCount; i++)
            {
                idxbuf.Add(0);
            }

            Rect rcGridArea = new Rect();
            rcGridArea.xMin = (int)((center.x - _LeftTopX) * _GridSizeInv) - (numgridH >> 1);
            rcGridArea.yMin = (int)((_LeftTopZ - center.z) * _GridSizeInv) - (numgridV >> 1);
            rcGridArea.xMax = rcGridArea.xMin + numgridH;
            rcGridArea.yMax = rcGridArea.yMin + numgridV;

            return GetFacesOfArea(rcGridArea, vertbuf, ref idxbuf);
        }
        


        /// <summary>
        /// Clamps rcGridArea to the grid, then walks its vertices row by row, writing each position
        /// into vertbuf and six indices per cell into idxbuf; after clamping, idxbuf needs width ×
        /// height × 6 entries.
        /// </summary>
        public bool GetFacesOfArea(Rect rcGridArea, Vector3[] vertbuf, int[] idxbuf)
        {
            if (false == this.IsLoaded())
            {
                return false;
            }

            // Clamping to the cell counts keeps the vertex reads inside the grid, since vertex
            // indices run from 0 to the cell count.
            Rect rcAreaEdge = rcGridArea;

            //处理边界
            rcAreaEdge.xMin = Mathf.Clamp(rcAreaEdge.xMin, 0, NumTotalGridCol);
            rcAreaEdge.xMax = Mathf.Clamp(rcAreaEdge.xMax, 0, NumTotalGridCol);
            rcAreaEdge.yMin = Mathf.Clamp(rcAreaEdge.yMin, 0, NumTotalGridRow);
            rcAreaEdge.yMax = Mathf.Clamp(rcAreaEdge.yMax, 0, NumTotalGridRow);

            // Only a rectangle collapsed in both directions is rejected; a zero-width or
            // zero-height strip still writes one line of vertices and no indices.
            if(rcAreaEdge.height == 0.0f && rcAreaEdge.width == 0.0f)
            {
                return false;
            }

            int vertIndex = 0;
            int idxIndex = 0;
            // Vertices per row of the clamped area, the step from a vertex to the one below it;
            // for a 2 by 2 area it is 3, so cell (0, 0) gets triangles 0, 1, 4 and 0, 4, 3.
            int rowNum = (int)(rcAreaEdge.width + 1);

            for (int z = (int)rcAreaEdge.yMin; z <= rcAreaEdge.yMax; ++z)
            {
                for (int x = (int)rcAreaEdge.xMin; x <= rcAreaEdge.xMax; ++x)
                {
                    // Vertices past the end of vertbuf are skipped but still counted, so the
                    // indices keep the numbering of a full (width + 1) × (height + 1) buffer.
                    if (vertIndex < vertbuf.Length)
                    {
                        //set vertex
                        vertbuf[vertIndex].Set(
                            _LeftTopX + _GridSize * x,
                            _CollideHMap[z * GetColVertNum() + x],
                            _LeftTopZ - _GridSize * z);

                    }
                    
                    // The last row and column of vertices only close cells begun earlier, so no
                    // cell starts there.
                    if (z < rcAreaEdge.yMax && x < rcAreaEdge.xMax)
                    {
                        int start = vertIndex;
                        idxbuf[idxIndex] = start;
                        idxbuf[idxIndex + 1] = (start + 1);
                        idxbuf[idxIndex + 2] = (start + 1 + rowNum);
                        idxbuf[idxIndex + 3] = idxbuf[idxIndex];
                        idxbuf[idxIndex + 4] = idxbuf[idxIndex + 2];
                        idxbuf[idxIndex + 5] = (start + rowNum);
                        idxIndex += 6;
                    }

                    vertIndex++;
                }
            }
          
            return true;
        }

        /// <summary>
        /// Same walk as the array overload, but idxbuf must already hold enough elements because
        /// entries are assigned by index, not appended.
        /// </summary>
        public bool GetFacesOfArea(Rect rcGridArea, Vector3[] vertbuf, ref List<int> idxbuf)
        {
            if (false == this.IsLoaded())
            {
                return false;
            }
            
            Rect rcAreaEdge = rcGridArea;

            //处理边界
            rcAreaEdge.xMin = Mathf.Clamp(rcAreaEdge.xMin, 0, NumTotalGridCol);
            rcAreaEdge.xMax = Mathf.Clamp(rcAreaEdge.xMax, 0, NumTotalGridCol);
            rcAreaEdge.yMin = Mathf.Clamp(rcAreaEdge.yMin, 0, NumTotalGridRow);
            rcAreaEdge.yMax = Mathf.Clamp(rcAreaEdge.yMax, 0, NumTotalGridRow);

            if (rcAreaEdge.height == 0.0f && rcAreaEdge.width == 0.0f)
            {
                return false;
            }

            int vertIndex = 0;
            int idxIndex = 0;
            int rowNum = (int)(rcAreaEdge.width + 1);

            for (int z = (int)rcAreaEdge.yMin; z <= rcAreaEdge.yMax; ++z)
            {
                for (int x = (int)rcAreaEdge.xMin; x <= rcAreaEdge.xMax; ++x)
                {
                    if (vertIndex < vertbuf.Length)
                    {
                        //set vertex
                        vertbuf[vertIndex].Set(
                            _LeftTopX + _GridSize * x,
                            _CollideHMap[z * GetColVertNum() + x],
                            _LeftTopZ - _GridSize * z);

                    }

                    if (z < rcAreaEdge.yMax && x < rcAreaEdge.xMax)
                    {
                        int start = vertIndex;
                        idxbuf[idxIndex] = start;
                        idxbuf[idxIndex + 1] = (start + 1);
                        idxbuf[idxIndex + 2] = (start + 1 + rowNum);
                        idxbuf[idxIndex + 3] = idxbuf[idxIndex];
                        idxbuf[idxIndex + 4] = idxbuf[idxIndex + 2];
                        idxbuf[idxIndex + 5] = (start + rowNum);
                        idxIndex += 6;
                    }

                    vertIndex++;
                }
            }

            return true;
        }

        /// <summary>
        /// Resets every header value and empties the list, so IsLoaded reports false until the next
        /// InitByTerrain or Load.
        /// </summary>
        public void UnLoad()
        {
            NumTotalGridRow = 0;
            NumTotalGridCol = 0;
            BlockSize = 0.0f;
            GridSize = 0.0f;
            GridSizeInv = 0.0f;
            _LeftTopX = 0.0f;
            _LeftTopZ = 0.0f;
            _CollideHMap.Clear();
        }

        /// <summary>
        /// Reads the layout written by the binary Save: a UInt32 flag, Int32 rows and columns,
        /// Single block and grid sizes, an Int32 count and that many Single heights.
        /// </summary>
        public bool Load(UEBinaryFile fs, uint version)
        {
            if (fs == null || fs.Reader == null)
            {
                return false;                
            }

            // The flag is read so the stream moves past it.
            uint Flag = fs.Reader.ReadUInt32();
            NumTotalGridRow = fs.Reader.ReadInt32();
            NumTotalGridCol = fs.Reader.ReadInt32();

            BlockSize = fs.Reader.ReadSingle();
            GridSize = fs.Reader.ReadSingle();
            GridSizeInv = 1.0f /  GridSize;
            // With 4 columns and 4 rows of grid size 2 this gives a left edge of -4 and a top edge
            // of 4, a grid centred on the world origin.
            _LeftTopX = (0 - NumTotalGridCol * GridSize / 2);
            _LeftTopZ = (NumTotalGridRow * GridSize / 2);

            _CollideHMap.Clear();
            // The list length follows the count stored in the stream.
            int nCount = fs.Reader.ReadInt32();

            for (int i = 0; i < nCount; i++)
            {
                _CollideHMap.Add(fs.Reader.ReadSingle());
            }
            return true;
        }

        /// <summary>
        /// Resamples the terrain, then writes the fields in the order Load reads them; heights are
        /// written lowered by CollideDeltaH while the list in memory keeps the sampled values.
        /// </summary>
        public bool Save(UEBinaryFile fs)
        {
            if (fs == null || fs.Writer == null)
            {
                return false;
            }

            // Because the grid is rebuilt here, heights changed through SetPosHeight or read by
            // Load are replaced, and values read by Load are not lowered a second time.
            InitByTerrain();

            fs.Writer.Write((UInt32)1);
            fs.Writer.Write(NumTotalGridRow);
            fs.Writer.Write(NumTotalGridCol);
            fs.Writer.Write(BlockSize);
            fs.Writer.Write(GridSize);
            fs.Writer.Write(_CollideHMap.Count);

            for (int i = 0; i < _CollideHMap.Count; i++)
            {
                fs.Writer.Write(_CollideHMap[i] - CollideDeltaH);
            }
            return true;
        }


        /// <summary>
        /// Writes the same header fields one per line, then the count and each height as the list
        /// holds it, without resampling and without subtracting CollideDeltaH.
        /// </summary>
        public bool Save(UETextFile fs)
        {
            if (fs == null || fs.Writer == null)
            {
                return false;
            }
            fs.Writer.Write((UInt32)1);
            fs.Writer.Write("\n");
            fs.Writer.Write(NumTotalGridRow);
            fs.Writer.Write("\n");
            fs.Writer.Write(NumTotalGridCol);
            fs.Writer.Write("\n");
            fs.Writer.Write(_BlockSize);
            fs.Writer.Write("\n");
            fs.Writer.Write(GridSize);
            fs.Writer.Write("\n");

            fs.Writer.Write(_CollideHMap.Count);
            fs.Writer.Write("\n");
            for (int i = 0; i < _CollideHMap.Count; i++)
            {
                fs.Writer.Write(_CollideHMap[i]);
                fs.Writer.Write("\n");
            }

            return true;
        }
    }
}
