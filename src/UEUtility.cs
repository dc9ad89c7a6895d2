using UnityEngine;

/// <summary>
/// Colours of names and qualities, and yaw angles (radians about the up axis, 0 along +z).
/// </summary>
public class UEUtility
{
    /// <summary>
    /// Name colours by their index in the name colour table.
    /// </summary>
    public enum OBJECT_NAME_COLOR
    {
        WHITE = 5,
        INVADER = 10,
        COMRADE = 11,
        ENEMY = 12,
        RED_TEAM = 13,
        BLUE_TEAM = 14,
    }

    private static readonly Color32[] sNameColors = new Color32[]
    {
        new Color32(255, 255, 255, 255), new Color32(200, 200, 200, 255), new Color32(120, 220, 120, 255),
        new Color32(90, 160, 255, 255), new Color32(200, 120, 255, 255), new Color32(255, 255, 255, 255),
        new Color32(255, 200, 80, 255), new Color32(255, 150, 60, 255), new Color32(255, 90, 90, 255),
        new Color32(180, 40, 40, 255), new Color32(220, 100, 255, 255), new Color32(80, 230, 80, 255),
        new Color32(255, 60, 60, 255), new Color32(255, 80, 80, 255), new Color32(80, 140, 255, 255),
    };

    // white, green, blue, purple, orange, red, gold: quality 0 upward, and the text colour table.
    private static readonly Color32[] sQualityColors = new Color32[]
    {
        new Color32(255, 255, 255, 255), new Color32(120, 220, 120, 255), new Color32(90, 160, 255, 255),
        new Color32(200, 120, 255, 255), new Color32(255, 150, 60, 255), new Color32(255, 80, 80, 255),
        new Color32(255, 215, 0, 255),
    };

    // Horizontal distance beyond which each profession's target is dropped, by profession.
    private static readonly float[] sProfUnSelectDist = new float[] { 30f, 30f, 40f, 40f, 30f, 40f, 40f };

    public static Color32 GetObjectNameColor(int idx)
    {
        if (idx < 0 || idx >= sNameColors.Length)
            idx = (int)OBJECT_NAME_COLOR.WHITE;
        return sNameColors[idx];
    }

    public static Color32 GetObjectNameColor(OBJECT_NAME_COLOR color)
    {
        return GetObjectNameColor((int)color);
    }

    /// <summary>
    /// 0 for no league relation, 1 for the host's own league, 2 for an enemy league.
    /// </summary>
    public static Color32 GetLeagueNameColor(int type)
    {
        switch (type)
        {
            case 1: return GetObjectNameColor(OBJECT_NAME_COLOR.COMRADE);
            case 2: return GetObjectNameColor(OBJECT_NAME_COLOR.ENEMY);
        }
        return GetObjectNameColor(OBJECT_NAME_COLOR.WHITE);
    }

    public static Color32 GetQualityColor32(int quality)
    {
        if (quality < 0 || quality >= sQualityColors.Length)
            quality = 0;
        return sQualityColors[quality];
    }

    public static string GetQualityColorStr(int quality)
    {
        return GetColorStr(quality);
    }

    /// <summary>
    /// The NGUI colour tag, "[rrggbb]", of the text colour idx.
    /// </summary>
    public static string GetColorStr(int idx)
    {
        Color32 c = GetQualityColor32(idx);
        return string.Format("[{0:x2}{1:x2}{2:x2}]", c.r, c.g, c.b);
    }

    public static float GetProfUnSelectDist(int profession)
    {
        if (profession < 0 || profession >= sProfUnSelectDist.Length)
            return sProfUnSelectDist[0];
        return sProfUnSelectDist[profession];
    }

    public static float Vector3ToYaw(Vector3 dir)
    {
        return Mathf.Atan2(dir.x, dir.z);
    }

    public static Vector3 YawToVector(float yaw)
    {
        return new Vector3(Mathf.Sin(yaw), 0, Mathf.Cos(yaw));
    }

    /// <summary>
    /// Brings yaw into [0, 2 PI).
    /// </summary>
    public static void ClampYaw(ref float yaw)
    {
        float full = Mathf.PI * 2;
        yaw %= full;
        if (yaw < 0)
            yaw += full;
    }
}
