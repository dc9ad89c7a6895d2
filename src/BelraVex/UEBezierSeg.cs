/*
 * Builds one cubic Bezier piece between two entries of a point list that it shares with its owner,
 * and turns it into a polyline of samples with time and speed. Init stores the list reference, the
 * two indices and the two control vectors, then calls UpdateSegment. UpdateSegment samples the
 * curve through Bezier, keeps only the samples where the direction turns, and sums their chord
 * lengths into Length. It then spreads a constant acceleration from the head point's Speed to the
 * tail point's Speed over that length. Vector gives a direction that blends the two points' Dir
 * values, separately from the curve shape.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 贝塞尔曲线内部，组成一条曲线的线段
/// </summary>
/// 
namespace BelraVex  
{
    public class UEBezierSeg
    {
        public UEBezierSeg()
        {
            LstSamples = new List<UEBezierSample>();
        }


        /// <summary>
        /// Index of this piece's start point in the shared point list; UpdateSegment and Bezier
        /// read positions through it, so it must stay in range whenever the list changes.
        /// </summary>
        public int HeadIdx { get; set; }

        public int TailIdx { get; set; }

        /// <summary>
        /// Bezier uses this as the absolute position of the second control point. UpdateSegment
        /// also normalises it as a direction to choose the sample count.
        /// </summary>
        public Vector3 HeadCtrl { get; set; }

        public Vector3 TailCtrl { get; set; }

        public float Length { get; set; }

        public float SegTime { get; set; }

        public float Acceleration { get; set; }

        /// <summary>
        /// Point list owned by the caller and shared by every segment built from it; this segment
        /// holds only indices into it, so removing or reordering points means changing HeadIdx and
        /// TailIdx too.
        /// </summary>
        private List<UEBezierPoint> mLstPoints;

        /// <summary>
        /// Polyline through the curve: the first entry is the head point, the last is the tail
        /// point, and the entries between are the turning samples kept by UpdateSegment.
        /// </summary>
        public List<UEBezierSample> LstSamples { get; private set; }

        public void Init(List<UEBezierPoint> lstPt, int idxHead, int idxTail, Vector3 ctrlHead, Vector3 ctrlTail)
        {
            mLstPoints = lstPt;
            HeadIdx = idxHead;
            TailIdx = idxTail;
            HeadCtrl = ctrlHead;
            TailCtrl = ctrlTail;
            // Samples are built here, so the points at both indices must already be in the list
            // when Init is called.
            UpdateSegment();
        }

        public void UpdateSegment()
        {
            if (mLstPoints.Count <= HeadIdx || mLstPoints.Count <= TailIdx) return;

            Vector3 Point0 = mLstPoints[HeadIdx].Pos;
            Vector3 Point1 = mLstPoints[TailIdx].Pos;

            float dis = (Point1 - Point0).magnitude;
            Vector3 cNorm = HeadCtrl;
            Vector3 tNorm = TailCtrl;
            cNorm.Normalize();
            tNorm.Normalize();
            float fCosA = Vector3.Dot(cNorm, tNorm);

            // Widens the chord by the sine of the angle between the control directions to get more
            // samples on more bent pieces. Example: a chord of 10 with perpendicular controls
            // gives 10 * (1 + 1) = 20 samples, with parallel controls 10; the result is then held
            // between 5 and 50.
            dis = dis * (1 + Mathf.Abs(Mathf.Sin(Mathf.Acos(fCosA))));
            int c = (int)(dis * 1f + 0.5f);
            UEMathUtil.Clamp(ref c, 5, 50);

            LstSamples.Clear();
            UEBezierSample sampleHead = new UEBezierSample();
            sampleHead.Pos = Point0;
            LstSamples.Add(sampleHead);
            Length = 0;

            // Holds the candidate one step ahead, so each pass can compare the direction into the
            // candidate with the direction out of it.
            Vector3 last = Bezier(1f / c);

            for (int i = 1; i < c - 1; i++)
            {
                float u = (float)(i + 1) / c;
                Vector3 cur = Bezier(u);

                int last_idx = LstSamples.Count - 1;
                Vector3 n1 = last - LstSamples[last_idx].Pos;
                Vector3 n2 = cur - last;
                if (n1.sqrMagnitude == 0 || n2.sqrMagnitude == 0) return;
                n1.Normalize();
                n2.Normalize();
                var dot = Mathf.Abs(Vector3.Dot(n1, n2));
                float angle = Mathf.Abs(dot);
                // A candidate is kept only when the two directions differ by more than a tiny
                // angle, so runs of nearly straight samples collapse into one chord. Length grows
                // by the chord from the last kept sample, which stays close to the arc length of
                // the skipped points.
                if (angle < 0.99998f) 
                {
                    UEBezierSample sampleInner = new UEBezierSample();
                    Length += (last - LstSamples[last_idx].Pos).magnitude;
                    sampleInner.Pos = last;
                    LstSamples.Add(sampleInner);
                }
                last = cur;
            }


            UEBezierSample sampleTail = new UEBezierSample();
            sampleTail.Pos = Point1;
            Length += (Point1 - LstSamples[LstSamples.Count - 1].Pos).magnitude;

            LstSamples.Add(sampleTail);

            float uhs = GetHeadSpeed();
            float uts = GetTailSpeed();
            // Under constant acceleration, time equals distance over average speed. Example:
            // Length 10, head speed 2, tail speed 3 gives SegTime 2 * 10 / 5 = 4 and Acceleration
            // (3 - 2) / 4 = 0.25.
            SegTime = (uhs + uts) > 0f ? 2 * Length / (uhs + uts) : float.MaxValue;

            Acceleration = (SegTime > float.Epsilon) ? ((uts - uhs) / SegTime) : float.MaxValue;
            float acc = 0;
            for (int i = 0; i < LstSamples.Count; i++)
            {
                UEBezierSample sample = LstSamples[i];
                if (i == 0)
                {
                    sample.Time = 0;
                    sample.Speed = uhs;
                }
                else if (i < LstSamples.Count - 1)
                {
                    acc += (sample.Pos - LstSamples[i - 1].Pos).magnitude;
                    // Uses v² = v0² + 2as along the running distance. With the numbers above, at s
                    // = 10 this gives sqrt(4 + 5) = 3, and the time (3 - 2) / 0.25 = 4 matches
                    // SegTime. When acceleration is close to zero, time becomes distance over the
                    // head speed.
                    sample.Speed = Mathf.Sqrt(uhs * uhs + 2 * Acceleration * acc);
                    sample.Time = Mathf.Abs(Acceleration) < float.Epsilon ? acc / uhs : (sample.Speed - uhs) / Acceleration;
                }
                else
                {
                    sample.Time = SegTime;
                    sample.Speed = uts;
                }
            }
        }

        public UEBezierPoint GetHeadPoint()
        {
            // Returns null instead of throwing when the list is missing or the index is negative
            // or past the end; the position and speed getters below turn that into zero.
            return mLstPoints != null && HeadIdx >= 0 && HeadIdx < mLstPoints.Count ? mLstPoints[HeadIdx] : null;
        }

        public UEBezierPoint GetTailPoint()
        {
            return mLstPoints != null && TailIdx >= 0 && TailIdx < mLstPoints.Count ? mLstPoints[TailIdx] : null;
        }

        public Vector3 GetHeadPos()
        {
            UEBezierPoint ptHead = GetHeadPoint();
            return ptHead == null ? Vector3.zero : ptHead.Pos;
        }

        public Vector3 GetTailPos()
        {
            UEBezierPoint ptTail = GetTailPoint();
            return ptTail == null ? Vector3.zero : ptTail.Pos;
        }

        public float GetHeadSpeed()
        {
            return GetHeadPoint() == null ? 0 : GetHeadPoint().Speed;
        }

        public float GetTailSpeed()
        {
            return GetTailPoint() == null ? 0 : GetTailPoint().Speed;
        }
            

        /// <summary>
        /// Evaluates the cubic in power form, with c = 3(p1 - p0), b = 3(p2 - p1) - c and a = p3 -
        /// p0 - c - b. With forward false, the endpoints and control points swap, so the same curve
        /// is walked from the tail back to the head.
        /// </summary>
        public Vector3 Bezier(float u, bool forward = true)
        {
            if (mLstPoints == null) return Vector3.zero;

            Vector3 p0 = !forward ? mLstPoints[TailIdx].Pos : mLstPoints[HeadIdx].Pos;
            Vector3 p3 = !forward ? mLstPoints[HeadIdx].Pos : mLstPoints[TailIdx].Pos;
            Vector3 p1 = !forward ? TailCtrl : HeadCtrl;
            Vector3 p2 = !forward ? HeadCtrl : TailCtrl;

            Vector3 a = Vector3.zero;
            Vector3 b = Vector3.zero;
            Vector3 c = Vector3.zero;
            Vector3 r = Vector3.zero;

            for (int i = 0; i < 3;i++)
            {
                c[i] = 3.0f * (p1[i] - p0[i]);
                b[i] = 3.0f * (p2[i] - p1[i]) - c[i];
                a[i] = p3[i] - p0[i] - c[i] - b[i];
            }

            for (int i = 0; i < 3; i++)
            {
                r[i] = a[i] * u * u * u + b[i] * u * u + c[i] * u + p0[i];
            }
            return r;
        }

        /// <summary>
        /// Rotates the head direction toward the tail direction by the fraction u of the angle
        /// between them, about their cross product, and blends the magnitude linearly. Example:
        /// magnitudes 2 and 4 at u = 0.5 give a vector of length 3 pointing halfway between them.
        /// Backward results are negated.
        /// </summary>
        public Vector3 Vector(float u, bool forward = true)
        {
            Vector3 vector1 = !forward ? mLstPoints[TailIdx].Dir : mLstPoints[HeadIdx].Dir;
            Vector3 vector2 = !forward ? mLstPoints[HeadIdx].Dir : mLstPoints[TailIdx].Dir;
            if (u <= 0)
            {
                return forward ? vector1 : -vector1;
            }
            if (u >= 1)
            {
                return forward ? vector2 : -vector2;
            }

            Vector3 tangent1 = vector1;
            Vector3 tangent2 = vector2;
            float m1 = tangent1.magnitude;
            tangent1.Normalize();
            float m2 = tangent2.magnitude;
            tangent2.Normalize();
            float d = Vector3.Dot(tangent1, tangent2);

            // A dot product just above 1 comes from rounding on parallel directions, which are
            // outside the domain of Acos, so the head direction is returned unchanged.
            if (d > 1)
            {
                return forward ? vector1 : -vector1;
            }
            if (d < -1)
            {
                d = -1;
            }

            float a = Mathf.Acos(d) * Mathf.Rad2Deg;
            a *= u;
            Vector3 normal = Vector3.Normalize(Vector3.Cross(tangent1, tangent2));
            Quaternion rot = Quaternion.AngleAxis(a, normal);
            tangent1 = rot * tangent1;

            if (forward)
            {
                return tangent1 * (m1 + (m2 - m1) * u);
            }
            else
            {
                return -tangent1 * (m1 + (m2 - m1) * u);
            }
        }
    }
}
