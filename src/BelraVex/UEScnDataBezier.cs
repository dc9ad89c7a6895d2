/*
 * Holds an editable Bezier path as a point list plus segments that index consecutive points in
 * that same list, and derives fixed-spacing movement samples from it. AddPoint, RemovePoint and
 * CheckBezier keep each segment's HeadIdx and TailIdx in step with the point list.
 * GeneratePathMoveSamples refreshes every segment, then walks their sample polylines to emit a
 * sample every PathMoveCheckRadius of distance, plus a bounding box for each gap between emitted
 * samples. Load and Save read and write the flags, points, segments, samples and boxes in one
 * fixed order that depends on the file version.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace BelraVex
{
    public class UEScnDataBezier : UEScnData
    {
        public UEScnDataBezier()
            : base(ScnDataType.SDT_BEZIER)
        {
            LstPathMoveSamples = new List<UEBezierSample>();
            LstPathMoveAABBs = new List<AABB>();
            PathMoveCheckRadius = 20f;
        }

        public uint NextPathID { get; set; }

        public BEZIER_LOOP LoopType { get; set; }

        public bool PassMapVail { get; set; }

        public bool HighAccuracy { get; set; }

        public bool PathMoveCurve { get; set; }

        public float PathMoveCheckRadius { get; set; }

        public bool ParadeCurve { get; set; }

        /// <summary>
        /// Movement samples from GeneratePathMoveSamples or Load, each with its accumulated time
        /// and speed; LstPathMoveAABBs holds one box per gap between consecutive entries.
        /// </summary>
        public List<UEBezierSample> LstPathMoveSamples { get; private set; }

        public List<AABB> LstPathMoveAABBs { get; set; }

        private List<UEBezierPoint> mLstPoint = new List<UEBezierPoint>();

        /// <summary>
        /// Segment i is expected to run from point i to point i + 1, and GeneratePathMoveSamples
        /// indexes points on that assumption.
        /// </summary>
        private List<UEBezierSeg> mLstSeg = new List<UEBezierSeg>();

        internal bool IsSkipInClient()
        {
            return !PathMoveCurve && !ParadeCurve;
        }

        public bool IsClosedCurve()
        {
            // Fewer than four points never counts as closed; otherwise the path is closed when the
            // first and last points share a position.
            if (GetPointNum() < 4) return false;

            UEBezierPoint ptStart = GetPoint(GetPointNum()-1);
            UEBezierPoint ptEnd = GetPoint(0);

            return (ptEnd.Pos == ptStart.Pos);
        }

        public UEBezierPoint AddPoint(Vector3 pos, int idx = 0)
        {
            UEBezierPoint p = new UEBezierPoint();
            p.Pos = pos;

            // From the second point on, each new point also gets a segment from the previous
            // point. Its control points are set to the two endpoint positions, which makes the new
            // piece a straight line until they are changed.
            mLstPoint.Add(p);

            if (mLstPoint.Count > 1)
            {
                int start = mLstPoint.Count - 2;

                UEBezierPoint pLast = mLstPoint[start];
                UEBezierSeg seg = new UEBezierSeg();

                mLstSeg.Add(seg);
                seg.Init(mLstPoint, start, mLstPoint.Count - 1, pLast.Pos, p.Pos);
            }

            return p;
        }
		
		public bool RemovePoint(int index)
		{
			// These must start as null: GetCurPointSeg only writes a slot when it finds a matching
			// segment, so a missing neighbour is reported by the slot staying null.
			UEBezierSeg seg_prev = null;
			UEBezierSeg seg_next = null;
			if(GetCurPointSeg(index,ref seg_prev, ref seg_next))
			{
				// Removing the first point: its outgoing segment is dropped and every remaining
				// segment shifts down one index, because all of them lie past the removed point.
				if(seg_prev == null)
				{
					mLstSeg.Remove(seg_next);
					for(int i = 0; i < mLstSeg.Count; i++)
					{
						mLstSeg[i].HeadIdx -=1;
						mLstSeg[i].TailIdx -=1;
					}
				}
				else if(seg_next == null)
				{
					mLstSeg.Remove(seg_prev);
				}
				else 
				{
					// Removing an inner point merges its two segments into one. Example: with
					// points 0 to 3 and segments (0,1), (1,2), (2,3), removing point 1 turns (1,2)
					// into (0,1), keeping the earlier segment's head control, and shifts (2,3) to
					// (1,2) before (0,1) is dropped.
					seg_next.HeadCtrl = seg_prev.HeadCtrl;
					seg_next.HeadIdx = seg_prev.HeadIdx;
					seg_next.TailIdx -= 1;
										
					int index2 = mLstSeg.IndexOf(seg_next);
					for(int i = index2+1; i < mLstSeg.Count; i++)
					{
						mLstSeg[i].HeadIdx -=1;
						mLstSeg[i].TailIdx -=1;
					}
					mLstSeg.Remove(seg_prev);
				}
				
				// The point is removed only after the indices are fixed. The segments are rebuilt
				// afterwards because UpdateSegment reads positions through the new indices.
				mLstPoint.RemoveAt(index);
				
				for(int i = 0; i < mLstSeg.Count; i++)
				{
					mLstSeg[i].UpdateSegment();
				}
				
				return true;
			}
			return false;
		}

        /// <summary>
        /// Renumbers segments by their list order, so segment i joins points i and i + 1; it does
        /// not rebuild their samples.
        /// </summary>
        public void CheckBezier()
        {
            for (int i = 0; i < mLstSeg.Count; i++)
            {
                mLstSeg[i].HeadIdx = i;
                mLstSeg[i].TailIdx = i + 1;
            }
        }

        public void UpdateBezierCurve()
        {
            for (int i = 0; i < mLstSeg.Count; i++)
            {
                mLstSeg[i].UpdateSegment();
            }
        }

        public UEBezierSeg GetPreSeg(UEBezierSeg seg)
        {
            if (seg == null) return null;
            // The first point has no segment ending in it, so a head index of 0, or one past the
            // end, gives null without searching.
            if (seg.HeadIdx <= 0 || seg.HeadIdx >= mLstPoint.Count) return null;

            for (int i = 0; i < mLstSeg.Count; i++)
            {
                if (mLstSeg[i].TailIdx == seg.HeadIdx)
                {
                    return mLstSeg[i];
                }
            }
            return null;
        }

        public UEBezierSeg GetNextSeg(UEBezierSeg seg)
        {
            if (seg == null) return null;
            if (seg.TailIdx <= 0 || seg.TailIdx >= mLstPoint.Count - 1) return null;

            for (int i = 0; i < mLstSeg.Count; i++)
            {
                if (mLstSeg[i].HeadIdx == seg.TailIdx)
                {
                    return mLstSeg[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns false only when the point index is out of range; a valid point with no
        /// neighbouring segment still returns true and leaves the slot untouched.
        /// </summary>
        public bool GetCurPointSeg(int point, ref UEBezierSeg segpre, ref UEBezierSeg segnex)
        {
            if (point < 0 || point >= mLstPoint.Count)
            {
                segpre = null;
                segnex = null;
                return false;
            }

            for (int i = 0; i < mLstSeg.Count; i++)
            {
                if (mLstSeg[i].HeadIdx == point)
                {
                    segnex = mLstSeg[i];
                }
                if (mLstSeg[i].TailIdx == point)
                {
                    segpre = mLstSeg[i];
                }
            }
            return true;
        }

        #region 路径相交

        /// <summary>
        /// Tests only straight chords between segment endpoints, projected onto the x/z plane with
        /// y ignored, so the curved shape of each piece between its endpoints is not checked. Every
        /// segment is tested against every other segment, and then the straight line from the first
        /// point to the last point is tested against all segments.
        /// </summary>
        public bool IsSelfIntersect()                                   //返回的是内部节点自相交
        {
            if (mLstSeg.Count <= 0) return false;

            UEBezierSeg segPre = null;
            UEBezierSeg segNext = null;

            int n = 0;
            while (n < mLstSeg.Count)
            {
                UEBezierSeg pSeg = GetSegment(n++);
                int m = n;
                if (m < mLstSeg.Count) segPre = GetSegment(m++);

                Vector3 pPt1 = pSeg.GetHeadPos();                       //解析线段头尾的坐标 p1 & p2
                Vector3 pPt2 = pSeg.GetTailPos();

                int s = 0;
                while (s < mLstSeg.Count)
                {
                    UEBezierSeg seg = GetSegment(s++);
                    if (seg == pSeg) continue;

                    Vector3 p1 = seg.GetHeadPos();                      //解析线段头尾的坐标 p1 & p2
                    Vector3 p2 = seg.GetTailPos();

                    float fx = 0;
                    float fz = 0;
                    int result = UEMathUtil.UE_2DIntersectSS(ref fx, ref fz, pPt1.x, pPt1.z, pPt2.x, pPt2.z, p1.x, p1.z, p2.x, p2.z);   //判断是否相交
                    if (result == 1)
                    {
                        return true;
                    }
                }
                segNext = pSeg;
            }

            UEBezierSeg head = GetSegment(0);
            UEBezierSeg tail = GetSegment(mLstSeg.Count - 1);
            if (head == null || tail == null) return false;

            Vector3 start_pt = GetPoint(0).Pos;
            Vector3 final_pt = GetPoint(mLstPoint.Count - 1).Pos;
            int k2 = 0;
            while (k2 < mLstSeg.Count)
            {
                UEBezierSeg seg = GetSegment(k2++);

                Vector3 p1 = seg.GetHeadPos();                          //解析线段头尾的坐标 p1 & p2
                Vector3 p2 = seg.GetTailPos();

                float fx = 0;
                float fz = 0;
                int result = UEMathUtil.UE_2DIntersectSS(ref fx, ref fz, start_pt.x, start_pt.z, final_pt.x, final_pt.z, p1.x, p1.z, p2.x, p2.z);   //判断是否相交
                if (result == 1)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        public int GetSegNum()
        {
            return mLstSeg == null ? 0 : mLstSeg.Count;
        }

        public int GetPointNum()
        {
            return mLstPoint == null ? 0 : mLstPoint.Count;
        }

        public UEBezierSeg GetSegment(int n)
        {
            if (n < 0 || n >= mLstSeg.Count)
                return null;
            else
                return mLstSeg[n];
        }

        public UEBezierPoint GetPoint(int n)
        {
            if (n < 0 || n >= mLstPoint.Count)
                return null;
            else
                return mLstPoint[n];
        }

        /// <summary>
        /// Builds fresh point objects and rebuilds segments on this object's own list, so the copy
        /// does not share points with the source. Init recomputes each segment's samples, and the
        /// source's Length is then written over the recomputed value.
        /// </summary>
        public override void CloneData(UEScnData data)
        {
            base.CloneData(data);

            UEScnDataBezier scn = data as UEScnDataBezier;
            if (scn != null)
            {
                NextPathID = scn.NextPathID;
                LoopType = scn.LoopType;
                PassMapVail = scn.PassMapVail;
                HighAccuracy = scn.HighAccuracy;
                PathMoveCurve = scn.PathMoveCurve;
                PathMoveCheckRadius = scn.PathMoveCheckRadius;
                ParadeCurve = scn.ParadeCurve;

                mLstPoint.Clear();
                int nPtCnt = scn.mLstPoint.Count;
                for (int i = 0; i < nPtCnt; i++)
                {
                    UEBezierPoint point = new UEBezierPoint();
                    point.CloneData(scn.mLstPoint[i]);
                    mLstPoint.Add(point);
                }

                mLstSeg.Clear();
                int nSegCnt = scn.mLstSeg.Count;
                for (int i = 0; i < nSegCnt; i++)
                {
                    UEBezierSeg seg = new UEBezierSeg();
                    Vector3 headCtrl = scn.mLstSeg[i].HeadCtrl;
                    Vector3 tailCtrl = scn.mLstSeg[i].TailCtrl;
                    int headIdx = scn.mLstSeg[i].HeadIdx;
                    int tailIdx = scn.mLstSeg[i].TailIdx;
                    seg.Init(mLstPoint, headIdx, tailIdx, headCtrl, tailCtrl);
                    seg.Length = scn.mLstSeg[i].Length;
                    mLstSeg.Add(seg);
                }
            }
        }

        public void GeneratePathMoveSamples()
        {
            float fCheck = PathMoveCheckRadius;
            // The spacing is never allowed below 5, whatever PathMoveCheckRadius holds.
            UEMathUtil.ClampFloor(ref fCheck, 5);
            LstPathMoveSamples.Clear();
            LstPathMoveAABBs.Clear();

            // Segments are refreshed first so that their sample lists, speeds and Acceleration
            // match the current points.
            if (mLstPoint.Count < 2 || mLstSeg.Count < 1) return;
            for (int i = 0; i < mLstSeg.Count; i++)
            {
                mLstSeg[i].UpdateSegment();
            }

            float sum_dLen = 0;                     // 当前已用距离
            float sum_dTime = 0;                    // 总计用时

            UEBezierPoint pPtStart = mLstPoint[0];
            UEBezierPoint pPtEnd = mLstPoint[mLstPoint.Count - 1];

            float fLastSpeed = pPtStart.Speed;
            UEBezierSample sampleHead = new UEBezierSample();
            sampleHead.Pos = pPtStart.Pos;
            sampleHead.Time = sum_dTime;
            sampleHead.Speed = pPtStart.Speed;
            LstPathMoveSamples.Add(sampleHead);

            AABB aabbHead = new AABB();
            aabbHead.AddVertex(pPtStart.Pos);

            // This indexes mLstPoint[i + 1] for every segment, so there must be fewer segments
            // than points.
            for (int i = 0; i < mLstSeg.Count; i++ )
            {
                UEBezierPoint pPtFrom = mLstPoint[i];
                UEBezierPoint pPtTo = mLstPoint[i + 1];
                UEBezierSeg pSeg = mLstSeg[i];

                for (int j = 0; j < pSeg.LstSamples.Count - 1; j++)
                {
                    UEBezierSample pSampleFrom = pSeg.LstSamples[j];
                    UEBezierSample pSampleTo = pSeg.LstSamples[j + 1];
                    Vector3 dVec = pSampleTo.Pos - pSampleFrom.Pos;
                    float dLen = UEMathUtil.Normalize(ref dVec);

                    Vector3 dSamplePos = pSampleFrom.Pos;
                    float dAmount = dLen;
                    // Emits a sample each time the distance since the last emitted sample reaches
                    // fCheck, and carries any leftover distance into the next piece. Example: with
                    // fCheck 20, 5 already covered and a piece 30 long, a sample is emitted 15
                    // into the piece, and the remaining 15 becomes the new running distance.
                    while (dAmount + sum_dLen > fCheck)
                    {
                        float add = fCheck - sum_dLen;
                        dSamplePos += dVec * add;
                        float v1 = Mathf.Sqrt(pSampleFrom.Speed * pSampleFrom.Speed + 2 * pSeg.Acceleration * add);
                        // Time for this step is distance over the average of the previous speed
                        // and the new speed, as for constant acceleration.
                        sum_dTime += (2 * add) / (fLastSpeed + v1);
                        fLastSpeed = v1;

                        aabbHead.AddVertex(dSamplePos);
                        aabbHead.CompleteCenterExts();

                        // Each emitted sample closes the box that has gathered every position
                        // since the previous emitted sample, and a new box starts at this sample.
                        // So there is always one box fewer than samples.
                        LstPathMoveAABBs.Add(aabbHead);

                        sampleHead = new UEBezierSample();
                        sampleHead.Pos = dSamplePos;
                        sampleHead.Time = sum_dTime;
                        sampleHead.Speed = fLastSpeed;
                        LstPathMoveSamples.Add(sampleHead);

                        aabbHead.Clear();
                        aabbHead.AddVertex(dSamplePos);

                        dAmount -= add;
                        sum_dLen = 0;
                    }

                    sum_dLen += dAmount;
                    sum_dTime += (2 * dAmount) / (pSampleTo.Speed + fLastSpeed);
                    fLastSpeed = pSampleTo.Speed;

                    // Nothing is added when the piece ended exactly on an emitted sample, since
                    // that position already starts the current box.
                    if (sum_dLen > 0) aabbHead.AddVertex(pSampleTo.Pos);
                }
            }

            // The end point closes the last box and becomes the final sample, carrying the total
            // time.
            aabbHead.AddVertex(pPtEnd.Pos);
            aabbHead.CompleteCenterExts();
            LstPathMoveAABBs.Add(aabbHead);

            sampleHead = new UEBezierSample();
            sampleHead.Pos = pPtEnd.Pos;
            sampleHead.Time = sum_dTime;
            sampleHead.Speed = fLastSpeed;
            LstPathMoveSamples.Add(sampleHead);
        }

        public override bool Load(UEBinaryFile fs, uint version)
        {
            if (fs == null || fs.Reader == null) return false;
			
			// Files newer than version 4 are rejected before anything is read. Older files omit
			// fields: version 1 and below has no path-move fields or stored samples, versions
			// below 3 have no point move flag, and versions below 4 have no ParadeCurve.
			if(version > 4u)
            {
                UELogMan.LogError("bezier data was exported by a newer editor!", LoggerFile.LF_DEFAULT);
                return false;
            }
            if (!base.Load(fs, version)) return false;

            if (version <= 1)
            {
                PathMoveCurve = false;
                PathMoveCheckRadius = 20;
            }
            else
            {
                PathMoveCurve = fs.Reader.ReadBoolean();
                PathMoveCheckRadius = fs.Reader.ReadSingle();
            }
            NextPathID = fs.Reader.ReadUInt32();
            LoopType = (BEZIER_LOOP)fs.Reader.ReadInt32();
            PassMapVail = fs.Reader.ReadBoolean();
            HighAccuracy = fs.Reader.ReadBoolean();

            if (version >= 4)
            {
                ParadeCurve = fs.Reader.ReadBoolean();
            }

            mLstPoint.Clear();
            int cntPoint = fs.Reader.ReadInt32();
            for (int i = 0; i < cntPoint; i++)
            {
                UEBezierPoint point = new UEBezierPoint();
                point.Pos = EditSLBinary.LoadVector3(fs);
                point.Dir = EditSLBinary.LoadVector3(fs);
                point.Speed = fs.Reader.ReadSingle();
                if (version >= 3) point.MoveActFlag = (SPECIAL_MOVE)fs.Reader.ReadInt32();
                mLstPoint.Add(point);
            }

            // Segments are read after all points, because Init immediately samples the curve
            // through indices into mLstPoint.
            mLstSeg.Clear();
            int cntSeg = fs.Reader.ReadInt32();
            for (int i = 0; i < cntSeg; i++)
            {
                UEBezierSeg seg = new UEBezierSeg();
                Vector3 headCtrl = EditSLBinary.LoadVector3(fs);
                Vector3 tailCtrl = EditSLBinary.LoadVector3(fs);
                int headIdx = fs.Reader.ReadInt32();
                int tailIdx = fs.Reader.ReadInt32();

                seg.Length = fs.Reader.ReadSingle();
                seg.Init(mLstPoint, headIdx, tailIdx, headCtrl, tailCtrl);
               
                mLstSeg.Add(seg);
            }

            // Stored samples and boxes are read back as they are, without calling
            // GeneratePathMoveSamples.
            if (version > 1)
            {
                LstPathMoveSamples.Clear();
                LstPathMoveAABBs.Clear();
                int pathCount = fs.Reader.ReadInt32();
                for (int i = 0; i < pathCount; ++i)
                {
                    UEBezierSample sample = new UEBezierSample();
                    sample.Pos = EditSLBinary.LoadVector3(fs);
                    sample.Time = fs.Reader.ReadSingle();
                    sample.Speed = fs.Reader.ReadSingle();
                    LstPathMoveSamples.Add(sample);
                }

                int aabbCount = fs.Reader.ReadInt32();
                for (int i = 0; i < aabbCount; ++i)
                {
                    AABB box = EditSLBinary.LoadAABB(fs);
                    LstPathMoveAABBs.Add(box);
                }
            }
            return true;
        }

        public override bool Save(UEBinaryFile fs)
        {
            if (fs == null || fs.Writer == null) return false;

            if (!base.Save(fs)) return false;

            // Always writes the full field set in the order Load reads for version 4 and later;
            // changing this order breaks Load.
            fs.Writer.Write(PathMoveCurve);
            fs.Writer.Write(PathMoveCheckRadius);
            fs.Writer.Write(NextPathID);
            fs.Writer.Write((int)LoopType);
            fs.Writer.Write(PassMapVail);
            fs.Writer.Write(HighAccuracy);
            fs.Writer.Write(ParadeCurve);

            int cntPoint = GetPointNum();
            fs.Writer.Write(cntPoint);
            for (int i = 0; i < cntPoint; i++)
            {
                UEBezierPoint point = mLstPoint[i];
                EditSLBinary.SaveVector3(fs, point.Pos);
                EditSLBinary.SaveVector3(fs, point.Dir);
                fs.Writer.Write(point.Speed);
                fs.Writer.Write((int)point.MoveActFlag);
            }

            int cntSeg = GetSegNum();
            fs.Writer.Write(cntSeg);
            for (int i = 0; i < cntSeg; i++)
            {
                UEBezierSeg seg = mLstSeg[i];
                // Each segment is refreshed before it is written, so the stored Length matches the
                // current points.
                seg.UpdateSegment();
                EditSLBinary.SaveVector3(fs, seg.HeadCtrl);
                EditSLBinary.SaveVector3(fs, seg.TailCtrl);
                fs.Writer.Write(seg.HeadIdx);
                fs.Writer.Write(seg.TailIdx);
                fs.Writer.Write(seg.Length);
            }

            // The samples and boxes are written as currently held; GeneratePathMoveSamples must be
            // called before saving if the points have changed.
            int nPathCount = LstPathMoveSamples.Count;
            fs.Writer.Write(nPathCount);
            for (int i = 0; i < nPathCount; ++i)
            {
                UEBezierSample sample = LstPathMoveSamples[i];
                EditSLBinary.SaveVector3(fs, sample.Pos);
                fs.Writer.Write(sample.Time);
                fs.Writer.Write(sample.Speed);
            }

            int nAABBCount = LstPathMoveAABBs.Count;
            fs.Writer.Write(nAABBCount);
            for (int i = 0; i < nAABBCount; ++i)
            {
                AABB box = LstPathMoveAABBs[i];
                EditSLBinary.SaveAABB(fs, box);
            }

            return true;
        }
    }
}
