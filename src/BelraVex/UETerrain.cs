/*
 * Builds a height-field terrain on the XZ plane, centred on the origin and split into square
 * blocks, from a collision height map read from a binary file. Load(file) reads the map, sizes the
 * block grid and fills one vertex cache per block. Query methods then map world XZ positions to
 * block indices, with row 0 on the max-z edge, and to grid vertices. Mesh and outline helpers
 * sample heights over a square around a point, and debug helpers draw the height grid as lines.
 * Ray tracing clips a segment to the terrain box, walks the blocks it crosses with a 2D DDA held
 * in instance fields, and hands each block test to that block's cache, so one instance runs one
 * trace at a time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    public class UETerrain
    {
        /// <summary>
        /// Scratch state for the block walk: InitBlock2DDA fills it and RayTraceInBlocks reads it,
        /// and RayTraceInBlocks also rewrites its d field, so each trace sets it up again.
        /// </summary>
        protected UETwoDDDA _Block2DDA = new UETwoDDDA();
        /// <summary>
        /// Width runs along world x and length along world z; Load(file) gets both from the collide
        /// map's column and row counts times its grid size.
        /// </summary>
        protected float mTerrainWidth;
        protected float mTerrainLength;
        protected float mBlockSize;
        protected float mGridSize;
        /// <summary>
        /// Block rows along z and columns along x are floored, so a strip narrower than one block
        /// at the far edges gets no block.
        /// </summary>
        protected uint mBlockZNum;
        protected uint mBlockXNum;
        /// <summary>
        /// Grid cells per block side, floor(mBlockSize / mGridSize); it is passed to every block's
        /// Init.
        /// </summary>
        protected uint mBlockGrid;
        /// <summary>
        /// World bounds centred on the origin; the rect's x is world x and its y holds world z, so
        /// yMax is the max-z edge where block row 0 starts.
        /// </summary>
        protected Rect mRcTerrain;
        /// <summary>
        /// Area in block units: width is the column count and height the row count, and the ray
        /// walk clamps and bounds-checks against it.
        /// </summary>
        protected Rect mRcArea;
        /// <summary>
        /// Block caches keyed by column + row * mBlockXNum; the dictionary is created in
        /// Load(float...), so a lookup made before that fails on null.
        /// </summary>
        protected Dictionary<int, UEBlockCacheData> mBlockDic;    
        /// <summary>
        /// Created in the constructor with this terrain as its owner and filled by Load(file); its
        /// row, column, grid and block sizes drive the other fields.
        /// </summary>
        protected UECollideHMap _CollideMap;

        /// <summary>
        /// Set only after Load(file) has filled every block, and cleared first in UnLoad.
        /// </summary>
        protected bool _IsLoaded = false;

        public UETerrain()
        {
            _CollideMap = new UECollideHMap(this);
        }

        /// <summary>
        /// Rect in grid-cell units covering a whole block, 0 to mBlockGrid on both axes; every
        /// block ray test gets this full area.
        /// </summary>
        protected Rect _BlockRect;

        /// <summary>
        /// Box used to clip rays: x and z come from mRcTerrain, and y runs from -9999 to 9999.
        /// </summary>
        protected Vector3 _TerrainMins;
        protected Vector3 _TerrainMaxs;

        private GameObject _DebugMesh;
        /// <summary>
        /// Pool of line renderers for the collider debug view; Update drives them each frame and
        /// DebugDestroyColliderLine empties the pool.
        /// </summary>
        protected List<UEDebugMeshRender> _LineData = new List<UEDebugMeshRender>();
        public UETerrainDebugParam _DebugParam = null;

        public UETerrainDebugParam DebugParam
        {
            get 
            {
                // Created on first read so the getter never returns null; if the setter stores
                // null, the next read makes a fresh default.
                if (_DebugParam == null)
                {
                    _DebugParam = new UETerrainDebugParam();
                }
                return _DebugParam; 
            }
            set 
            { 
                _DebugParam = value; 
            }
        }

        public float BlockSize
        {
            get { return mBlockSize; }
        }
        public uint BlockGrid
        {
            get { return mBlockGrid; }
        }
        public float GridSize
        {
            get { return mGridSize; }
        }
        public Rect TerrainRect
        {
            get { return mRcTerrain; }
        }

        public uint BlockXNum
        {
            get { return mBlockXNum; }
        }
        public uint BlockZNum
        {
            get { return mBlockZNum; }
        }
        public UECollideHMap CollideHMap
        {
            get { return _CollideMap; }
        }
        
        internal UETerrainRaytrace TerrainRayTrace
        {
            get {
                // Returns the same shared object that RayTraceTerrain overwrites on every call.
                return _RayTraceInfo;
            }
        }
        /// <summary>
        /// Returns false on a null file or a failed collide map load, before any block is built.
        /// </summary>
        public bool Load(UEBinaryFile file)
        {
            if (file == null)
            {
                return false;
            }
    		if( false == _CollideMap.Load(file, 1) )
    			return false;

            // Rows run along z and columns along x. For example, 256 rows at grid size 2 give a
            // length of 512.
            float terrainlength = _CollideMap.NumTotalGridRow * _CollideMap.GridSize;
            float terrainwidth = _CollideMap.NumTotalGridCol * _CollideMap.GridSize;
            
            // Sizes the block grid and replaces mBlockDic with an empty dictionary before the
            // blocks below are filled.
            Load(terrainwidth, terrainlength, _CollideMap.BlockSize, _CollideMap.GridSize);

            // Blocks are visited row by row from the max-z edge: bindex is the row and bindey the
            // column, the same layout GetBlockOffset decodes.
            for (int bindex = 0; bindex < mBlockZNum; bindex++)
            {
                for (int bindey = 0; bindey < mBlockXNum; bindey++)
                {
                    int blockindex = bindey + bindex * (int)mBlockXNum;
                    UEBlockCacheData blockdata = CreateBlockData(blockindex);
                    // Within a block, vertices run in rows from BlockRect.yMax downward and left
                    // to right in each row, so vertex 0 is the max-z, min-x corner. Edge vertices
                    // are shared with neighbouring blocks and stored in each of them.
                    for (int rowindex = 0; rowindex < blockdata.BlockGrid + 1; rowindex++)
                    {
                        for (int lineindex = 0; lineindex < blockdata.BlockGrid + 1; lineindex++)
                        {
                            int vertindex = lineindex + rowindex * (blockdata.BlockGrid + 1);
                            float mapz = blockdata.BlockRect.yMax - (rowindex * mGridSize);
                            float mapx = blockdata.BlockRect.xMin + (lineindex * mGridSize);
                            // Each vertex height is sampled from the collide map at its world x
                            // and z.
                            float mapy = _CollideMap.GetMapHeight(mapx, mapz);
                            blockdata.SetHeight(vertindex, new Vector3(mapx, mapy, mapz));
                        }
                    }
                }
            }
            
            _IsLoaded = true;

            return true;
        }
        
        /// <summary>
        /// Sets sizes and derived rects only. It starts with an empty mBlockDic, so blocks from an
        /// earlier load are dropped and must be rebuilt through CreateBlockData.
        /// </summary>
        public void Load( float terrainwidth, float terrainlength, float blocksize, float gridsize )
        {
            mTerrainWidth = terrainwidth;
            mTerrainLength = terrainlength;
            mBlockSize = blocksize;
            mGridSize = gridsize;

            // Example: width 512, length 384, block size 64 and grid size 2 give 8 columns, 6 rows
            // and 32 cells per block side.
            mBlockXNum = (uint)Mathf.FloorToInt(mTerrainWidth / mBlockSize);
            mBlockZNum = (uint)Mathf.FloorToInt(mTerrainLength / mBlockSize);
            mBlockGrid = (uint)Mathf.FloorToInt(mBlockSize / mGridSize);

            mRcTerrain = new Rect();
            // Centring on the origin makes that example span x -256..256 and z -192..192.
            mRcTerrain.min = new Vector2(-mTerrainWidth / 2, -mTerrainLength / 2);
            mRcTerrain.max = new Vector2(mTerrainWidth / 2, mTerrainLength / 2);

            mRcArea = new Rect(0, 0, mBlockXNum, mBlockZNum);

            mBlockDic = new Dictionary<int, UEBlockCacheData>();

            _BlockRect = new Rect();
            _BlockRect.xMin = 0;
            _BlockRect.xMax = mBlockGrid;
            _BlockRect.yMin = 0;
            _BlockRect.yMax = mBlockGrid;

            _TerrainMins = new Vector3(mRcTerrain.xMin, -9999f, mRcTerrain.yMin);
            _TerrainMaxs = new Vector3(mRcTerrain.xMax, 9999f, mRcTerrain.yMax);
        }

        /// <summary>
        /// Clears the loaded flag, unloads the collide map, empties the block caches and removes
        /// the debug lines and debug mesh object. The null check covers a call made before any
        /// Load.
        /// </summary>
        public void UnLoad()
        {
            _IsLoaded = false;
            this._CollideMap.UnLoad();

            if (mBlockDic != null)
            {
                mBlockDic.Clear();
            }

            DebugDestroyColliderLine();

            if (null != _DebugMesh)
            {
                UEGameObjectUtil.Destroy( _DebugMesh );
            }
        }

        /// <summary>
        /// Rebuilds the row and column counts from the current bounds, reversing the sizing done in
        /// Load(file).
        /// </summary>
        public UETerrainConfig CreateCurTerrainConfig()
        {
            UETerrainConfig config = new UETerrainConfig();
            config.TotalGridRow = Mathf.FloorToInt(mRcTerrain.size.y / mGridSize);
            config.TotalGridCol = Mathf.FloorToInt(mRcTerrain.size.x / mGridSize);
            config.GridSize = mGridSize;
            config.BlockSize = mBlockSize;

            return config;
        }

        public uint GetBlockCount()
        {
            return mBlockXNum * mBlockZNum;
        }

        /// <summary>
        /// The column is index % mBlockXNum and the row is index / mBlockXNum; the result is the
        /// block's min-x, min-z corner, with row 0 against the max-z edge. Example: 8 columns,
        /// block size 64 and a 512 by 512 terrain give, for index 10, column 2 and row 1, so x =
        /// 128 - 256 = -128 and y = 256 - 128 = 128.
        /// </summary>
        public Vector2 GetBlockOffset(int index)
        {
            int indexy = (index % (int)mBlockXNum);
            int indexx = (index / (int)mBlockXNum);

            float x = indexy * mBlockSize - mTerrainWidth / 2;
            float y = mTerrainLength / 2 - (indexx + 1) * mBlockSize;

            return new Vector2(x, y);
        }
        /// <summary>
        /// Reuses the cached block for this index or adds a new one, then always calls Init with
        /// the block's world rect.
        /// </summary>
        public UEBlockCacheData CreateBlockData( int index )
        {
            UEBlockCacheData blockdata = null;
            if (!mBlockDic.TryGetValue(index, out blockdata))
            {
                blockdata = new UEBlockCacheData(index, this);
                mBlockDic[index] = blockdata;
            }

            Vector2 rectnor = GetBlockOffset(index);
            Rect rcblock = new Rect();
            rcblock.min = new Vector2(rectnor.x, rectnor.y);
            // Blocks are square, mBlockSize wide in both world x and z.
            rcblock.max = new Vector2(rectnor.x + mBlockSize, rectnor.y + mBlockSize );

            blockdata.Init(mGridSize, (int)mBlockGrid, rcblock );
            

            return blockdata;
        }

        /// <summary>
        /// Returns null for any index that CreateBlockData has not built.
        /// </summary>
        public UEBlockCacheData GetBlockData(int index)
        {
            UEBlockCacheData blockdata = null;
            mBlockDic.TryGetValue(index, out blockdata);
            return blockdata;
        }

        /// <summary>
        /// Collects grid points within radius of pos in the XZ plane, grouped under every block
        /// that contains each point. A point on a shared block edge appears under two block ids,
        /// and one on an interior corner under four.
        /// </summary>
        public Dictionary<int, List<Vector2>> GetSelectVertexDic( Vector3 pos, float radius )
        {
            // Step 1. Get select area
            Rect  rcselect = new Rect();
            rcselect.xMin = pos.x - radius;
            rcselect.xMax = pos.x + radius;
            rcselect.yMin = pos.z - radius;
            rcselect.yMax = pos.z + radius;

            // The square is 2 * radius wide, so floor(2r / grid) + 1 sample columns and rows are
            // scanned, starting from the grid line at or below its min corner.
            int gridrow = Mathf.FloorToInt((rcselect.xMax - rcselect.xMin) / mGridSize);
            int gridline = Mathf.FloorToInt((rcselect.yMax - rcselect.yMin) / mGridSize);

            Dictionary<int, List<Vector2>> retdic = new Dictionary<int, List<Vector2>>();
            List<int> blockids = new List<int>();
            int curblockid = -1;

            float starty = Mathf.FloorToInt(rcselect.yMin / mGridSize) * mGridSize;
            float startx = Mathf.FloorToInt(rcselect.xMin / mGridSize) * mGridSize;
            for (int lineindex = 0; lineindex <= gridline; ++lineindex )
            {
                for (int rowindex = 0; rowindex <= gridrow; ++rowindex )
                {
                    // Sample coordinates are floored to whole world units before the distance and
                    // block tests.
                    int x = Mathf.FloorToInt(startx + rowindex * mGridSize);
                    int z = Mathf.FloorToInt(starty + lineindex * mGridSize);

                    Vector3 tmpdpos = new Vector3( x, 0, z ) - new Vector3( pos.x, 0, pos.z );
                    float tmpdis = tmpdpos.magnitude;
                    // Circle test in XZ: points inside the square but outside the circle are
                    // dropped.
                    if( tmpdis > radius )
                        continue;

                    if (x > mRcTerrain.xMax || x < mRcTerrain.xMin || z > mRcTerrain.yMax || z < mRcTerrain.yMin)
                    {
                        continue;
                    }

                    // Offsets from the min-x edge and from the max-z edge, matching the column and
                    // row order of block indices.
                    int rangex = Mathf.FloorToInt(x - mRcTerrain.xMin);
                    int rangey = Mathf.FloorToInt(mRcTerrain.yMax - z);

                    int indexx = -1;
                    int middlex = -1;
                    int indexy = -1;
                    int middley = -1;
                    blockids.Clear();

                    // Integer division gives the column. A point exactly on an interior block edge
                    // also belongs to the column on its left (middlex). On the terrain edge it
                    // keeps a single block, so x == xMax maps to the last column rather than one
                    // past it. Example: block 64 and xMin -256 give, for x = -192, rangex 64,
                    // column 1 and middlex 0.
                    indexx = rangex / (int)mBlockSize;
                    if (rangex % mBlockSize == 0)
                    {
                        if (x != mRcTerrain.xMin && x != mRcTerrain.xMax)
                        {
                            middlex = indexx - 1;
                        }
                        else
                        {
                            indexx = indexx == 0 ? 0 : indexx - 1;
                        }
                    }
                    // Rows follow the same rule: an interior edge also adds the row on the max-z
                    // side (middley), and z == yMin is pulled back into the last row.
                    indexy = rangey / (int)mBlockSize;
                    if (rangey % mBlockSize == 0)
                    {
                        if (z != mRcTerrain.yMin && z != mRcTerrain.yMax)
                        {
                            middley = indexy - 1;
                        }
                        else
                        {
                            indexy = indexy == 0 ? 0 : indexy - 1;
                        }
                    }

                    curblockid = indexx + (int)mBlockXNum * indexy;
                    blockids.Add(curblockid);

                    if (middlex != -1)
                    {
                        curblockid = middlex + (int)mBlockXNum * indexy;
                        blockids.Add(curblockid);
                    }
                    if (middley != -1)
                    {
                        curblockid = indexx + (int)mBlockXNum * middley;
                        blockids.Add(curblockid);
                    }
                    // A point on an interior corner touches four blocks, so the diagonal block is
                    // added as well.
                    if ( middley != -1 && middlex != -1 )
                    {
                        curblockid = middlex + (int)mBlockXNum * middley;
                        blockids.Add( curblockid );
                    }

                    // The same world (x, z) pair is appended under every block it touches.
                    foreach (int key in blockids)
                    {
                        if (!retdic.ContainsKey(key))
                        {
                            List<Vector2> lstpos = new List<Vector2>();
                            lstpos.Add(new Vector2(x, z));
                            retdic[key] = lstpos;
                        }
                        else
                        {
                            retdic[key].Add(new Vector2(x, z));
                        }
                    }
                }
            }

            return retdic;
        }

        /// <summary>
        /// Maps a world XZ point (pos.y holds world z) to its block index, then asks that block's
        /// cache for the vertex index and position. Returns false when the index is out of range or
        /// the block has no cache.
        /// </summary>
        public bool GetTerrainPos( Vector2 pos, ref int blockindex, ref int vertindex, ref Vector3 vpos )
        {
            int rangex = Mathf.FloorToInt(pos.x - mRcTerrain.xMin);
            int rangey = Mathf.FloorToInt(mRcTerrain.yMax - pos.y);
            int indexx = rangex / (int)mBlockSize;
            int indexy = rangey / (int)mBlockSize;
            // A point on the max-x or min-z edge would floor to one past the last block, so it is
            // moved back into the last column or row.
            if (pos.x == mRcTerrain.xMax)
            {
                indexx--;
            }
            if (pos.y == mRcTerrain.yMin)
            {
                indexy--;
            }

            blockindex = indexx + (int)mBlockXNum * indexy;
            if (blockindex < 0 || blockindex >= (mBlockXNum * mBlockZNum))
            {
                return false;
            }

            UEBlockCacheData cachedata = GetBlockData(blockindex);
            if (cachedata == null)
            {
                return false;
            }
            return cachedata.GetVertPos(pos, ref vertindex, ref vpos);
        }

        /// <summary>
        /// Checks only the index range, not whether a cache exists for that block.
        /// </summary>
        public bool IsBlockValid( int index )
        {
            if (index < 0 || index >= (mBlockXNum * mBlockZNum))
            {
                return false;
            }

            return true;
        }

        public bool IsXPosValid( float x )
        {
            // Both ends are inclusive, so points on the terrain edges count as valid.
            if (x < mRcTerrain.xMin || x > mRcTerrain.xMax)
            {
                return false;
            }

            return true;
        }

        public bool IsZPosValid( float z )
        {
            if (z < mRcTerrain.yMin || z > mRcTerrain.yMax)
            {
                return false;
            }

            return true;
        }

        public bool IsTerrainPosValid( float x, float z)
        {
            if (x < mRcTerrain.xMin || x > mRcTerrain.xMax)
            {
                return false;
            }

            if (z < mRcTerrain.yMin || z > mRcTerrain.yMax)
            {
                return false;
            }

            return true;
        }

        public void Update()
        {
            // Forwards the per-frame update to every pooled debug line renderer.
            for (int index = 0; index < _LineData.Count; ++index )
            {
                _LineData[index].Update();
            }
        }

        public void DebugColliderLine( bool debug, Vector3 pos )
        {
            // With debug on, lines are rebuilt around pos only when pos has changed since the last
            // draw. With debug off, the lines are destroyed and the remembered position is set
            // back to zero.
            if (debug)
            {
                DebugDrawColliderLine(pos, DebugParam.Size);
            }
            else
            {
                DebugDestroyColliderLine();
                DebugParam._DebugOldPos = Vector3.zero;
            }
        }

        void DebugDestroyColliderLine(bool bdestroy = true)
        {
            // Passing false makes this a no-op; otherwise every renderer is destroyed and the pool
            // emptied, so the next draw creates new ones.
            if (!bdestroy)
            {
                return;
            }
            foreach (var data in _LineData)
            {
                data.Destroy();
            }
            _LineData.Clear();
        }

        void DebugDrawColliderLine(Vector3 pos, float size)
        {
            // Reads _DebugParam directly; its caller DebugColliderLine has already created it
            // through the DebugParam.Size access.
            if (pos.Equals(_DebugParam._DebugOldPos))
            {
                return;
            }
            _DebugParam._DebugOldPos = pos;

            DebugDestroyColliderLine();

            Rect rcselect = new Rect();
            rcselect.xMin = pos.x - size;
            rcselect.xMax = pos.x + size;
            rcselect.yMin = pos.z - size;
            rcselect.yMax = pos.z + size;

            // gridrow counts steps along x and gridcol counts steps along z across the 2 * size
            // square.
            int gridrow = Mathf.FloorToInt((rcselect.xMax - rcselect.xMin) / mGridSize);
            int gridcol = Mathf.FloorToInt((rcselect.yMax - rcselect.yMin) / mGridSize);

            int index = -1;

            float starty = Mathf.FloorToInt(rcselect.yMin / mGridSize) * mGridSize;
            float startx = Mathf.FloorToInt(rcselect.xMin / mGridSize) * mGridSize;

            int tmpindex = 0;
            // The first pass draws one polyline for each z value, running along x; the second pass
            // draws one for each x value, running along z.
            for (int lineindex = 0; lineindex <= gridcol; ++lineindex)
            {
                UEDebugMeshRender data = GetColTempData(tmpindex);
                for (int rowindex = 0; rowindex <= gridrow; ++rowindex)
                {
                    int x = Mathf.FloorToInt(startx + rowindex * mGridSize);
                    int z = Mathf.FloorToInt(starty + lineindex * mGridSize);
                    if (x > mRcTerrain.xMax || x < mRcTerrain.xMin || z > mRcTerrain.yMax || z < mRcTerrain.yMin)
                    {
                        continue;
                    }

                    int rangex = Mathf.FloorToInt(x - mRcTerrain.xMin);
                    rangex = Mathf.FloorToInt(rangex / mGridSize);
                    int rangey = Mathf.FloorToInt(mRcTerrain.yMax - z);
                    rangey = Mathf.FloorToInt(rangey / mGridSize);
                    // Height map index, row-major from the min-x, max-z corner, with width / grid
                    // + 1 samples per row. Example: xMin -256, yMax 256, width 512 and grid 2
                    // give, for point (-254, 254), column 1, row 1 and index 1 + 257 = 258.
                    index = Mathf.FloorToInt(rangex + rangey * (mRcTerrain.width / mGridSize + 1));

                    // Points whose index falls outside the height map are skipped and use no point
                    // slot.
                    if (index >= 0 && index < _CollideMap.HeightMap.Count)
                    {
                        // tmpindex counts the points added across both passes, and the same value
                        // is passed to GetColTempData for each new line.
                        data.SetPoint(tmpindex++, new Vector3(x, this._CollideMap.HeightMap[index], z));
                    }
                }
            }

            for (int lineindex = 0; lineindex <= gridrow; ++lineindex)
            {
                UEDebugMeshRender data = GetColTempData(tmpindex);
                for (int rowindex = 0; rowindex <= gridcol; ++rowindex)
                {
                    int z = Mathf.FloorToInt(starty + rowindex * mGridSize);
                    int x = Mathf.FloorToInt(startx + lineindex * mGridSize);
                    if (x > mRcTerrain.xMax || x < mRcTerrain.xMin || z > mRcTerrain.yMax || z < mRcTerrain.yMin)
                    {
                        continue;
                    }

                    int rangex = Mathf.FloorToInt(x - mRcTerrain.xMin);
                    rangex = Mathf.FloorToInt(rangex / mGridSize);
                    int rangey = Mathf.FloorToInt(mRcTerrain.yMax - z);
                    rangey = Mathf.FloorToInt(rangey / mGridSize);
                    index = Mathf.FloorToInt(rangex + rangey * (mRcTerrain.width / mGridSize + 1));

                    if (index >= 0 && index < _CollideMap.HeightMap.Count)
                    {
                        data.SetPoint(tmpindex++, new Vector3(x, this._CollideMap.HeightMap[index], z));
                    }
                }
            }
        }
        /// <summary>
        /// Returns the pooled renderer at index; for any index at or past the end it appends one
        /// new renderer set up from DebugParam and returns it. A negative index gives null.
        /// </summary>
        UEDebugMeshRender GetColTempData(int index)
        {
            if (index >= 0 && index < _LineData.Count)
            {
                return _LineData[index];
            }
            else if (index >= _LineData.Count)
            {
                UEDebugMeshRender newdata = new UEDebugMeshRender();
                newdata.Color = DebugParam.Color;
                newdata.Width = DebugParam.Width;
                newdata.Param = DebugParam;
                newdata.CreateLineRender();
                _LineData.Add(newdata);
                return newdata;
            }

            return null;
        }
                
        /// <summary>
        /// Builds a triangle mesh of the terrain surface in the square of half-size size around pos
        /// and shows it on one debug object, which is created on the first call with a Diffuse
        /// material.
        /// </summary>
        public void CreateFilterMesh(Vector3 pos, float size)
        {
            List<Vector3> lstvertex = new List<Vector3>();
            List<int> lsttriangle = new List<int>();
            List<Vector2> lstuv = new List<Vector2>();
            GetTerrainMesh(pos, size, ref lstvertex, ref lsttriangle, ref lstuv);

            if (_DebugMesh == null)
            {
                _DebugMesh = UEGameObjectUtil.NewGameObject();
                _DebugMesh.AddComponent<MeshFilter>();
                var meshrender = _DebugMesh.AddComponent<MeshRenderer>();
                meshrender.sharedMaterial = new Material(Shader.Find("Diffuse"));
            }
            else
            { 
                // On later calls the previous mesh is destroyed before a new one takes its place,
                // so only one mesh stays alive.
                UEGameObjectUtil.Destroy(_DebugMesh.GetComponent<MeshFilter>().sharedMesh);
            }

            MeshFilter meshfilter = _DebugMesh.GetComponent<MeshFilter>();

            meshfilter.sharedMesh = new Mesh();
            meshfilter.sharedMesh.vertices = lstvertex.ToArray();
            meshfilter.sharedMesh.triangles = lsttriangle.ToArray();
            meshfilter.sharedMesh.RecalculateNormals();
            meshfilter.sharedMesh.RecalculateBounds();
        }
         
        /// <summary>
        /// Builds a grid mesh over the square of half-size size around pos. Corner and edge points
        /// lie on the square's border and inner points on grid lines. Vertices are ordered row by
        /// row from max z, so triangles can be indexed as a regular grid of indexx by indexy
        /// vertices.
        /// </summary>
        public bool GetTerrainMesh(Vector3 pos, float size, ref List<Vector3> vlist, ref List<int> trilist, ref List<Vector2> uvlist)
        {
            Rect rcselect = new Rect();
            rcselect.xMin = pos.x - size;
            rcselect.xMax = pos.x + size;
            rcselect.yMin = pos.z - size;
            rcselect.yMax = pos.z + size;

            int nColmunNum = Mathf.FloorToInt((rcselect.xMax - rcselect.xMin) / mGridSize);
            int nLineNum = Mathf.FloorToInt((rcselect.yMax - rcselect.yMin) / mGridSize);

            // Inner grid lines start at the first multiple of the grid size at or above the
            // square's min edge.
            float starty = Mathf.CeilToInt(rcselect.yMin / mGridSize) * mGridSize;
            float startx = Mathf.CeilToInt(rcselect.xMin / mGridSize) * mGridSize;
            List<Vector3> tmpvertexlist = new List<Vector3>();

            // The four corners go in first. indexx and indexy start at half the corner count, one
            // per side, so when all four corners are inside, each axis starts at 2.
            Vector3 left = new Vector3(rcselect.xMin, 0, rcselect.yMax);
            if (left.x <= mRcTerrain.xMax && left.x >= mRcTerrain.xMin &&
                        left.z <= mRcTerrain.yMax && left.z >= mRcTerrain.yMin)
            {
                tmpvertexlist.Add(left);
            }
            Vector3 bottomleft = new Vector3(rcselect.xMin, 0, rcselect.yMin);
            if (bottomleft.x <= mRcTerrain.xMax && bottomleft.x >= mRcTerrain.xMin &&
                        bottomleft.z <= mRcTerrain.yMax && bottomleft.z >= mRcTerrain.yMin)
            {
                tmpvertexlist.Add(bottomleft);
            }
            Vector3 right = new Vector3(rcselect.xMax, 0, rcselect.yMax);
            if (right.x <= mRcTerrain.xMax && right.x >= mRcTerrain.xMin &&
                        right.z <= mRcTerrain.yMax && right.z >= mRcTerrain.yMin)
            {
                tmpvertexlist.Add(right);
            }
            Vector3 bottomright = new Vector3(rcselect.xMax, 0, rcselect.yMin);
            if (bottomright.x <= mRcTerrain.xMax && bottomright.x >= mRcTerrain.xMin &&
                        bottomright.z <= mRcTerrain.yMax && bottomright.z >= mRcTerrain.yMin)
            {
                tmpvertexlist.Add(bottomright);
            }

            int indexx = tmpvertexlist.Count / 2;
            int indexy = tmpvertexlist.Count / 2;
            // Each grid line strictly inside the square adds a point on the top edge, a point on
            // the bottom edge and one vertex column. Example: pos at the origin, size 3, grid 2:
            // startx is -2, lines -2, 0 and 2 lie inside, so indexx ends at 5 for x values -3, -2,
            // 0, 2 and 3.
            for (int i = 0; i <= nColmunNum; ++i)
            {
                int curx = Mathf.FloorToInt(startx + (i * mGridSize));
                if (curx <= rcselect.xMin || curx >= rcselect.xMax)
                {
                    continue;
                }
                if (curx > mRcTerrain.xMax || curx < mRcTerrain.xMin)
                {
                    continue;
                }
                Vector3 tmpvertex = new Vector3(curx, 0, rcselect.yMax);
                if (!IsPosInList(tmpvertexlist, tmpvertex))
                {
                    tmpvertexlist.Add(tmpvertex);
                }
                tmpvertex = new Vector3(curx, 0, rcselect.yMin);
                if (!IsPosInList(tmpvertexlist, tmpvertex))
                {
                    tmpvertexlist.Add(tmpvertex);
                }

                indexx++;
            }

            // Same along z: each inner line adds a left and a right edge point and one vertex row.
            for (int i = 0; i <= nLineNum; ++i )
            {
                int curz = Mathf.FloorToInt(starty + (i * mGridSize));
                if (curz <= rcselect.yMin || curz >= rcselect.yMax)
                {
                    continue;
                }
                if (curz > mRcTerrain.yMax || curz < mRcTerrain.yMin)
                {
                    continue;
                }
                Vector3 tmpvertex = new Vector3(rcselect.xMin, 0, curz);
                if (!IsPosInList(tmpvertexlist, tmpvertex))
                {
                    tmpvertexlist.Add(tmpvertex);
                }

                tmpvertex = new Vector3(rcselect.xMax, 0, curz);
                if (!IsPosInList(tmpvertexlist, tmpvertex))
                {
                    tmpvertexlist.Add(tmpvertex);
                }

                indexy++;
            }

            // Samples per height map row, the same stride DebugDrawColliderLine uses.
            float mapwidth = mRcTerrain.width / mGridSize + 1;
            for (int i = 0; i <= nLineNum; ++i )
            {
                for (int j = 0; j <= nColmunNum; ++j )
                {
                    int tmpx = Mathf.FloorToInt( startx + j * mGridSize );
                    int tmpz = Mathf.FloorToInt( starty + i * mGridSize );

                    // Only points strictly inside the square take their heights from the height
                    // map here; an index outside the map leaves y at 0.
                    if (tmpx > rcselect.xMin && tmpx < rcselect.xMax
                        && tmpz > rcselect.yMin && tmpz < rcselect.yMax)
                    {
                        Vector3 tmpvertex = new Vector3(tmpx, 0, tmpz);
                        int rangex = Mathf.FloorToInt((tmpx - mRcTerrain.xMin) / mGridSize);
                        int rangey = Mathf.FloorToInt((mRcTerrain.yMax - tmpz) / mGridSize);
                        int listindex = Mathf.FloorToInt(rangex + rangey * mapwidth);
                        if (listindex >= 0 && listindex < _CollideMap.HeightMap.Count)
                        {
                            tmpvertex.y = _CollideMap.HeightMap[listindex];
                        }
                        if (!IsPosInList(tmpvertexlist, tmpvertex))
                        {
                            tmpvertexlist.Add(tmpvertex);
                        }
                    }
                }
            }

            // After sorting, vertices run row by row from the largest z, each row from the
            // smallest x, which is the order the triangle indices assume.
            tmpvertexlist.Sort( SortPosRect );
            vlist.Clear();
            trilist.Clear();
            uvlist.Clear();

            float rectwidth = rcselect.width;
            float rectheight = rcselect.height;
            Vector3 hitnor = Vector3.zero;
            for (int i = 0; i < tmpvertexlist.Count; i++ )
            {
                Vector3 curpos = tmpvertexlist[i];
                if (curpos.x > mRcTerrain.xMax || curpos.x < mRcTerrain.xMin ||
                    curpos.z > mRcTerrain.yMax || curpos.z < mRcTerrain.yMin)
                {
                    continue;
                }
                // Corner and edge points still have y == 0 and get their height from GetPosHeight;
                // an inner point whose stored height is exactly 0 is sampled the same way.
                if (curpos.y == 0)
                {
                    curpos.y = this.GetPosHeight(curpos, out hitnor);
                }
                vlist.Add(curpos);
                // UVs map the square's min corner to (0, 0) and its max corner to (1, 1).
                float uvx = (curpos.x - rcselect.xMin) / rectwidth;
                float uvy = (curpos.z - rcselect.yMin) / rectheight;

                uvlist.Add(new Vector2(uvx, uvy));
            }
            // Two triangles per cell, six indices each, over (indexx - 1) * (indexy - 1) cells;
            // the 5 by 5 example gives 16 cells and 96 indices.
            int[] tmpvertexindex = new int[(indexx - 1) * (indexy - 1) * 6];
            uint indextri = 0;
            for (int lineindex = 0; lineindex < indexy - 1; ++lineindex)
            {
                for (int colmnindex = 0; colmnindex < indexx - 1; ++colmnindex)
                {
                    // The row stride equals indexx. selfcol is a cell's upper-left vertex and
                    // nextcol the vertex below it, giving triangles (self, self+1, next+1) and
                    // (self, next+1, next).
                    int nextrow = Mathf.FloorToInt(indexx - 1) + 1;
                    int selfcol = colmnindex + lineindex * nextrow;
                    int nextcol = colmnindex + (lineindex + 1) * nextrow;
                    tmpvertexindex[indextri] = selfcol;
                    tmpvertexindex[indextri + 1] = selfcol + 1;
                    tmpvertexindex[indextri + 2] = nextcol + 1;
                    tmpvertexindex[indextri + 3] = selfcol;
                    tmpvertexindex[indextri + 4] = nextcol + 1;
                    tmpvertexindex[indextri + 5] = nextcol;

                    indextri += 6;

                    // Logs the grid sizes when an index reaches past vlist; the loop goes on
                    // either way.
                    if (nextrow >= vlist.Count || selfcol >= vlist.Count || nextcol >= vlist.Count)
                    {
                        UELogMan.LogError("role: " + nextrow + " self " + selfcol + " next: " + nextcol + " index: " + indextri);
                        UELogMan.LogError("get triangle error: " + indexx + " * " + indexy + "verts: " + vlist.Count);
                    }
                }
            }
            trilist.AddRange(tmpvertexindex);
            // Returns false when the index array came out empty.
            if (trilist.Count == 0)
            {
                return false;
            }

            return true;

                
        }
        /// <summary>
        /// Returns the outline of a rectangle around pos, with half-extent length along x and width
        /// along z, sampled at its corners and where grid lines cross its edges, each point raised
        /// to the surface by GetPosHeight. The walk starts top-left, goes along the max-z edge,
        /// down the max-x edge, back along the min-z edge and up the min-x edge.
        /// </summary>
        public List<Vector3> GetRectPointLstOnTerrain(Vector3 pos, float length, float width)
        {
            List<Vector3> vertexlist = new List<Vector3>();
            Rect rcselect = new Rect();
            rcselect.xMin = pos.x - length;
            rcselect.xMax = pos.x + length;
            rcselect.yMin = pos.z - width;
            rcselect.yMax = pos.z + width;
            // A zero half-extent on either axis gives an empty list.
            if (rcselect.height == 0 || rcselect.width == 0)
            {
                return vertexlist;
            }
            int gridrow = Mathf.FloorToInt((rcselect.xMax - rcselect.xMin) / mGridSize);
            int gridline = Mathf.FloorToInt((rcselect.yMax - rcselect.yMin) / mGridSize);

            // Inner grid lines start at the first multiple of the grid size at or above each min
            // edge.
            float starty = Mathf.CeilToInt(rcselect.yMin / mGridSize) * mGridSize;
            float startx = Mathf.CeilToInt(rcselect.xMin / mGridSize) * mGridSize;
            Vector3 hitnor = Vector3.zero;

            Vector3 left = new Vector3(rcselect.xMin, 0, rcselect.yMax);
            if (left.x <= mRcTerrain.xMax && left.x >= mRcTerrain.xMin &&
                        left.z <= mRcTerrain.yMax && left.z >= mRcTerrain.yMin)
            {
                left.y = GetPosHeight(left, out hitnor);
                vertexlist.Add(left);
            }

            for (int i = 0; i <= gridrow; ++i)
            {
                int curx = Mathf.FloorToInt(startx + (i * mGridSize));
                if (curx <= rcselect.xMin || curx >= rcselect.xMax)
                {
                    continue;
                }
                if (curx > mRcTerrain.xMax || curx < mRcTerrain.xMin)
                {
                    continue;
                }
                Vector3 tmpvertex = new Vector3(curx, 0, rcselect.yMax);
                tmpvertex.y = GetPosHeight(tmpvertex, out hitnor);
                if (!IsPosInList(vertexlist, tmpvertex))
                {
                    vertexlist.Add(tmpvertex);
                }
            }

            Vector3 right = new Vector3( rcselect.xMax, 0, rcselect.yMax );
            if (right.x <= mRcTerrain.xMax && right.x >= mRcTerrain.xMin &&
                        right.z <= mRcTerrain.yMax && right.z >= mRcTerrain.yMin)
            {
                right.y = GetPosHeight(right, out hitnor);
                vertexlist.Add(right);
            }

            
            // Counting down makes this edge run from max z to min z.
            for (int i = gridline; i >= 0; --i)
            {
                int curz = Mathf.FloorToInt(starty + (i * mGridSize));
                if (curz <= rcselect.yMin || curz >= rcselect.yMax)
                {
                    continue;
                }
                if (curz > mRcTerrain.yMax || curz < mRcTerrain.yMin)
                {
                    continue;
                }
                Vector3 tmpvertex = new Vector3(rcselect.xMax, 0, curz);
                tmpvertex.y = GetPosHeight(tmpvertex, out hitnor);
                if (!IsPosInList(vertexlist, tmpvertex))
                {
                    vertexlist.Add(tmpvertex);
                }
            }

            Vector3 bottomright = new Vector3(rcselect.xMax, 0, rcselect.yMin);
            if (bottomright.x <= mRcTerrain.xMax && bottomright.x >= mRcTerrain.xMin &&
                        bottomright.z <= mRcTerrain.yMax && bottomright.z >= mRcTerrain.yMin)
            {
                bottomright.y = GetPosHeight(bottomright, out hitnor);
                vertexlist.Add(bottomright);
            }

            // Counting down runs the bottom edge from max x back to min x.
            for (int i = gridrow; i >= 0; --i)
            {
                int curx = Mathf.FloorToInt(startx + (i * mGridSize));
                if (curx <= rcselect.xMin || curx >= rcselect.xMax)
                {
                    continue;
                }
                if (curx > mRcTerrain.xMax || curx < mRcTerrain.xMin)
                {
                    continue;
                }
                Vector3 tmpvertex = new Vector3( curx, 0, rcselect.yMin );
                tmpvertex.y = GetPosHeight(tmpvertex, out hitnor);
                if (!IsPosInList(vertexlist, tmpvertex))
                {
                    vertexlist.Add(tmpvertex);
                }
            }

            Vector3 bottomleft = new Vector3(rcselect.xMin, 0, rcselect.yMin);
            if (bottomleft.x <= mRcTerrain.xMax && bottomleft.x >= mRcTerrain.xMin &&
                        bottomleft.z <= mRcTerrain.yMax && bottomleft.z >= mRcTerrain.yMin)
            {
                bottomleft.y = GetPosHeight(bottomleft, out hitnor);
                vertexlist.Add(bottomleft);
            }

            for (int i = 0; i <= gridline; ++i)
            {
                int curz = Mathf.FloorToInt(starty + (i * mGridSize));
                if (curz <= rcselect.yMin || curz >= rcselect.yMax)
                {
                    continue;
                }
                if (curz > mRcTerrain.yMax || curz < mRcTerrain.yMin)
                {
                    continue;
                }
                Vector3 tmpvertex = new Vector3(rcselect.xMin, 0, curz);
                tmpvertex.y = GetPosHeight(tmpvertex, out hitnor);
                if (!IsPosInList(vertexlist, tmpvertex))
                {
                    vertexlist.Add(tmpvertex);
                }
            }

            // Repeating the first corner closes the outline.
            vertexlist.Add(left);

            return vertexlist;
        }
                
        public float GetPosHeight( Vector3 pos, out Vector3 nor)
        {
            // Delegates to the collide map, which also fills nor.
            return _CollideMap.GetPosHeight(pos, out nor);
        }


        /// <summary>
        /// Per-trace ray state shared with RayTraceInBlocks and exposed inside the assembly through
        /// TerrainRayTrace.
        /// </summary>
        protected UETerrainRaytrace _RayTraceInfo = new UETerrainRaytrace();
        
        /// <summary>
        /// Traces the segment from vStart to vStart + vVel * fTime. Returns true on any terrain
        /// hit, but writes pTraceRt only when the hit is nearer than its current hitDist, so one
        /// result passed through several traces keeps the closest hit.
        /// </summary>
        public bool RayTraceTerrain(Vector3 vStart, Vector3 vVel, float fTime, ref UERayTrace pTraceRt)
        {
            _RayTraceInfo.vStart = vStart;
            _RayTraceInfo.vDelta = vVel * fTime;
            _RayTraceInfo.vEnd = vStart + _RayTraceInfo.vDelta;
            // fFraction starts at 1, the whole segment; the hit point below is vDelta scaled by
            // whatever fraction is held after the block walk.
            _RayTraceInfo.fFraction = 1f;

            if (RayTraceInBlocks())
            {
                Vector3 hitrt = _RayTraceInfo.vDelta * _RayTraceInfo.fFraction;
                Vector3 hiPos = vStart + hitrt;
                if (hitrt.magnitude < pTraceRt.traceRt.hitDist)
                {
                    pTraceRt.traceRt.hitPos = hiPos;
                    pTraceRt.traceRt.hitDist = hitrt.magnitude;
                    pTraceRt.traceRt.hitNormal = _RayTraceInfo.vNormal;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Walks the blocks under the clipped ray in order and stops at the first block whose test
        /// reports a hit.
        /// </summary>
        bool RayTraceInBlocks()
        {
            if (!InitBlock2DDA())
            {
                return false;
            }

            // Columns count from the min-x edge and rows from the max-z edge. iBlock tracks the
            // same block as a flat index, moving by sDColumn per column and by sNRow, the column
            // count signed by row direction, per row.
            int nC1 = _Block2DDA.vStart[0];
            int nR1 = _Block2DDA.vStart[1];
            int iStepJ = _Block2DDA.s[0];
            int sNRow = (int)mRcArea.width;
            int iBlock = nR1 * sNRow + nC1;
            if (_Block2DDA.s[1] < 0)
            {
                sNRow = -sNRow;
            }
            int sDColumn = _Block2DDA.s[0];
            int sDRow = _Block2DDA.s[1];

            // The entry block is tested first; if the ray spans one block on both axes, nothing
            // else is tested.
            if (RayTraceInBlock(nR1, nC1, iBlock))
            {
                return true;
            }
            if (_Block2DDA.aSteps[0] == 1 && _Block2DDA.aSteps[1] == 1)
            {
                return false;
            }
            // x-major case: each pass moves one column, while e gathers the z travel and, once it
            // passes mBlockSize, the walk also moves one row.
            if (_Block2DDA.iMajor == 0)
            {
                float e = _Block2DDA.e;
                int i = 1;
                int j = 1;
                while (i < _Block2DDA.aSteps[0] || j < _Block2DDA.aSteps[1])
                {
                    // Once every column is used, the remaining rows are stepped in the current
                    // column.
                    if (i == _Block2DDA.aSteps[0])
                    {
                        for (; j < _Block2DDA.aSteps[1]; j++)
                        {
                            nR1 += sDRow;
                            iBlock += sNRow;
                            if (RayTraceInBlock(nR1, nC1, iBlock))
                                return true;
                        }
                        return false;
                    }

                    bool bStepped = false;
                    e += _Block2DDA.i;
                    if (e > mBlockSize)
                    {
                        nR1 += sDRow;
                        e -= mBlockSize;
                        iBlock += sNRow;
                        bStepped = true;

                        j++;
                    }
                    if (i < _Block2DDA.aSteps[0])
                    {
                        nC1 += iStepJ;
                        iBlock += sDColumn;
                        i++;
                        // When both axes stepped, the ray passes near a block corner, so one of
                        // the two blocks beside the diagonal is also tested, picked by comparing c
                        // with d.
                        if (bStepped)
                        {
                            if (_Block2DDA.c > _Block2DDA.d)
                            {
                                if (RayTraceInBlock(nR1, nC1 - iStepJ, iBlock - sDColumn))
                                    return true;
                            }
                            else
                            {
                                if (RayTraceInBlock(nR1 - sDRow, nC1, iBlock - sNRow))
                                    return true;
                            }
                        }
                    }
    								
                    if (RayTraceInBlock(nR1, nC1, iBlock))
                        return true;
                    // d is reset from the leftover e for the next corner comparison.
                    _Block2DDA.d = mBlockSize - e;
                }//end while-loop
    				
            }
            else
            {
                // The z-major case mirrors the x-major one with rows and columns swapped.
                float e = _Block2DDA.e;
                int i = 1; int j = 1;
                while (i < _Block2DDA.aSteps[0] || j < _Block2DDA.aSteps[1])
                {
                    if (j == _Block2DDA.aSteps[1])
                    {
                        for (; i < _Block2DDA.aSteps[0]; i++)
                        {
                            nC1 += iStepJ;
                            iBlock += sDColumn;

                            if (RayTraceInBlock(nR1, nC1, iBlock))
                                return true;

                        }
                        return false;
                    }
                    bool bStepped = false;
                    e += _Block2DDA.i;
                    if (e > mBlockSize)
                    {
                        nC1 += iStepJ;
                        e -= mBlockSize;
                        iBlock += sDColumn;
                        bStepped = true;
                        i++;
                    }
                    if (j < _Block2DDA.aSteps[1])
                    {
                        nR1 += sDRow;
                        iBlock += sNRow;
                        j++;
                        if (bStepped)
                        {
                            if (_Block2DDA.c > _Block2DDA.d)
                            {
                                if (RayTraceInBlock(nR1 - sDRow, nC1, iBlock - sNRow))
                                    return true;
                            }
                            else
                            {
                                if (RayTraceInBlock(nR1, nC1 - iStepJ, iBlock - sDColumn))
                                    return true;
                            }
                        }
                    }

                    if (RayTraceInBlock(nR1, nC1, iBlock))
                        return true;

                    _Block2DDA.d = mBlockSize - e;

                }
            }
            return false;
        }
        
        /// <summary>
        /// Clips the ray to the terrain box from both ends, turns the entry and exit points into
        /// block column and row, and sets the step signs, block counts and DDA accumulators.
        /// Returns false if either clip misses the box.
        /// </summary>
        bool InitBlock2DDA()
        {
            Vector3 mins = _TerrainMins;
            Vector3 maxs = _TerrainMaxs;
            Vector3 start, end;
            Vector3 dif;

            Vector3 start_face = Vector3.zero;
            Vector3 end_face = Vector3.zero;
            float overlapOnAxis;

            // Casting from the start along vDelta gives the entry point, and casting from the end
            // along -vDelta gives the exit point.
            if( !UECollisionUtil.RayToAABB3(_RayTraceInfo.vStart, _RayTraceInfo.vDelta, mins,
                maxs, out start, out overlapOnAxis, out start_face) )
            {
                return false;
            }
            if( !UECollisionUtil.RayToAABB3(_RayTraceInfo.vEnd, -_RayTraceInfo.vDelta, mins,
                maxs, out end, out overlapOnAxis, out end_face) )
            {
                return false;
            }
            float ooBlockSize = 1.0f / mBlockSize;
            dif = _RayTraceInfo.vDelta;

            // Block coordinates: x counts from the min-x edge and y from the max-z edge downward.
            // Example: mins.x -256, block 64 and start.x -100 give x1 = 156 / 64 = 2.4375, so
            // column 2.
            float x1 = (start.x - mins.x) * ooBlockSize;
            float x2 = (end.x - mins.x) * ooBlockSize;
            float y1 = -(start.z - maxs.z) * ooBlockSize;
            float y2 = -(end.z - maxs.z) * ooBlockSize;
            
            _Block2DDA.vStart[0] = Mathf.FloorToInt(x1);
            _Block2DDA.vEnd[0] = Mathf.FloorToInt(x2);
            _Block2DDA.vStart[1] = Mathf.FloorToInt(y1);
            _Block2DDA.vEnd[1] = Mathf.FloorToInt(y2);
            _Block2DDA.s[0] = dif.x < 0 ? -1 : 1;
            // The row index grows as z shrinks, so a ray moving toward -z steps rows by +1.
            _Block2DDA.s[1] = dif.z < 0 ? 1 : -1;

            // A start exactly on a block boundary while moving in the negative direction belongs
            // to the block before it.
            if (_Block2DDA.s[0] < 0 && (x1 - (int)x1) == 0)
            {
                _Block2DDA.vStart[0]--;
            }
            if (_Block2DDA.s[1] < 0 && (y1 - (int)y1) == 0)
            {
                _Block2DDA.vStart[1]--;
            }
            // Clamping keeps both ends inside the block area when a clipped point lies on the far
            // terrain edge.
            _Block2DDA.vStart[0] = Mathf.Clamp(_Block2DDA.vStart[0], 0, (int)mRcArea.width - 1);
            _Block2DDA.vEnd[0] = Mathf.Clamp(_Block2DDA.vEnd[0], 0, (int)mRcArea.width - 1);
            _Block2DDA.vStart[1] = Mathf.Clamp(_Block2DDA.vStart[1], 0, (int)mRcArea.height - 1);
            _Block2DDA.vEnd[1] = Mathf.Clamp(_Block2DDA.vEnd[1], 0, (int)mRcArea.height - 1);

            // Number of blocks spanned on each axis, both ends included.
            _Block2DDA.aSteps[0] = Mathf.Abs(_Block2DDA.vEnd[0] - _Block2DDA.vStart[0]) + 1;
            _Block2DDA.aSteps[1] = Mathf.Abs(_Block2DDA.vEnd[1] - _Block2DDA.vStart[1]) + 1;
            dif.x = Mathf.Abs(dif.x);
            dif.z = Mathf.Abs(dif.z);
            float iMainScale;
            float iOffsiteScale;
            // iMainScale is the x distance from the entry point to the next column boundary in the
            // direction of travel. Example: start.x -100 in column 2 moving +x gives a boundary of
            // -256 + 3 * 64 = -64, so 36.
            if (_Block2DDA.s[0] > 0)
            {
                iMainScale = (mins.x + (_Block2DDA.vStart[0] + 1) * mBlockSize) - start.x;
            }
            else
            {
                iMainScale = start.x - (mins.x + (_Block2DDA.vStart[0]) * mBlockSize);
            }
            // An entry exactly on a boundary counts as a full block away.
            if (iMainScale == 0.0f)
            {
                iMainScale = mBlockSize;
            }
            // iOffsiteScale is the same distance along z to the next row boundary.
            if (_Block2DDA.s[1] > 0)
            {
                iOffsiteScale = -(maxs.z - (_Block2DDA.vStart[1] + 1) * mBlockSize - start.z);
            }
            else
            {
                iOffsiteScale = maxs.z - (_Block2DDA.vStart[1]) * mBlockSize - start.z;
            }
            if (iOffsiteScale == 0.0f)
            {
                iOffsiteScale = mBlockSize;
            }
            // dif.z is tested here. A ray with no z travel takes the x-major branch with every
            // DDA accumulator at zero.
            if (dif.z == 0)
            {
                _Block2DDA.iMajor = 0;

                _Block2DDA.d = 0.0f;
                _Block2DDA.e = 0.0f;
                _Block2DDA.i = 0.0f;
                _Block2DDA.c = 0.0f;
            }
            else if (dif.x > dif.z)
            {
                // i is the z travel per column and d the z distance to the first row boundary. e
                // starts at mBlockSize - d, so it passes mBlockSize exactly when the gathered z
                // travel passes d. c is the z travel up to the first column boundary.
                _Block2DDA.iMajor = 0;

                float iSlope = dif.z / dif.x;
                _Block2DDA.d = iOffsiteScale;
                _Block2DDA.e = mBlockSize - iOffsiteScale;
                _Block2DDA.i = iSlope * mBlockSize;
                _Block2DDA.c = iSlope * iMainScale;
            }
            else
            {
                // z-major mirrors the x-major setup with the axes swapped.
                _Block2DDA.iMajor = 1;
                float iSlope = dif.x / dif.z;

                _Block2DDA.d = iMainScale;
                _Block2DDA.e = mBlockSize - iMainScale;
                _Block2DDA.i = iSlope * mBlockSize;
                _Block2DDA.c = iSlope * iOffsiteScale;
            }
            
            return true;
        }

        bool RayTraceInBlock( int blockrow, int blockcol, int iblock )
        {
            // Rejects blocks outside the area or index range and blocks with no cache, then runs
            // that block's own trace over its whole grid rect.
            if (blockcol < 0 || blockcol >= mRcArea.width ||
                blockrow < 0 || blockrow >= mRcArea.height )
            {
                return false;
            }

            if (iblock < 0 || iblock >= mRcArea.height * mRcArea.width)
            {
                return false;
            }

            UEBlockCacheData blockdata = GetBlockData(iblock);
            if (blockdata == null)
            {
                return false;
            }

            return blockdata.RayTraceInGridArea(_BlockRect);
        }

        bool IsPosInList(List<Vector3> list, Vector3 pos)
        {
            // Linear scan that matches on x and z only, so points differing only in height count
            // as the same point.
            for (int index = 0; index < list.Count; index++)
            {
                Vector3 tmppos = list[index];
                if (tmppos.x == pos.x && list[index].z == pos.z)
                    return true; // duplicated
            }

            return false;
        }

        // largest z first, then smallest x
        static int SortPosRect(Vector3 left, Vector3 right)
        {
            // Descending z puts the max-z row first, matching the row order of blocks and the
            // height map.
            if (left.z > right.z)
            {
                return -1;
            }
            else if (left.z == right.z)
            {
                if (left.x < right.x)
                {
                    return -1;
                }

                return 1;
            }
            else
            {
                return 1;
            }
        }
    }
}
