/*
 * The tests build real folders on disk, init the static BelraVexRoot in one load mode and check
 * what GetAsset gives back, both at once and through a callback that waits for Root.Update. Some
 * tests drive a single bundle load or download object step by step instead. Two further groups
 * build a terrain from a height map written in memory and trace rays against it, and check one
 * straight Bezier segment. The constructor and Dispose share the folder paths and the saved
 * PersistentDataPath. Dispose destroys the root and restores that path, because InitBundleRoot
 * changes it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BelraVex;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // BelraVexRoot, Resources and Time are static, as in the other parts' tests.
    [Collection("Network")]
    public class BelraVexTests : IDisposable
    {
        private readonly string mResDir;
        private readonly string mResName;
        private readonly string mTempDir;
        private readonly string mPersistentPath;

        public BelraVexTests()
        {
            // A folder of its own under the project's Resources, so other tests' data is untouched.
            string folder = "BelraVexTest" + Guid.NewGuid().ToString("N");
            mResDir = Path.Combine(Resources.RootPath, "Config", folder);
            Directory.CreateDirectory(mResDir);
            File.WriteAllText(Path.Combine(mResDir, "hello.txt"), "hello from resources");
            // Names join the folders under Resources with '&' and leave out the ".txt" extension:
            // hello.txt in Config/<folder> is asked for as "Config&<folder>&hello".
            mResName = "Config&" + folder + "&hello";
            mTempDir = Path.Combine(Path.GetTempPath(), folder);
            Directory.CreateDirectory(mTempDir);
            // Kept so Dispose can put it back after InitBundleRoot points it at the temporary
            // folder.
            mPersistentPath = BelraVexRoot.PersistentDataPath;
        }

        public void Dispose()
        {
            // The root is static, so it is destroyed before the folders go, and the next test's
            // InitRoot starts from nothing.
            BelraVexRoot.DestroyRoot();
            BelraVexRoot.PersistentDataPath = mPersistentPath;
            Directory.Delete(mResDir, true);
            Directory.Delete(mTempDir, true);
        }

        [Fact]
        public void InitRootServesResourcesSyncAndByCallback()
        {
            BelraVexRoot.InitRoot(RES_LOAD_TYPE.RESLOAD_FROM_RESOURCES);
            TextAsset text = BelraVexRoot.ResMgr.GetAsset(mResName) as TextAsset;
            Assert.NotNull(text);
            Assert.Equal("hello from resources", text.text);

            object delivered = null;
            // The callback form returns true at once but delivers nothing until the next
            // Root.Update, as the following asserts show.
            Assert.True(BelraVexRoot.ResMgr.GetAsset(mResName, (name, obj) => delivered = obj));
            Assert.Null(delivered);
            BelraVexRoot.Root.Update();
            Assert.Same(text, delivered);

            string missing = mResName + "_missing";
            Assert.Null(BelraVexRoot.ResMgr.GetAsset(missing));
            // Set to a non-null value so that the null after Update shows the callback did run for
            // a missing asset and was handed null.
            delivered = "not called";
            BelraVexRoot.ResMgr.GetAsset(missing, (name, obj) => delivered = obj);
            BelraVexRoot.Root.Update();
            Assert.Null(delivered);
        }

        [Fact]
        public void ReleasedCallbackIsNotCalled()
        {
            BelraVexRoot.InitRoot(RES_LOAD_TYPE.RESLOAD_FROM_RESOURCES);
            bool called = false;
            Action<string, object> callback = (name, obj) => called = true;
            BelraVexRoot.ResMgr.GetAsset(mResName, callback);
            // Released before any Update, so the queued delivery is dropped.
            BelraVexRoot.ResMgr.ReleaseAssetCallback(mResName, callback);
            BelraVexRoot.Root.Update();
            Assert.False(called);
        }

        // The index lists the asset in "config.bundle", a folder of files under Bundle/.
        private void InitBundleRoot()
        {
            string bundleDir = Path.Combine(mTempDir, "Bundle");
            Directory.CreateDirectory(Path.Combine(bundleDir, "config.bundle", "Config", "Test"));
            File.WriteAllText(Path.Combine(bundleDir, "config.bundle", "Config", "Test", "hello.txt"), "hello from a bundle");
            UEBundleInfoMap map = new UEBundleInfoMap();
            map.RegisterBundleName("Config&Test&hello", "config.bundle");
            // The 3 passed here is the version that BundleIndexNamesTheBundleThatServesAnAsset
            // reads back from DLCMan.
            Assert.True(map.SaveToPath(Path.Combine(bundleDir, UEBundleInfoMap.BUNDLE_INFO_NAME), 3));

            // This must be set before InitRoot, which looks for Bundle/ and its index under this
            // path.
            BelraVexRoot.PersistentDataPath = mTempDir;
            BelraVexRoot.InitRoot(RES_LOAD_TYPE.RESLOAD_FROM_BUNDLE);
        }

        [Fact]
        public void BundleIndexNamesTheBundleThatServesAnAsset()
        {
            InitBundleRoot();
            Assert.Equal(3u, BelraVexRoot.ResMgr.DLCMan.Version);
            Assert.Equal("config.bundle", BelraVexRoot.ResMgr.DLCMan.GetBundleByAssetName("Config&Test&hello").BundleName);

            TextAsset delivered = null;
            Assert.True(BelraVexRoot.ResMgr.GetAsset("Config&Test&hello", (name, obj) => delivered = obj as TextAsset));
            // A bundle load can take several frames, so the test updates up to 10 times and stops
            // as soon as the callback has run.
            for (int i = 0; i < 10 && delivered == null; i++)
            {
                BelraVexRoot.Root.Update();
            }
            Assert.NotNull(delivered);
            Assert.Equal("hello from a bundle", delivered.text);
            // Once the bundle is loaded, the asset is also there at once.
            Assert.Same(delivered, BelraVexRoot.ResMgr.GetAsset("Config&Test&hello"));
        }

        [Fact]
        public void BundleLoadRaisedWhileWaitingStillServesTheFirstRequest()
        {
            InitBundleRoot();
            TextAsset delivered = null;
            BelraVexRoot.ResMgr.GetAsset("Config&Test&hello", (name, obj) => delivered = obj as TextAsset);
            // A preload of the same bundle at a higher priority before its load has started.
            UEBundle bundle = BelraVexRoot.ResMgr.DLCMan.GetBundleByBundleName("config.bundle");
            bundle.Priority = LOADPRIORITY.HIGH;
            bundle.PreLoadBundle();
            for (int i = 0; i < 10 && delivered == null; i++)
            {
                BelraVexRoot.Root.Update();
            }
            Assert.NotNull(delivered);
        }

        [Fact]
        public void FinishedBundleLoadCallsBackOnce()
        {
            InitBundleRoot();
            int calls = 0;
            UEBundleLoadParam param = new UEBundleLoadParam();
            param.Name = "config.bundle";
            param.AddCallBack((name, l) => calls++);
            UEBundleLoading loading = new UEBundleLoading(param);
            // As the manager runs a new load: BeginLoad and Update in one frame, Update the next.
            loading.BeginLoad();
            loading.Update();
            loading.Update();
            // Two Updates come after BeginLoad, but there is one call: a load that has already
            // finished must not deliver again on a later Update.
            Assert.Equal(1, calls);
        }

        [Fact]
        public void BundleLoadWithNoCallbackLeavesItsSlotOnceDone()
        {
            InitBundleRoot();
            UEBundleLoadParam param = new UEBundleLoadParam();
            param.Name = "config.bundle";
            UEBundleLoading loading = new UEBundleLoading(param);
            loading.BeginLoad();
            loading.Update();
            // One Update is enough here: with no callback waiting, the load can be dropped as soon
            // as it is done.
            Assert.True(loading.CanDestroy());
        }

        [Fact]
        public void DownloadReleasedWhileWaitingLeavesItsSlotOnceDone()
        {
            // InitBundleRoot isn't called: only whether the released entry can be dropped is
            // checked, not what the download fetched.
            UELoadParam param = new UELoadParam();
            param.Name = "config.bundle";
            param.AddCallBack((name, l) => { });
            UEDownLoading loading = new UEDownLoading(param);
            // As the manager releases a waiting entry, which later starts all the same.
            loading.Release();
            loading.BeginLoad();
            loading.Update();
            Assert.True(loading.CanDestroy());
        }

        // A height map in the layout UEScene reads: flag, rows, columns, block size, grid size,
        // then the vertex heights row by row from the far (largest z) edge.
        private static UETerrain LoadTerrain(int cells, float blockSize, float gridSize, Func<float, float, float> height)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write(1u);
            writer.Write(cells);
            writer.Write(cells);
            writer.Write(blockSize);
            writer.Write(gridSize);
            // The vertex count comes before the heights: a grid of 4 cells per side has 5 × 5 = 25
            // vertices.
            writer.Write((cells + 1) * (cells + 1));
            // This centres the grid on the origin. With 4 cells of 0.5, half is 1, so x runs from
            // -1 at column 0 to 1 at column 4, and z runs from 1 at row 0 down to -1.
            float half = cells * gridSize / 2;
            for (int row = 0; row <= cells; row++)
            {
                for (int col = 0; col <= cells; col++)
                {
                    writer.Write(height(col * gridSize - half, half - row * gridSize));
                }
            }
            UEBinaryFile fs = new UEBinaryFile();
            Assert.True(fs.OpenRead(stream.ToArray()));
            UETerrain terrain = new UETerrain();
            Assert.True(terrain.Load(fs));
            fs.Close();
            return terrain;
        }

        [Fact]
        public void TerrainWithHalfMetreGridLoadsAndIsHitWhereItsHeightsSay()
        {
            // A slope rising 2 along each metre of x, on cells of half a metre.
            UETerrain terrain = LoadTerrain(4, 1, 0.5f, (x, z) => 2 * x + 2);
            UERayTrace trace = new UERayTrace();
            trace.traceRt.hitDist = float.MaxValue;
            // The ray starts at y 10 and points down, with 20 as the length passed. Because the
            // heights are one plane, the hit at x 0.3 is 2 × 0.3 + 2 = 2.6, whichever way a cell
            // is split.
            Assert.True(terrain.RayTraceTerrain(new Vector3(0.3f, 10, 0.2f), new Vector3(0, -1, 0), 20, ref trace));
            Assert.Equal(2.6f, trace.traceRt.hitPos.y, 2);
        }

        [Fact]
        public void LevelRayAcrossTerrainDiagonallyHitsTheHillOnItsWay()
        {
            // Flat ground with one peak in the middle of a single block.
            UETerrain terrain = LoadTerrain(8, 8, 1, (x, z) => x == 0 && z == 0 ? 4 : 0);
            UERayTrace trace = new UERayTrace();
            trace.traceRt.hitDist = float.MaxValue;
            // The start lies outside the grid, at x -5 beyond the edge at -4. Along (10, 0, 9.5),
            // x reaches 0 halfway, where z is -4.8 + 4.75 = -0.05, which is right by the peak.
            Vector3 start = new Vector3(-5, 1, -4.8f);
            Assert.True(terrain.RayTraceTerrain(start, new Vector3(10, 0, 9.5f), 1, ref trace));
            // The ground is 0 everywhere except the cells around the peak, so a ray at height 1
            // can only hit within one grid step of the origin.
            Assert.True(Mathf.Abs(trace.traceRt.hitPos.x) < 1 && Mathf.Abs(trace.traceRt.hitPos.z) < 1);
        }

        [Fact]
        public void StraightBezierSegmentKeepsItsEndsAndTimesItsLength()
        {
            List<UEBezierPoint> points = new List<UEBezierPoint>();
            points.Add(new UEBezierPoint());
            points.Add(new UEBezierPoint());
            points[0].Pos = Vector3.zero;
            points[0].Speed = 2;
            points[1].Pos = new Vector3(12, 0, 0);
            points[1].Speed = 4;

            UEBezierSeg seg = new UEBezierSeg();
            // The control points at 4 and 8 split the line evenly, so Bezier(0.5) is 0.375 × 4 +
            // 0.375 × 8 + 0.125 × 12 = 6.
            seg.Init(points, 0, 1, new Vector3(4, 0, 0), new Vector3(8, 0, 0));

            // Collinear inner samples are dropped: only the two ends stay.
            Assert.Equal(2, seg.LstSamples.Count);
            // Length comes out as 12, from the origin to (12, 0, 0).
            Assert.Equal(12f, seg.Length, 3);
            // Length over the mean of head and tail speed.
            Assert.Equal(4f, seg.SegTime, 3);
            // This is the change in speed over the segment's time: (4 - 2) / 4 = 0.5.
            Assert.Equal(0.5f, seg.Acceleration, 3);
            Assert.Equal(6f, seg.Bezier(0.5f).x, 3);
        }
    }
}
