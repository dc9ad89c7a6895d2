/*
 * Shows the demo player with id 26 at ModelPos, raised by a height offset, in a chosen skin and
 * gender. SetSkinId and ChangeGender reuse the existing demo player when its gender fits and
 * otherwise create a new one through LoadDemoPlayer. SetSkinId's reuse and every LoadDemoPlayer
 * call end in PlaceDemoPlayer, which sets position, facing, scale and visibility.
 */
using UnityEngine;

/// <summary>
/// Skin preview: a show player of the host's profession, in the gender given, wearing the skin.
/// The height offset lifts it above ModelPos.
/// </summary>
public class DlgSkinDemoPlayer : Dlg3DViewPort
{
    // Its own show player: 25 is the skill preview's, 29 the one that wears the host's skin.
    public const int DEMO_PLAYER_ID = 26;

    public Transform ModelPos;

    private uint mSkinID;
    /// <summary>
    /// Stays at -1 until ChangeGender sets a gender; while it is -1, LoadDemoPlayer uses the host's
    /// gender.
    /// </summary>
    private int mGender = -1;
    private float mScale = 1.0f;
    private float mYOffSet;

    public void ChangeGender(int getHostPlayer)
    {
        // A repeated gender does nothing, so calling this again with the same value is cheap.
        if (mGender == getHostPlayer)
        {
            return;
        }
        mGender = getHostPlayer;
        UEDemoPlayer demo = UEGlobal.GetDemoPlayerMan() == null ? null : UEGlobal.GetDemoPlayerMan().GetDemoPlayer(DEMO_PLAYER_ID);
        // An existing demo of this gender is kept as it is; its skin and placement are not
        // touched.
        if (demo != null && demo.Info != null && demo.Info.gender == mGender)
        {
            return;
        }
        LoadDemoPlayer();
    }

    public void SetSkinId(uint getSkinID, float scale, float yOffSet)
    {
        mSkinID = getSkinID;
        mScale = scale;
        mYOffSet = yOffSet;

        UEDemoPlayer demo = UEGlobal.GetDemoPlayerMan() == null ? null : UEGlobal.GetDemoPlayerMan().GetDemoPlayer(DEMO_PLAYER_ID);
        // With no gender chosen any existing demo is reused; otherwise its gender must match, so
        // mGender 1 and a demo of gender 0 lead to LoadDemoPlayer.
        if (demo != null && demo.Info != null && (mGender < 0 || demo.Info.gender == mGender))
        {
            demo.SetNewSkin(mSkinID);
            PlaceDemoPlayer(demo);
            return;
        }
        LoadDemoPlayer();
    }

    private void LoadDemoPlayer()
    {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        UEDemoPlayerMan demoMan = UEGlobal.GetDemoPlayerMan();
        if (host == null || demoMan == null)
        {
            return;
        }
        DemoPlayerInfo info = new DemoPlayerInfo();
        info.pid = DEMO_PLAYER_ID;
        info.profession = host.Profession;
        info.gender = mGender < 0 ? host.Gender : mGender;
        info.skinId = mSkinID;
        PlaceDemoPlayer(demoMan.CreateDemoPlayer(info));
    }

    private void PlaceDemoPlayer(UEDemoPlayer demo)
    {
        if (demo == null)
        {
            return;
        }
        Vector3 pos = ModelPos != null ? ModelPos.position : Vector3.zero;
        // Only the height is offset: ModelPos at (0,1,0) with offset 0.5 places the model at
        // (0,1.5,0).
        demo.SetPos(pos + new Vector3(0, mYOffSet, 0));
        if (ModelPos != null)
        {
            demo.SetDir(ModelPos.forward);
        }
        demo.SetDestObjScale(mScale);
        demo.Visible = true;
    }

    public override void OnHide()
    {
        // Hiding only makes the demo invisible and does not destroy it, so a later SetSkinId can
        // reuse it.
        UEDemoPlayer demo = UEGlobal.GetDemoPlayerMan() == null ? null : UEGlobal.GetDemoPlayerMan().GetDemoPlayer(DEMO_PLAYER_ID);
        if (demo != null)
        {
            demo.Visible = false;
        }
        base.OnHide();
    }
}
