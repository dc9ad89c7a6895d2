/*
 * Static helpers for an NGUI-based Unity UI: screen and world coordinate conversion, driving
 * UIPlayTween groups, sizing sprites and textures, Bezier flight paths, prefab loading and release
 * through the BelraVex resource manager, sprite-sequence animation, hierarchy paths, markup and
 * platform-specific text, screenshots, URL textures and logical screen size. Most methods stand
 * alone, but some work in pairs. GetGameObjectPath and FindGameObjectByChildPath share
 * PATH_SELF_MARK and the '/' path form. CaptureScreenByWay fills a parameter set that
 * CaptureCamera renders and saves, and GetScreenShotPathByWay finds those files by the same names.
 * Shared state lives in static fields: a size-capped URL texture cache, a cache of resolved
 * platform text, and lazily computed logical screen dimensions, where the width needs the height
 * first.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;
using UEPlatform;


/// <summary>
/// All members are static, and the only state is in the static caches and screen-size fields below,
/// shared by every caller for the life of the process.
/// </summary>
public class UEUITools
{
    /// <summary>
    /// Upper bound for the frame search in MakeDynamicSprite: when a name lookup misses at an index
    /// of 20 or more, the scan stops with an error log.
    /// </summary>
    public const int DYNAMIC_SPRITE_MAX_FRAME_NUM = 20;
    /// <summary>
    /// Returned by GetGameObjectPath when the object is the root itself, and mapped back to the
    /// root object by FindGameObjectByChildPath.
    /// </summary>
    public const string PATH_SELF_MARK = "#PATH_SELF";

    /// <summary>
    /// Chooses whether SetSpriteName resizes the sprite to its atlas size: never, on every call, or
    /// only when the sprite had to switch atlas.
    /// </summary>
    public enum SpriteSetType
    {
        None = 0,
        Always = 1,
        ResizeIfAtlasChanged = 2,
    }

    public enum TweenStatus
    {
        PARTS_NAME_BREAK_WARING = 1,
        PARTS_NAME_BREAK_WARING_STAY,
        PARTS_NAME_BOSS_HP_MULSHAKE,
    }

    /// <summary>
    /// Once the URL texture cache holds 24 entries, LoadTextureFromUrl removes 16 of them before
    /// adding a new one, so the cache never grows past 24 entries.
    /// </summary>
    private const int TEXTURE_CACHE_MAX_NUM = 24;
    private const int TEXTURE_CACHE_REMOVE_NUM = 16;

    /// <summary>
    /// Downloaded textures keyed by URL, shared by every LoadTextureFromUrl coroutine; entries
    /// leave only through the eviction in that method.
    /// </summary>
    static Dictionary<string, Texture> msWwwTextureCache = new Dictionary<string, Texture>();

    /// <summary>
    /// Resolved results of GetTextByPlatfrom, keyed by the untrimmed source string; entries are
    /// only ever added, and only for text whose trimmed form starts with ##.
    /// </summary>
    static Dictionary<string, string> msPlatfromTextCache = new Dictionary<string, string>();

    /// <summary>
    /// Logical screen size, -1 until first computed; once set it is reused for the rest of the
    /// process, as nothing in this class resets it.
    /// </summary>
    static int msScreenOriWidth = -1;
    static int msScreenOriHeight = -1;

    /// <summary>
    /// Last safe-area size read from the platform; -1 means not yet read or reset.
    /// </summary>
    static int mScreenSafeWidth = -1;
    static int mScreenSafeHeight = -1;
    
    /// <summary>
    /// 获取屏幕坐标对应的世界坐标位置
    /// </summary>
    /// <param name="touchPos">屏幕坐标</param>
    /// <returns>世界坐标位置</returns>
    public static Vector3 GetWorldPos(Vector2 touchOrMousePos)
    {
        // Without a UI_2D camera the method returns zero, which callers cannot tell apart from a
        // real world origin.
        Camera cam = DlgRoot.Instance.GetCameraByLayer(DlgCamLayer.UI_2D);
        if (null == cam)
        {
            //EditorTest
            return Vector3.zero;
        }

        // The Vector2 converts to a Vector3 with z = 0, which ScreenToWorldPoint takes as the
        // distance from the camera.
        return cam.ScreenToWorldPoint(touchOrMousePos);
    }

    /// <summary>
    /// 获取世界坐标对应的屏幕坐标
    /// </summary>
    /// <param name="worldPos"></param>
    /// <returns></returns>
    public static Vector2 GetScreenPos(Vector3 worldPos)
    {
        Camera cam = DlgRoot.Instance.GetCameraByLayer(DlgCamLayer.UI_2D);
        if (null == cam)
        {
            //EditorTest
            return Vector2.zero;
        }

        // The implicit conversion to Vector2 drops z, the depth from the camera.
        return cam.WorldToScreenPoint(worldPos);
    }

    /// <summary>
    /// 判断屏幕坐标是否在指定UIRect内
    /// </summary>
    /// <param name="screenPos"></param>
    /// <param name="uiRect"></param>
    /// <returns></returns>
	public static bool IsScreenPosOnUIRect(Vector2 screenPos, UIRect uiRect)
	{
        // Uses the camera of the current NGUI event rather than the UI_2D camera used by
        // GetWorldPos, so the result depends on which camera handled the event; with none it
        // returns false.
        if (null == UICamera.currentCamera || null == uiRect)
        {
            return false;
        }

        Vector3 wordPos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);
        // worldCorners index 0 is bottom-left and index 2 is top-right, so comparing x and y
        // against them tests the rect's axis-aligned box.
        Vector3 bottomLeft = uiRect.worldCorners[0];
        Vector3 topRight = uiRect.worldCorners[2];


        // The comparisons are strict, so a point exactly on an edge counts as outside; z is
        // ignored.
        if (wordPos.x > bottomLeft.x && wordPos.x < topRight.x && wordPos.y > bottomLeft.y && wordPos.y < topRight.y)
        {
            return true;
        }

        return false;
	}

    /// <summary>
    /// 播放当前物体以及所有子物体上的UIPlayTween动画
    /// </summary>
    /// <param name="parent">对象</param>
    /// <param name="groupId">groupId相同的UIPlayTween才会播放</param>
    /// <param name="playForward">播放方向: true正向播放, false反向播放</param>
    /// <param name="continueIfPlaying">当UIPlayTween已经在播放时:
    /// true: 不会从动画开始继续播放(如删除该脚本会播放一次完整的)，false: 动画会从开始播放</param>
    /// <returns>动画是否被播放, true:是, false: 动画由于parent为空无法被播放</returns>
    public static bool PlayTween(GameObject parent, int groupId, bool playForward = true, bool continueIfPlaying = false)
    {
        // Adds or reconfigures the UIPlayTween on parent; the result is null when parent is null.
        UIPlayTween ipt = GetUIPlayTween(parent, groupId, playForward, continueIfPlaying);
        if (null != ipt)
        {
            // The direction is decided here by playForward, because GetUIPlayTween always sets
            // playDirection to Forward.
            ipt.Play(playForward, true);
            
            return true;
        }

		return false;
    }

    /// <summary>
    /// 停止parent上的动画
    /// </summary>
    /// <param name="parent">对象</param>
    /// <param name="groupId">groupId相同的UIPlayTween才会停止</param>
    public static void StopTween(GameObject parent, int groupId)
    {
        // The direction and continue flags do not matter for stopping, so fixed values are passed.
        UIPlayTween ipt = GetUIPlayTween(parent, groupId, true, false);
        if (null != ipt)
        {
            ipt.StopAll(false);
        }
    }

    /// <summary>
    /// 重置动画状态
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="groupId"></param>
    /// <param name="isBegin">从起始位置开始</param>
    /// <param name="isForceReset">忽略enabled状态</param>
    public static void ResetTween(GameObject parent, int groupId, bool isBegin = true, bool isForceReset = false)
    {
        UIPlayTween ipt = GetUIPlayTween(parent, groupId, true, false);
        if (null != ipt)
        {
            // Stopping first halts any running tween before its values are reset to the start or
            // end state.
            ipt.StopAll(false);
            ipt.ResetTween(isBegin, isForceReset, false);
        }
    }

    /// <summary>
    /// 播放当前物体以及所有子物体上的UIPlayTween动画
    /// </summary>
    /// <param name="parent">对象</param>
    /// <param name="groupId">groupId相同的UIPlayTween才会播放</param>
    /// <param name="playForward">播放方向: true正向播放, false反向播放</param>
    /// <param name="callback">回调函数</param>
    /// <param name="continueIfPlaying">当UIPlayTween已经在播放时:
    /// true: 不会从动画开始继续播放(如删除该脚本会播放一次完整的)，false: 动画会从开始播放</param>
    /// <returns>动画是否被播放, true:是, false: 动画由于parent为空无法被播放</returns>
    public static bool PlayTween(MonoBehaviour parent, int groupId, bool playForward = true, string callback = null, bool continueIfPlaying = false)
    {
        if (null != parent)
        {
            UIPlayTween ipt = GetUIPlayTween(parent.gameObject, groupId, playForward, continueIfPlaying);
            if (null != ipt)
            {
                // Clearing first means only the callback from the latest call runs on finish;
                // callbacks from earlier calls of this method are dropped.
                ipt.onFinished.Clear();
                // EventDelegate binds callback as a method name on parent, so that method has to
                // exist on this MonoBehaviour.
                ipt.onFinished.Add(new EventDelegate(parent, callback));
                // Unlike the GameObject overload, this returns Play's own result rather than a
                // fixed true.
                return ipt.Play(playForward, true);
            }
        }

        return false;
    }

    /// <summary>
    /// 重置动画状态
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="groupId"></param>
    /// <param name="isBegin">从起始位置开始</param>
    /// <param name="isForceReset">忽略enabled状态</param>
    public static void ResetTween(MonoBehaviour parent, int groupId, bool isBegin = true, bool isForceReset = false)
    {
        if (null != parent)
        {
            UIPlayTween ipt = GetUIPlayTween(parent.gameObject, groupId, true, false);
            if (null != ipt)
            {
                ipt.StopAll(false);
                ipt.ResetTween(isBegin, isForceReset, false);
            }
        }
    }

    /// <summary>
    /// Gets or adds the UIPlayTween on parent and overwrites its settings on every call, so values
    /// set in the inspector on that component do not survive. With includeChildren set, it drives
    /// tweens on parent and all descendants whose group matches groupId.
    /// </summary>
    private static UIPlayTween GetUIPlayTween(GameObject parent, int groupId, bool playForward, bool continueIfPlaying)
    {
        if (null != parent)
        {
            UIPlayTween ipt = UEMonoTools.GetOrAddComponent<UIPlayTween>(parent);
            if (null != ipt)
            {
                ipt.enabled = true;

                ipt.tweenGroup = groupId;
                ipt.includeChildren = true;
                // Trigger None keeps the component from starting on its own input events, so it
                // plays only through explicit Play calls.
                ipt.trigger = AnimationOrTween.Trigger.None;
                ipt.playDirection = AnimationOrTween.Direction.Forward;

                // continueIfPlaying turns off both reset flags, so a tween that is already running
                // carries on from where it is instead of restarting.
                if (continueIfPlaying)
                {
                    ipt.resetOnPlay = false;
                    ipt.resetIfDisabled = false;
                }
                else
                {
                    ipt.resetOnPlay = true;
                    ipt.resetIfDisabled = true;
                }

                // Disabled targets are not enabled on play, and targets stay enabled when the
                // tween finishes.
                ipt.ifDisabledOnPlay = AnimationOrTween.EnableCondition.DoNothing;
                ipt.disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;

                return ipt;
            }
        }
        return null;
    }

	/// <summary>
    /// 设置Sprite为图集的原始大小并且保持缩放大小一致
	/// </summary>
	/// <param name="sprite">贴图</param>
	/// <param name="keepScale">保持tranform的scale</param>
	public static void SnapSprite(UISprite sprite, bool keepScale = false)
	{
		// Does nothing when the sprite is null or its name is not found in the atlas.
		if (null != sprite)
		{
			UISpriteData sd = sprite.GetAtlasSprite();
			if (null != sd)
			{
				// The scale is saved before MakePixelPerfect, which may change localScale, so that
				// keepScale can restore it afterwards.
				Vector3 vScale = sprite.transform.localScale;
				// The size comes from the atlas sprite data; for example, a 64x32 entry sets the
				// widget to 64x32.
				sprite.SetDimensions(sd.width, sd.height);
				sprite.SetDirty();
                sprite.MakePixelPerfect();
				if (keepScale)
				{
					sprite.transform.localScale = vScale;
				}
			}
		}
	}

    /// <summary>
    /// 设置Texture为贴图的原始大小
    /// </summary>
    /// <param name="texture">贴图</param>
    public static void SnapTexure(UITexture texture)
    {
        if (null != texture)
        {
            Texture tex = texture.mainTexture;
            // The widget takes the texture's pixel size; for example, a 256x128 texture gives a
            // 256x128 widget.
            texture.SetDimensions(tex.width, tex.height);
            texture.SetDirty();
        }
    }

    /// <summary>
    /// 返回贝塞尔曲线上的随机点
    /// </summary>
    /// <param name="fromPoint"></param>
    /// <param name="toPoint"></param>
    /// <returns></returns>
    public static Vector3[] RandomPoints(Vector3 fromPoint, Vector3 toPoint)
    {
        // Ten points are produced. The first four slots only seed the two random control points,
        // and the loop then overwrites all ten slots with samples of the curve.
        Vector3[] returnPoints = new Vector3[10];
        Vector3 v3 = fromPoint;
        Vector3 v4 = fromPoint;

        // Each control-point coordinate is drawn between the two ends, passed low to high to
        // Random.Range, so both control points lie inside the box spanned by fromPoint and
        // toPoint; z stays at fromPoint.z.
        if (fromPoint.x < toPoint.x)
        {
            v3.x = UnityEngine.Random.Range(fromPoint.x, toPoint.x);
            v4.x = UnityEngine.Random.Range(fromPoint.x, toPoint.x);
        }
        else
        {
            v3.x = UnityEngine.Random.Range(toPoint.x, fromPoint.x);
            v4.x = UnityEngine.Random.Range(toPoint.x, fromPoint.x);
        }

        if (fromPoint.y < toPoint.y)
        {
            v3.y = UnityEngine.Random.Range(fromPoint.y, toPoint.y);
            v4.y = UnityEngine.Random.Range(fromPoint.y, toPoint.y);
        }
        else
        {
            v3.y = UnityEngine.Random.Range(toPoint.y, fromPoint.y);
            v4.y = UnityEngine.Random.Range(toPoint.y, fromPoint.y);
        }

        returnPoints[0] = fromPoint;
        returnPoints[1] = v3;
        returnPoints[2] = v4;
        returnPoints[3] = toPoint;

        // Samples t = 0.1, 0.2 ... 1.0 into slots 0 to 9, so fromPoint itself (t = 0) is not in
        // the result and slot 9 holds the t = 1.0 sample.
        for (int i = 1; i <= (returnPoints.Length); i++)
        {
            returnPoints[i - 1] = Bezier.GetPoint(fromPoint, v3, v4, toPoint, 0.1f * i);
        }
        return returnPoints;
    }
    /// <summary>
    /// 贝塞尔曲线上移动
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="fromPos"></param>
    /// <param name="toPos"></param>
    /// <param name="v3"></param>
    /// <param name="v4"></param>
    /// <param name="flyTime"></param>
    /// <param name="delayTime"></param>
    public static void MoveOnRandomBezier(GameObject obj, Vector3 fromPos, Vector3 toPos, Vector3 v3, Vector3 v4, 
        float flyTime, float delayTime = 0f, iTween.EaseType tweenType = iTween.EaseType.linear)
    {
        // Takes the same ten samples as RandomPoints, but with caller-supplied control points, so
        // the same inputs always give the same curve.
        Vector3[] returnPoints = new Vector3[10];
        for (int i = 1; i <= returnPoints.Length; i++)
        {
            returnPoints[i - 1] = Bezier.GetPoint(fromPos, v3, v4, toPos, 0.1f * i);
        }
        // iTween follows the samples as a path for flyTime seconds after delayTime, without
        // turning obj to face its direction of travel.
        iTween.MoveTo(obj, iTween.Hash("path", returnPoints, "delay", delayTime, "orienttopath", false, "time", flyTime, "easetype", tweenType));
    }

    /// <summary>
    /// 获取UIPanel
    /// </summary>
    /// <param name="resPath"></param>
    /// <param name="fromBundle"></param>
    /// <returns></returns>
    public static GameObject GetPanelPrefab(string resPath, bool fromBundle)
    {
        // The asset is loaded through CommonUtility; if it is not a GameObject or fails to load,
        // the result is null and nothing else happens.
        GameObject gameObj = CommonUtility.GetAsset(resPath, fromBundle) as UnityEngine.GameObject;

        if (null != gameObj)
        {
            UIResConfig resConfig = gameObj.GetComponent<UIResConfig>();
            if (null != resConfig)
            {
                // UIResConfig.Load runs on the prefab asset itself, not on an instance.
                resConfig.Load();
            }

			//对ui prefab做了特殊处理,如果没有立即释放一次的话,每次加载都是一个新的对象.
			if(BelraVex.BelraVexRoot.Root != null && BelraVex.BelraVexRoot.ResMgrImp != null)
				BelraVex.BelraVexRoot.ResMgr.ReleaseAsset(resPath, true);
        }


        return gameObj;
    }

    /// <summary>
    /// 获取Prefab
    /// </summary>
    /// <param name="resPath"></param>
    /// <returns></returns>
    public static GameObject GetPrefab(string resPath)
    {
        // Same as GetPanelPrefab, but without the bundle flag and without the immediate
        // ReleaseAsset call.
        GameObject gameObj = CommonUtility.GetAsset(resPath) as UnityEngine.GameObject;

        if (null != gameObj)
        {
            UIResConfig resConfig = gameObj.GetComponent<UIResConfig>();
            if (null != resConfig)
            {
                resConfig.Load();
            }
        }

        return gameObj;
    }

    /// <summary>
    /// 获取prefab
    /// </summary>
    /// <param name="resPath"></param>
    /// <param name="func"></param>
    /// <returns></returns>
    public static bool GetAsset(string resPath, Action<string, object> callback)
    {
        // Goes straight to the resource manager, which receives callback taking the path and the
        // loaded object; the bool is the manager's own result.
        return BelraVex.BelraVexRoot.ResMgr.GetAsset(resPath, callback);
    }

    /// <summary>
    /// 释放
    /// </summary>
    /// <param name="resPath"></param>
    public static void ReleaseAsset(string resPath, Action<string, object> func, bool releaseImmediately = true)
    {
        // Order of steps: drop func's registration for resPath, release without the immediate
        // flag, then optionally run a full memory cleanup.
        BelraVex.BelraVexRoot.ResMgr.ReleaseAssetCallback(resPath, func);
        BelraVex.BelraVexRoot.ResMgr.ReleaseAsset(resPath, false);
        // releaseImmediately only gates the global cleanup below; it is not passed on to
        // ReleaseAsset, which always gets false.
        if(releaseImmediately)
        {
            if (UEGlobal.GetXmlConfigMan() != null)
            {
                UEClientSpecialConf cfg = UEXmlConfigMan.GetInstance().GetConfig<UEClientSpecialConf>(UEXmlConfigMan.ConfigType.UEClientSpecialConf);
                if (cfg != null)
                {
                    // The cleanup runs only when the config manager exists and the client config
                    // enables CleanUpMemeryOnRleaseUIAsset; otherwise this step is skipped.
                    if (cfg.CleanUpMemeryOnRleaseUIAsset)
                    {
                        BelraVex.BelraVexRoot.Root.CleaningUpMemory(false);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// 表示物体灰色不可点状态，完美hack
    /// </summary>
    /// <param name="btn">控件</param>
    /// <param name="gray">灰色不可点状态</param>
    public static void SetGameObjectGray(GameObject go, bool gray)
    {
        // Passing true includes inactive children, so widgets that are hidden now are already gray
        // when they are shown later.
        UIWidget[] goWidgets = go.GetComponentsInChildren<UIWidget>(true);
        foreach (var widget in goWidgets)
        {
            widget.SetGray(gray);
        }
    }

    #region 动态sprite

    /// <summary>
    /// 让sprite类型的界面元素自动播放图集中动态序列帧
    /// </summary>
    /// <param name="sprite">目标sprite</param>
    /// <param name="animeTimeSpan">每帧时间</param>
    public static void MakeDynamicSprite(UISprite sprite, float ainmDeltaTime)
    {
        // Needs a sprite with an atlas and a name; a name missing from the atlas is logged and
        // nothing changes.
        if (null != sprite && null != sprite.atlas && !String.IsNullOrEmpty(sprite.spriteName))
        {
            if (sprite.atlas.GetSprite(sprite.spriteName) == null)
            {
                BelraVex.UELogMan.LogError("cant find " + sprite.spriteName, BelraVex.LoggerFile.LF_DEFAULT);
                return;
            }

            string spriteNamePre;
            int animIndex;
            // Frame names are a prefix plus a number after the last underscore, e.g. fx_3 gives
            // prefix fx_ and index 3; names without an underscore or a numeric tail stay static.
            if (sprite.spriteName.Contains("_") && GetAnimSpriteInfo(sprite.spriteName, out animIndex, out spriteNamePre))
            {
                List<string> animSpriteNames = new List<string>();
                animSpriteNames.Add(sprite.spriteName);

                // The scan goes forward from the next index, wraps once to 0 at the first missing
                // name, and stops on reaching the start index again. With frames fx_1 to fx_5 and
                // start fx_3, it adds fx_4 and fx_5, misses fx_6 and wraps, misses fx_0, adds fx_1
                // and fx_2, then stops at fx_3, giving fx_3, fx_4, fx_5, fx_1, fx_2.
                int curAnimIndex = animIndex + 1;
                // Indices are written without zero padding: index 4 builds fx_4, not fx_04.
                string name = spriteNamePre + curAnimIndex;
                bool rewind = true;
                while (true)
                {
                    UISpriteData sd = sprite.atlas.GetSprite(name);
                    if (null == sd)
                    {
                        // A miss at index 20 or above ends the scan, which also ends the loop when
                        // the start index is never found again after wrapping.
                        if (curAnimIndex >= DYNAMIC_SPRITE_MAX_FRAME_NUM)
                        {
                            BelraVex.UELogMan.LogError("curAnimIndex >= DYNAMIC_SPRITE_MAX_FRAME_NUM : " + spriteNamePre, BelraVex.LoggerFile.LF_DEFAULT);
                            break;
                        }
                        else
                        {
                            //从00开始跳转播放
                            if (rewind)
                            {
                                // Only the first miss wraps to 0; later misses step ahead one
                                // index, so gaps such as a missing fx_0 are passed over.
                                rewind = false;
                                curAnimIndex = 0;
                            }
                            else
                            {
                                ++curAnimIndex;
                            }
                        }
                    }
                    else
                    {
                        // Reaching the start index again closes the cycle; the start frame is
                        // already first in the list.
                        if (curAnimIndex == animIndex)
                        {
                            break;
                        }

                        animSpriteNames.Add(sd.name);
                        ++curAnimIndex;
                    }

                    name = spriteNamePre + curAnimIndex;
                }

                if (animSpriteNames.Count > 0)
                {
                    // On a reused UIChangeSpriteAnim, the new frame list and per-frame time
                    // replace any earlier settings before Reset is called.
                    UIChangeSpriteAnim isa = UEMonoTools.GetOrAddComponent<UIChangeSpriteAnim>(sprite.gameObject);
                    if (null != isa)
                    {
                        isa._ainmDeltaTime = ainmDeltaTime;
                        isa._animSpriteNames = animSpriteNames.ToArray();
                        isa.Reset();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Splits on underscores, parses the last piece as the index and trims it off the end to get
    /// the prefix, e.g. btn_12 gives 12 and btn_. On failure the index is -1 and the prefix is
    /// empty. An all-digit name with no underscore also parses, e.g. 12 gives an empty prefix.
    /// </summary>
    public static bool GetAnimSpriteInfo(string spriteName, out int animIndex, out string spriteNamePre)
    {
        animIndex = -1;
        spriteNamePre = String.Empty;

        //带标记
        string[] strArray = spriteName.Split(new char[] { '_' });
        if (null != strArray && strArray.Length > 0)
        {
            string token = strArray[strArray.Length - 1];
            //下标
            if (int.TryParse(token, out animIndex))
            {
                // TrimEnd removes any trailing run of the token's characters rather than the token
                // as a unit; it stops at the underscore, which the token cannot contain after the
                // split.
                spriteNamePre = spriteName.TrimEnd(token.ToCharArray());
                return true;
            }
        }

        return false;
    }

    #endregion

    #region models path
    /// <summary>
    /// 获取GameObject的Hierarchy
    /// </summary>
    /// <param name="gameObject"></param>
    /// <returns></returns>
    public static string GetHierarchy(GameObject gameObject)
    {
        // Double quotes are removed from NGUI's hierarchy string.
        return NGUITools.GetHierarchy(gameObject).Replace("\"", string.Empty);
    }

    /// <summary>
    /// 获取物体相对转换节点的路径
    /// </summary>
    /// <param name="gameObject">目标对象</param>
    /// <param name="root">转换节点物体</param>
    /// <param name="isAbsolute">是否使用全路径</param>
    /// <returns></returns>
    public static string GetGameObjectPath(GameObject gameObject, GameObject root, bool isAbsolute = true)
    {
        // In absolute mode the result is the full hierarchy with separators turned into '/'.
        string path = GetHierarchy(gameObject).Replace("\"", string.Empty);

        if (!isAbsolute)
        {
            string rootPath = GetHierarchy(root).Replace("\"", string.Empty);

            // In relative mode the root itself maps to PATH_SELF_MARK, and a descendant loses the
            // root path plus one separator character, e.g. root A/B and object A/B/C/D give C/D.
            // An object outside the root keeps its full path.
            if (path.Equals(rootPath))
            {
                return PATH_SELF_MARK;
            }
            else if (path.StartsWith(rootPath))
            {
                int rootPathLength = rootPath.Length;
                path = path.Substring(rootPathLength + 1, path.Length - rootPathLength - 1);
            }
        }

        // Backslashes become '/', the separator that Transform.Find expects in
        // FindGameObjectByChildPath.
        path = path.Replace("\\", "/");

        return path;
    }

    /// <summary>
    /// 根据相对转换节点的路径查找物体
    /// </summary>
    /// <param name="gameObject">转换节点物体</param>
    /// <param name="rootList">相对转换节点的子节点物体</param>
    /// <returns></returns>
    public static GameObject FindGameObjectByChildPath(GameObject gameObject, string path)
    {
        // A null object or an empty path yields null.
        if (null == gameObject || String.IsNullOrEmpty(path))
        {
            return null;
        }

        if (path.Equals(PATH_SELF_MARK))
        {
            return gameObject;
        }
        else
        {
            // Transform.Find resolves a '/'-separated path relative to gameObject and also finds
            // inactive children.
            Transform go = gameObject.transform.Find(path);
            if (null != go)
            {
                return go.gameObject;
            }
        }

        return null;
    }

    #endregion

    #region sprite
    public static void SetSpriteName(UISprite sprite, string spriteName, SpriteSetType resizeType = SpriteSetType.None)
    {
        if (null != sprite && !String.IsNullOrEmpty(spriteName))
        {
            // The atlas is looked up by sprite name through UIAtlasMan, so the sprite may move to
            // a different atlas.
            UIAtlas spriteAtlas = UIAtlasMan.Instance.GetAtlasBySpriteName(spriteName);
            if (null != spriteAtlas)
            {
                // This reference comparison decides both whether to reassign the atlas and, for
                // ResizeIfAtlasChanged, whether to resize.
                bool atlasChanged = (sprite.atlas != spriteAtlas);
                if (atlasChanged)
                {
                    sprite.atlas = spriteAtlas;
                }

                sprite.spriteName = spriteName;

                if (resizeType == SpriteSetType.Always)
                {
                    SnapSprite(sprite);
                }
                else if (resizeType == SpriteSetType.ResizeIfAtlasChanged)
                {
                    if (atlasChanged)
                    {
                        SnapSprite(sprite);
                    }
                }
            }
            else
            {
                // When no atlas holds the name, the sprite is cleared rather than left showing its
                // old image.
                sprite.atlas = null;
                sprite.spriteName = null;
            }
        }
    }
    #endregion


    #region texts
    /// <summary>
    /// 获取文本中的所有表情符号
    /// </summary>
    /// <param name="text">原始文本</param>
    public static List<string> GetSymbols(string text)
    {
        // Returns NGUI markup symbols in order of appearance, e.g. [ff0000]Hi[-] gives [ff0000]
        // and [-]. The string parameter is a local copy, so the caller's text is unchanged.
        List<string> symList = new List<string>();
        if (null != text)
        {
            int count = 0;
            int endIndex = text.Length;

            while (count < endIndex)
            {
                char c = text[count];
                if (c == '[')
                {
                    int symCode = 0;
                    bool newLine = false;
                    bool grayColor = false;
                    bool inheritColor = false;
                    bool strikeThrough = false;
                    bool plainTxt = false;
                    int currentSymbolLength = count;
                    // ParseSymbol moves currentSymbolLength past a valid symbol starting at count;
                    // an unmatched '[' fails and is stepped over like any other character.
                    if (NGUIText.ParseSymbol(text, ref currentSymbolLength, null, false, ref symCode, ref newLine, ref grayColor, ref inheritColor, ref strikeThrough, ref plainTxt))
                    {
                        symList.Add(text.Substring(count, currentSymbolLength - count));
                        // The symbol is cut out and count is not advanced, so back-to-back symbols
                        // such as [b][i] are both found.
                        text = text.Remove(count, currentSymbolLength - count);
                        endIndex = text.Length;
                        continue;
                    }
                }
                ++count;
            }
        }

        return symList;
    }

    /// <summary>
    /// Joins all symbols in their original order, e.g. [ff0000]a[b]c gives [ff0000][b]; the result
    /// is empty when there are none.
    /// </summary>
    public static string GetInheritSimbol(string text)
    {
        string retStr = String.Empty;

        List<string> symList = GetSymbols(text);

        if (null != symList && symList.Count > 0)
        {
            retStr = symList[symList.Count - 1];

            for (int i = symList.Count - 2; i >= 0; --i)
            {
                retStr = symList[i] + retStr;
            }
        }

        return retStr;

    }
    #endregion

    #region button
    /// <summary>  
    /// 设置按钮回调  
    /// </summary>  
    /// <param name="btns"></param>  
    /// <param name="callback"></param>  
    public static void SetBtnsOnClickCallback(DlgButton[] btns, DlgButton.ButtonDelegate callback)
    {
        // A null array or callback does nothing, and null entries are skipped.
        if (null != btns && null != callback)
        {
            for (int i = 0; i < btns.Length; ++i)
            {
                if (null != btns[i])
                {
                    btns[i].SetOnClickCallback(callback);
                }
            }
        }
    }
    #endregion

    /// <summary>  
    /// 返回一个浮点数，表示手机屏幕大小，单位英寸,包括虚拟按键的物理屏幕大小,(没有dpi的情况下返回-1)  
    /// </summary>  
    public static float GetScreenSize()
    {
        // Diagonal pixels divided by dpi gives inches: 1920x1080 at 440 dpi is about 2203 / 440 =
        // 5.0. The result is -1 when Unity reports a dpi of 0.
        float diagonalPixels = -1;
        if (Screen.dpi != 0)
        {
            diagonalPixels = Mathf.Sqrt(Screen.height * Screen.height + Screen.width * Screen.width) / Screen.dpi;
        }
        return diagonalPixels;
    }

    #region custom functions
    /// <summary>
    /// 去除掉字符串中的手动换行符
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string RemoveNewLine(string str)
    {
        // Null or empty input is returned as it is.
        if (string.IsNullOrEmpty(str))
        {
            return str;
        }
        // First removes the two-character sequence backslash-n as stored in raw text, then real
        // line breaks in the current platform's form.
        string s = str.Replace("\\n", string.Empty);
        return s.Replace(System.Environment.NewLine, string.Empty);
    }

    #endregion

    #region capture screen

    public static void CaptureScreen(Rect rect)
    {
        // The folder is created when missing, and the file name is fixed, so each capture replaces
        // the previous one.
        string path = BelraVex.BelraVexRoot.PersistentDataPath + "/ScreenShot";

        if (Directory.Exists(path))
        {
            Application.CaptureScreenshot(path+"/ScreenShotFull.png");
        }
        else
        {
            Directory.CreateDirectory(path);
            Application.CaptureScreenshot(path+"/ScreenShotFull.png");
        }

        string filePath = path + "/ScreenShotFull.png";
        if (File.Exists(filePath))
        {
            byte[] bytes = File.ReadAllBytes(filePath);
            Texture2D texture = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
            texture.LoadImage(bytes);
        }
    }

    //texture, 用于猜图和关卡图片挑战与通关展示
    public static Texture2D CaptureScreenshot2(Rect rect)
    {
        // Reads the rect from the currently active render target into a new texture, placing it at
        // the texture's origin.
        Texture2D screenImage = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        screenImage.ReadPixels(rect, 0, 0);
        screenImage.Apply();
        
        byte[] bytes = screenImage.EncodeToPNG();
        string writePath = BelraVex.BelraVexRoot.PersistentDataPath + "/Screenshot.png";
        // Each call overwrites the same Screenshot.png; the returned texture belongs to the
        // caller.
        File.WriteAllBytes(writePath, bytes);
        Debug.Log(string.Format("截屏了一张图片: {0}", writePath));

        return screenImage;
    }

    public static void CaptureScreenByWay(UEConfig.ScreenShotType type)
    {
        // Starts from a full-screen rect with no cameras and the fixed watermark; each case then
        // picks which cameras render and the file name.
        UEScreenShotParam param = new UEScreenShotParam();
        param.ShotRect = new Rect(0, 0, Screen.width, Screen.height);
        param.UICamera = null;
        param.MainCamera = null;
        param.WMType = UEWaterMarkType.WMT_FIXED;
        
        param.ShotType = type;
        // SST_FULL renders the scene and then the UI, SST_MAINCAMERA renders only the scene, and
        // SST_WATERMARK and SST_SHARE render only the watermark camera of their type. Any other
        // type keeps no cameras and no file name.
        switch (type)
        {
            case UEConfig.ScreenShotType.SST_FULL:
                param.UICamera = DlgRoot.Instance.GetCameraByLayer(DlgCamLayer.UI_2D);
                param.MainCamera = BelraVex.BelraVexRoot.UECamera.Camera; 
                param.Shotfilename = "ScreenShotFull.jpg";

                break;
            case UEConfig.ScreenShotType.SST_MAINCAMERA:
                param.MainCamera = BelraVex.BelraVexRoot.UECamera.Camera;
                param.Shotfilename = "ScreenShotCamera.jpg";
                break;
            case UEConfig.ScreenShotType.SST_WATERMARK:
                param.WMType = UEWaterMarkType.WMT_FLEX;
                param.Shotfilename = "ScreenShotOnlyWaterMark.jpg";
                break;
            case UEConfig.ScreenShotType.SST_SHARE:
                param.WMType = UEWaterMarkType.WMT_SHARE;
                param.Shotfilename = "ScreenShotShare.jpg";
                break;
        }

        CaptureCamera(param);
    }

    /// <summary>
    /// Builds the same file names that CaptureScreenByWay writes under UEWaterMark.ScreenShotPath
    /// and gives the path only when that file exists; for example, SST_SHARE looks for
    /// ScreenShotShare.jpg.
    /// </summary>
    public static bool GetScreenShotPathByWay(UEConfig.ScreenShotType type, out string path)
    {
        string waterp;
        waterp = UEWaterMark.ScreenShotPath;
        switch (type)
        {
            case UEConfig.ScreenShotType.SST_FULL:
                waterp += "/ScreenShotFull.jpg";

                break;
            case UEConfig.ScreenShotType.SST_MAINCAMERA:
                waterp += "/ScreenShotCamera.jpg";
                break;
            case UEConfig.ScreenShotType.SST_WATERMARK:
                waterp += "/ScreenShotOnlyWaterMark.jpg";
                break;
            case UEConfig.ScreenShotType.SST_SHARE:
                waterp += "/ScreenShotShare.jpg";
                break;
        }

        if (File.Exists(waterp))
        {
            path = waterp;
            return true;
        }

        path = null;
        return false;
    }

    public static void CaptureCamera(UEScreenShotParam param)
    {
    	try
    	{
			// The render texture matches the size of the shot rect, and each camera is pointed at
			// it and rendered in turn.
			RenderTexture currentRT = new RenderTexture((int)param.ShotRect.width, (int)param.ShotRect.height, 1);
			// Order matters: the main camera renders first, then the UI, then the watermark, so
			// later cameras draw on top of earlier ones unless they clear the target.
			if (null != param.MainCamera)
			{
				param.MainCamera.targetTexture = currentRT;
				param.MainCamera.Render();
			}
			
			if (null != param.UICamera )
			{
				param.UICamera.targetTexture = currentRT;
				param.UICamera.Render();
			}

            // The watermark camera is chosen by type; a type without one adds no overlay.
            Camera wmCam = UEWaterMark.GetCamera(param.WMType);
            if (null != wmCam)
			{
                wmCam.targetTexture = currentRT;
                wmCam.Render();
			}

			// ReadPixels copies from the active render texture, so it has to be set before
			// reading.
			RenderTexture.active = currentRT;

			Texture2D screenImage = new Texture2D((int)param.ShotRect.width, (int)param.ShotRect.height, TextureFormat.RGB24, false);
			screenImage.ReadPixels(param.ShotRect, 0, 0);
			screenImage.Apply();


			// Cameras are pointed back at the screen before the render texture is released,
			// otherwise they would keep rendering into a destroyed target.
			if (null != param.MainCamera)
			{
				param.MainCamera.targetTexture = null;
			}
			
			if (null != param.UICamera)
			{
				param.UICamera.targetTexture = null;
			}

            if (null != wmCam)
			{
                wmCam.targetTexture = null;
			}

			RenderTexture.active = null;

			currentRT.DiscardContents();
			currentRT.Release();
			GameObject.Destroy(currentRT);
			
			// The image is encoded as JPG, written under ScreenShotPath and then destroyed;
			// nothing is returned.
			byte[] bytes = screenImage.EncodeToJPG();
			String path = UEWaterMark.ScreenShotPath;
			// CreateDirectory also succeeds when the folder already exists.
			if (!File.Exists(path))
			{
				Directory.CreateDirectory(path);
			}
			path = path + "/" + param.Shotfilename;
			File.WriteAllBytes(path,bytes);
			GameObject.Destroy(screenImage);
    	}
		catch(Exception e)
    	{
			// Any failure is logged and not rethrown, so callers get no signal.
			BelraVex.UELogMan.LogException(e, BelraVex.LoggerFile.LF_DEFAULT);
    	}
    }
    #endregion

    public static void CopyText(string text)
    {
        UEPlatform.UEPlatformUtil.Get().CopyTextToSystemClipboard(text);
    }
    /// <summary>
    /// 根据Url设置UITexture对象图片
    /// </summary>
    public static IEnumerator LoadTextureFromUrl(string url, UITexture texture)
    {
        // Runs as a coroutine; a null widget or an empty URL ends it at once.
        if (null == texture || String.IsNullOrEmpty(url))
        {
            yield break;
        }

        Texture cachedTexture;
        // 不需要重新下载
        if (null != msWwwTextureCache && msWwwTextureCache.TryGetValue(url, out cachedTexture))
        {
            texture.mainTexture = cachedTexture;
            if (null != cachedTexture)
            {
            }
            yield break;
        }

        // 重新下载
        WWW www = new WWW(url);
        // Yields until the download finishes.
        yield return www;

        if (null != www.bytes)
        {

        }

        Texture tex = www.texture;
        www.Dispose();
        www = null;

        texture.mainTexture = tex;
        // 缓存下载的内容
        if (null != msWwwTextureCache && !msWwwTextureCache.ContainsKey(url))
        {
            // At 24 entries, the first 16 keys in the dictionary's enumeration order are removed
            // and Resources.UnloadUnusedAssets can free textures that are no longer referenced;
            // the new entry is added afterwards.
            if (msWwwTextureCache.Count >= TEXTURE_CACHE_MAX_NUM)
            {
                string[] keysArray = new string[msWwwTextureCache.Keys.Count];
                msWwwTextureCache.Keys.CopyTo(keysArray, 0);

                for (int i = 0; i < TEXTURE_CACHE_REMOVE_NUM; ++i)
                {
                    msWwwTextureCache.Remove(keysArray[i]);
                }

                Resources.UnloadUnusedAssets();
            }

            msWwwTextureCache.Add(url, tex);
        }
    }

    public static string GetColorString(Color32 col)
    {
        // For example, Color32(255, 128, 0, a) gives [FF8000]; alpha is left out.
        return string.Format("[{0:X2}{1:X2}{2:X2}]", col.r, col.g, col.b);
    }

    public static Color32 CovertStringToColor(string clr)
    {
        // A leading '[' is skipped, so markup like [FF8000] and bare hex both start parsing at the
        // digits.
        int start = clr.StartsWith("[") ? 1 : 0;
        Color32 color = NGUIText.ParseColor32(clr, start);
        return color;
    }

    /// <summary>
    /// Text starting with ## holds ^-separated entries: DEFAULT:text, NAME:text or
    /// NAME&amp;channel:text, where NAME is a GAME_ID member. An entry applies when the enum's
    /// number matches the SDK game ID and, if a channel is given, the channel matches too. The last
    /// entry that applies wins, else the DEFAULT text, else empty. For example,
    /// ##DEFAULT:Hi^NAME&amp;7:Yo gives Yo only on channel 7 of that game. Any other text is
    /// returned unchanged.
    /// </summary>
    public static string GetTextByPlatfrom(string src)
    {
        try
        {
            if (!String.IsNullOrEmpty(src))
            {
                string tempStr = src.Trim();
                if (tempStr.StartsWith("##"))
                {
                    string retText = null;
                    // The cache key is the original src, so the same text with different
                    // surrounding spaces is parsed separately.
                    if (null != msPlatfromTextCache && msPlatfromTextCache.TryGetValue(src, out retText))
                    {
                        return retText;
                    }

                    tempStr = tempStr.Substring(2, tempStr.Length - 2);
                    string[] textArray = tempStr.Split(new char[] { '^' });

                    string defaultText = String.Empty;
                    string allConfigedText = String.Empty;
                    bool allConfiged = false;
                    if (null != textArray)
                    {
                        for (int i = 0; i < textArray.Length; i++)
                        {
                            if (!String.IsNullOrEmpty(textArray[i]))
                            {
                                string configedText = textArray[i].Trim();

                                //默认文本
                                if (configedText.StartsWith("DEFAULT:", StringComparison.CurrentCultureIgnoreCase))
                                {
                                    string specifiedText = configedText.Substring(8, configedText.Length - 8);
                                    defaultText = specifiedText;
                                }
                                else
                                {
                                    // An entry without ':' or with an unknown GAME_ID name throws,
                                    // and the catch below returns src unchanged without caching
                                    // it.
                                    int indexOfLabel = configedText.IndexOf(':');
                                    string label = configedText.Substring(0, indexOfLabel);

                                    string gameIDName;
                                    string filterChannelIDName;

                                    bool filterChannelIDFlag = false;
                                    
                                    if (label.Contains("&"))
                                    {
                                        // The first '&' in the whole entry lies inside label,
                                        // because label is its prefix, so this index also splits
                                        // label.
                                        int indexOfGameID = configedText.IndexOf('&');

                                        gameIDName = label.Substring(0, indexOfGameID);
                                        filterChannelIDName = label.Substring(indexOfGameID + 1, label.Length - indexOfGameID - 1);
                                        
                                        filterChannelIDFlag = true;
                                    }else
                                    {
                                        gameIDName = label;
                                        filterChannelIDName = String.Empty;

                                        filterChannelIDFlag = false;
                                    }

                                    
                                    GAME_ID gameID = (GAME_ID)Enum.Parse(typeof(GAME_ID), gameIDName);
                                    string gameIDStr = ((int)gameID).ToString();

                                    string lastGameID = SDKMan.GetInstance().GetGameID();
                                    string lastChannelID = SDKMan.GetInstance().GetChannelID();
                                    
                                    // The enum value is compared as a decimal string with the SDK
                                    // game ID; for example, a member with value 12 matches "12".
                                    bool gameIDFlag = gameIDStr.Equals(lastGameID, StringComparison.CurrentCultureIgnoreCase);

                                    bool channalIDFlag = !filterChannelIDFlag || filterChannelIDName.Equals(lastChannelID, StringComparison.CurrentCultureIgnoreCase);

                                    if (gameIDFlag && channalIDFlag)
                                    {
                                        // Everything after the first ':' is taken whole, so the
                                        // text itself may contain more colons.
                                        string allConfigedStr = configedText.Substring(indexOfLabel + 1, configedText.Length - indexOfLabel - 1);
                                        allConfigedText = allConfigedStr;

                                        allConfiged = true;
                                    }
                                }
                            }
                        }
                    }

                    retText = allConfiged ? allConfigedText : defaultText;
                    if (null != msPlatfromTextCache)
                    {
                        // TryGetValue above found no entry for src, so Add does not collide with
                        // an existing key.
                        msPlatfromTextCache.Add(src, retText);
                    }

                    return retText;
                }
            }

        }
        catch (Exception e)
        {
            BelraVex.UELogMan.LogError("GetTextByPlatfrom error, e == "+e, BelraVex.LoggerFile.LF_DEFAULT);
            return src;
        }

        return src;
    }

    /// <summary>
    /// 去掉字符串中含有半角和全角的"[&RRGGBB]" 这种文字颜色的表示
    /// </summary>
    /// <param name="text">原始文本</param>
    /// <returns>去掉"[&RRGGBB]" 这种文字颜色的文本</returns>
    public static string StripSymbols(string text)
    {
        // With colorful chat on, NGUI strips in a single pass. Otherwise stripping repeats until
        // the text stops changing, which also removes symbols that only form once an inner one is
        // gone: [[ff0000]ff0000]x becomes [ff0000]x and then x.
        if (UEFunctionSwtich.Get().CheckFuncSwitch(UEFunctionSwtich.FUNC_TYPE.FUNC_COLORFUAL_CHAT))
        {
            return NGUIText.StripSymbols(text);
        }

        string textDup = text;
        string retStr = null;

        while (true)
        {
            retStr = NGUIText.StripSymbols(textDup);

            // Null or empty input also stops the loop, and NGUI's result for it is returned.
            if (string.IsNullOrEmpty(textDup) || textDup.Equals(retStr))
            {
                break;
            }

            textDup = retStr;
        }

        return retStr;
    }

    #region logical screen size

    /// <summary>
    /// Computes and caches both values; the width depends on the height, so the height is computed
    /// first either way.
    /// </summary>
    public static void InitScreenWidthAndHeight()
    {
        GetScreenOriWidth();
        GetScreenOriHeight();
    }

    public static int GetScreenOriWidth()
    {
        if(msScreenOriWidth < 0)
        {
            // The width is the logical height times the current Screen aspect ratio, rounded:
            // height 1080 with Screen 2340x1080 gives round(1080 * 2.1667) = 2340.
            msScreenOriWidth = Mathf.RoundToInt(GetScreenOriHeight() * GetScreenRate());
        }

        return msScreenOriWidth;
    }

    public static int GetScreenOriHeight()
    {
        if (msScreenOriHeight < 0)
        {
            // The shorter device side is taken as the height whatever the orientation; for
            // example, a 1080x2340 device gives 1080.
            if (UEPlatformUtil.Get().GetDeviceScreenHeight() < UEPlatformUtil.Get().GetDeviceScreenWidth())
            {
                msScreenOriHeight = UEPlatformUtil.Get().GetDeviceScreenHeight();
                BelraVex.UELogMan.LogError("GetScreenOriHeight < android " + msScreenOriHeight, BelraVex.LoggerFile.LF_DEFAULT);
            }
            else
            {
                msScreenOriHeight = UEPlatformUtil.Get().GetDeviceScreenWidth();
                BelraVex.UELogMan.LogError("GetScreenOriHeight > android " + msScreenOriHeight, BelraVex.LoggerFile.LF_DEFAULT);
            }
        }

        return msScreenOriHeight;
    }

    public static float GetScreenRate()
    {
        // The integer size is converted to float, so a zero height gives Infinity or NaN rather
        // than an exception.
        return ((float)Screen.width) / Screen.height;
    }

    public static float GetScreenOrAspectRatio(int width, int height)
    {
        return ((float)width) / height;
    }
    #endregion


    #region screen safe

    public static void ResetScreenSafeWidthHeight()
    {
        // Restores the -1 marker; the getters below query the platform on every call.
        if (mScreenSafeHeight > 0 || mScreenSafeWidth > 0)
        {
            mScreenSafeWidth = -1;
            mScreenSafeHeight = -1;
        }
    }

    public static int GetScreenSafeWidth()
    {
        mScreenSafeWidth = UEPlatform.UEPlatformUtil.Get().GetScreenSafeWidth();
        return mScreenSafeWidth;
    }

    public static int GetScreenSafeHeight()
    {
        mScreenSafeHeight = UEPlatform.UEPlatformUtil.Get().GetScreenSafeHeight();
        return mScreenSafeHeight;
    }
    #endregion

    public static bool IsFullPath(string path)
    {
        // Any '.' anywhere counts, e.g. ui/panel.prefab gives true and ui/panel gives false.
        return path.Contains(".");
    }
}
