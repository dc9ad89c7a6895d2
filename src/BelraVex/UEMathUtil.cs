using System;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Float helpers of the engine layer; "H" functions work in the horizontal (x, z) plane.
    /// </summary>
    public class UEMathUtil
    {
        public const float FLOAT_EPSILON = 0.00001f;

        public static bool FloatEqual(float a, float b)
        {
            return Mathf.Abs(a - b) < FLOAT_EPSILON;
        }

        public static void Clamp<T>(ref T value, T min, T max) where T : IComparable<T>
        {
            if (value.CompareTo(min) < 0)
            {
                value = min;
            }
            else if (value.CompareTo(max) > 0)
            {
                value = max;
            }
        }

        /// <summary>
        /// Raises value to at least min.
        /// </summary>
        public static void ClampFloor<T>(ref T value, T min) where T : IComparable<T>
        {
            if (value.CompareTo(min) < 0)
            {
                value = min;
            }
        }

        /// <summary>
        /// Lowers value to at most max.
        /// </summary>
        public static void ClampRoof<T>(ref T value, T max) where T : IComparable<T>
        {
            if (value.CompareTo(max) > 0)
            {
                value = max;
            }
        }

        /// <summary>
        /// A time stored in whole milliseconds, in seconds.
        /// </summary>
        public static float ConvertToFloat(int value)
        {
            return value / 1000.0f;
        }

        public static float RadianToDegree(float radian)
        {
            return radian * Mathf.Rad2Deg;
        }

        public static float MagnitudeH(Vector3 v)
        {
            return Mathf.Sqrt(v.x * v.x + v.z * v.z);
        }

        /// <summary>
        /// Makes v unit length and returns the length it had; a zero vector stays zero.
        /// </summary>
        public static float Normalize(ref Vector3 v)
        {
            float len = v.magnitude;
            if (len > FLOAT_EPSILON)
            {
                v /= len;
            }
            else
            {
                v = Vector3.zero;
                len = 0.0f;
            }
            return len;
        }

        /// <summary>
        /// Where segment (x1,z1)-(x2,z2) crosses segment (x3,z3)-(x4,z4): 1 when they cross, 0
        /// when they do not or are parallel.
        /// </summary>
        public static int UE_2DIntersectSS(ref float fx, ref float fz, float x1, float z1, float x2, float z2, float x3, float z3, float x4, float z4)
        {
            float d1x = x2 - x1;
            float d1z = z2 - z1;
            float d2x = x4 - x3;
            float d2z = z4 - z3;
            float denom = d1x * d2z - d1z * d2x;
            if (Mathf.Abs(denom) < FLOAT_EPSILON)
            {
                return 0;
            }
            float t = ((x3 - x1) * d2z - (z3 - z1) * d2x) / denom;
            float u = ((x3 - x1) * d1z - (z3 - z1) * d1x) / denom;
            if (t < 0.0f || t > 1.0f || u < 0.0f || u > 1.0f)
            {
                return 0;
            }
            fx = x1 + t * d1x;
            fz = z1 + t * d1z;
            return 1;
        }

        public static int Ceil(float value)
        {
            return Mathf.CeilToInt(value);
        }

        /// <summary>
        /// value plus offset, cut to a whole number toward zero.
        /// </summary>
        public static int FloatToInt(float value, float offset)
        {
            return (int)(value + offset);
        }

        public static uint FloatToUInt(float value)
        {
            return value <= 0.0f ? 0u : (uint)value;
        }

        public static float DegreeToRadian(float degree)
        {
            return degree * Mathf.Deg2Rad;
        }

        public static float Magnitude(Vector3 v)
        {
            return v.magnitude;
        }

        public static float SqrMagnitudeH(Vector3 v)
        {
            return v.x * v.x + v.z * v.z;
        }

        /// <summary>
        /// A server fixed-point number with 16 fraction bits.
        /// </summary>
        public static float Fix16ToFloat(int value)
        {
            return value / 65536.0f;
        }

        /// <summary>
        /// A server fixed-point number with 8 fraction bits.
        /// </summary>
        public static float Fix8ToFloat(int value)
        {
            return value / 256.0f;
        }

        /// <summary>
        /// A facing sent as a byte, 256 steps to the turn from +z toward +x.
        /// </summary>
        public static Vector3 DecompressDirH(int dir)
        {
            float angle = (dir & 0xff) * (Mathf.PI * 2.0f / 256.0f);
            return new Vector3(Mathf.Sin(angle), 0.0f, Mathf.Cos(angle));
        }

        /// <summary>
        /// A facing sent as two bytes: the low one the turn as in DecompressDirH, the high one the
        /// pitch, 256 steps from straight down to straight up.
        /// </summary>
        public static Vector3 DecompressDir(int dir)
        {
            float pitch = (((dir >> 8) & 0xff) / 255.0f - 0.5f) * Mathf.PI;
            Vector3 h = DecompressDirH(dir);
            float cos = Mathf.Cos(pitch);
            return new Vector3(h.x * cos, Mathf.Sin(pitch), h.z * cos);
        }
    }
}
