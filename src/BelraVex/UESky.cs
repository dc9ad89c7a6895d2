using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// The sky and weather of the scene: the sky textures and fog that regions change for a while,
    /// the region that changed them last, and rain and snow.
    /// </summary>
    public class UESky
    {
        public string SkyCapTex { get; private set; }

        public string SkyFrontTex { get; private set; }

        public string SkyBackTex { get; private set; }

        public Color FogColor { get; private set; }

        public float FogStartDistance { get; private set; }

        public float FogEndDistance { get; private set; }

        /// <summary>
        /// Seconds the last change blends over.
        /// </summary>
        public float TransSecond { get; private set; }

        /// <summary>
        /// The region whose environment is on; 0 is the scene's own.
        /// </summary>
        public uint RegionID { get; private set; }

        public bool IsRaining { get; private set; }

        public bool IsThundering { get; private set; }

        public bool IsSnowing { get; private set; }

        public bool IsBigSnow { get; private set; }

        /// <summary>
        /// The weather follows this transform, the camera.
        /// </summary>
        public Transform WeatherFollow { get; private set; }

        public void ChangeEnvironment(string cap, string front, string back, Color fogcolor, float fogstart, float fogend, float transsecond, uint regionid)
        {
            SkyCapTex = cap;
            SkyFrontTex = front;
            SkyBackTex = back;
            FogColor = fogcolor;
            FogStartDistance = fogstart;
            FogEndDistance = fogend;
            TransSecond = transsecond;
            RegionID = regionid;
        }

        /// <summary>
        /// Goes back to the scene's own environment; only the region that changed it may, unless
        /// force.
        /// </summary>
        public void ResumeEnvironment(float transsecond, uint regionid, bool force)
        {
            if (!force && RegionID != 0 && RegionID != regionid)
            {
                return;
            }
            SkyCapTex = null;
            SkyFrontTex = null;
            SkyBackTex = null;
            TransSecond = transsecond;
            RegionID = 0;
        }

        public void SetRaining(bool raining, Transform follow, bool thundering)
        {
            IsRaining = raining;
            IsThundering = raining && thundering;
            WeatherFollow = follow;
        }

        public void SetSnowing(bool snowing, Transform follow, bool bigsnow, uint regionid)
        {
            IsSnowing = snowing;
            IsBigSnow = snowing && bigsnow;
            WeatherFollow = follow;
        }
    }
}
