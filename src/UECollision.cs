using UnityEngine;

/// <summary>
/// Moves and traces against the ground of the current world, as its height map gives it.
/// Without a loaded height map the ground is taken to be where the object already is.
/// </summary>
public class UECollision
{
    // A ray is followed in steps of this length when it is traced against the ground.
    public const float RAY_STEP = 0.25f;
    public const uint HIT_GROUND = (uint)UEDefines.COLLISION_RESULT.ER_NAV_MESH;

    private static BelraVex.UECollideHMap GetHMap()
    {
        UEWorld world = UEGlobal.GetCurWorld();
        BelraVex.UECollideHMap hmap = world == null ? null : world.GetCollideHMap();
        return (hmap != null && hmap.IsLoaded()) ? hmap : null;
    }

    private static bool GetGround(Vector3 pos, out float height, out Vector3 normal)
    {
        normal = Vector3.up;
        height = pos.y;
        BelraVex.UECollideHMap hmap = GetHMap();
        if (hmap == null)
            return false;
        height = hmap.GetPosHeight(pos, out normal);
        return true;
    }

    /// <summary>
    /// The ground's height under pos.
    /// </summary>
    public static float VertRayTraceEnvHeight(Vector3 pos)
    {
        float height;
        Vector3 normal;
        GetGround(pos, out height, out normal);
        return height;
    }

    /// <summary>
    /// Moves the object along its direction; with TraceGnd it stays on the ground.
    /// </summary>
    public static bool ObjectGroundMove(ObjectMoveCD cd)
    {
        Vector3 pos = cd.Pos + cd.Dir * cd.Velocity * cd.TimeSec;
        if (cd.TraceGnd)
        {
            float height;
            Vector3 normal;
            if (GetGround(pos, out height, out normal))
            {
                pos.y = height;
                cd.Normal = normal;
            }
        }
        cd.Pos = pos;
        return true;
    }

    /// <summary>
    /// Moves the host's box; it lands on the ground it would sink into.
    /// </summary>
    public static bool HostGroundMove(HostMoveCD cd)
    {
        Vector3 vel = cd.VelDirH * cd.Speed + cd.ClipVel;
        Vector3 center = cd.Center + vel * cd.TimeSec;
        float height;
        Vector3 normal;
        cd.Blocked = false;
        cd.OnSurface = false;
        if (GetGround(center, out height, out normal) && center.y - cd.Extents.y <= height)
        {
            center.y = height + cd.Extents.y;
            cd.OnSurface = true;
            cd.TPNormal = normal;
            cd.ClipVel.y = 0;
        }
        cd.ActualVel = cd.TimeSec > 0 ? (center - cd.Center) / cd.TimeSec : Vector3.zero;
        cd.Center = center;
        return true;
    }

    /// <summary>
    /// Walks the box at the wished speed; it stays on the ground, falling to it when above.
    /// </summary>
    public static bool FullGroundMove(MoveTraceInfo info)
    {
        Vector3 vel = info.WishDir * info.WishSpd;
        vel.y = info.Velocity.y - info.Gravity * info.TimeSec;
        if (vel.y < info.MaxFallSpd)
            vel.y = info.MaxFallSpd;
        Vector3 end = info.Start + vel * info.TimeSec;
        float height;
        Vector3 normal;
        if (GetGround(end, out height, out normal) && end.y - info.Extent.y <= height)
        {
            end.y = height + info.Extent.y;
            vel.y = 0;
            info.TPNormal = normal;
        }
        info.Velocity = vel;
        info.End = end;
        return true;
    }

    /// <summary>
    /// Sweeps the box along Delta; Fraction tells how far it went before the ground stopped it.
    /// </summary>
    public static bool CollideWithEnv(EnvTraceInfo info)
    {
        info.Fraction = 1.0f;
        float height;
        Vector3 normal;
        if (!GetGround(info.Start, out height, out normal))
        {
            info.StartSolid = false;
            return false;
        }
        info.StartSolid = info.Start.y - info.Extent.y < height;
        if (info.StartSolid)
        {
            info.Fraction = 0;
            return true;
        }
        int steps = Mathf.Max(1, Mathf.CeilToInt(info.Delta.magnitude / RAY_STEP));
        for (int i = 1; i <= steps; i++)
        {
            float f = (float)i / steps;
            Vector3 p = info.Start + info.Delta * f;
            GetGround(p, out height, out normal);
            if (p.y - info.Extent.y < height)
            {
                info.Fraction = (float)(i - 1) / steps;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Drops the box from pos to the ground: hitPos is where its bottom lands.
    /// </summary>
    public static bool VertAABBTrace(Vector3 pos, Vector3 extent, ref Vector3 hitPos, ref Vector3 hitNormal)
    {
        float height;
        Vector3 normal;
        if (!GetGround(pos, out height, out normal))
            return false;
        hitPos = new Vector3(pos.x, height, pos.z);
        hitNormal = normal;
        return true;
    }

    /// <summary>
    /// Follows the ray up to dist; the first point under the ground is the ground's hit.
    /// </summary>
    public static bool RayTrace(Vector3 origin, Vector3 dir, float dist, out BelraVex.UETraceRt rt, uint mask = 0xffffffff)
    {
        rt = new BelraVex.UETraceRt();
        if (dir.sqrMagnitude < 1e-6f)
            return false;
        dir = dir.normalized;
        bool hit = (mask & HIT_GROUND) != 0 && RayTraceGround(origin, dir, dist, rt);

        // In front of the ground: the players and NPCs for the full mask, the furniture where the
        // mask names it; the nearest hit is kept.
        UEWorld world = UEGlobal.GetCurWorld();
        if (world == null)
            return hit;
        BelraVex.UERayTrace trace = new BelraVex.UERayTrace();
        trace.ray = new Ray(origin, dir);
        trace.traceDist = dist;
        trace.traceRt = rt;
        if (mask == 0xffffffff)
            hit |= world.RayTrace(trace, RAYTRACE_PURPOSE.PICK_OBJECT);
        if ((mask & (uint)UEDefines.COLLISION_RESULT.ER_HOME_FURNITURE) != 0)
            hit |= world.RayTrace(trace, RAYTRACE_PURPOSE.TRACE_HOMELAND_BUILD);
        return hit;
    }

    private static bool RayTraceGround(Vector3 origin, Vector3 dir, float dist, BelraVex.UETraceRt rt)
    {
        if (GetHMap() == null)
            return false;
        for (float d = 0; d <= dist; d += RAY_STEP)
        {
            Vector3 p = origin + dir * d;
            float height;
            Vector3 normal;
            GetGround(p, out height, out normal);
            if (p.y <= height)
            {
                rt.hitDist = d;
                rt.hitPos = new Vector3(p.x, height, p.z);
                rt.hitNormal = normal;
                rt.hitEntity = HIT_GROUND;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sweeps the box against the brushes of the current world: the pieces of furniture of a home
    /// house (the buildings are not in the height map). Fraction, HitFlags and ClipPlane tell the
    /// nearest brush met.
    /// </summary>
    public static bool AABBCollideWithBrush(BelraVex.BrushTraceInfo info)
    {
        UEWorld world = UEGlobal.GetCurWorld();
        if (world == null || info == null)
            return false;
        return world.BrushTrace(info);
    }

    /// <summary>
    /// Pulls the camera at back in toward playerpos while it would be under the ground.
    /// </summary>
    public static void AnimCameraTrace(Vector3 playerpos, Vector3 offset, ref Vector3 back)
    {
        float scale = 1.0f;
        CameraTrace(playerpos, offset, ref back, ref scale);
    }

    /// <summary>
    /// Traces the camera from start along delta; pos and scale give how far it may go.
    /// </summary>
    public static void CameraTrace(Vector3 start, Vector3 delta, ref Vector3 pos, ref float scale)
    {
        EnvTraceInfo info = new EnvTraceInfo();
        info.Start = start;
        info.Delta = delta;
        info.Extent = Vector3.zero;
        if (CollideWithEnv(info))
        {
            scale = info.Fraction;
            pos = start + delta * info.Fraction;
        }
    }
}
