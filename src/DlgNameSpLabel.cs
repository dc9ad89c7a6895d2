/*
 * Lays out a name label, an optional title sprite to its left and two rows of extra sprites that
 * extend outward from the left and right edges. SetName, SetMilitaryTitle and SetMilitaryTitleShow
 * each call ResetPosition, which centres the label (or the title and label together) on x = 0 and
 * then re-stacks both side rows. New side sprites are copies of the hidden _UISprite template.
 * Each is placed just past the previous sprite on its side, so adding a sprite only positions the
 * new one, while removing one re-stacks that whole side. The left row starts at the title's left
 * edge when the title is active, otherwise at the label's; the right row always starts at the
 * label's right edge.
 */
using System.Collections.Generic;
using UnityEngine;

public class DlgNameSpLabel : MonoBehaviour
{
    public UILabel _nameLabel = null;
    public UISprite _MilitaryTitleSprite = null;
    /// <summary>
    /// Template that CreateSp copies. Awake hides it so only the copies show.
    /// </summary>
    public UISprite _UISprite = null;
    /// <summary>
    /// Gap in local units placed before every side sprite, including the first one, which sits
    /// _space away from the name or title edge.
    /// </summary>
    public float _space = 0;
    /// <summary>
    /// Both lists are ordered from nearest the name outward, so index 0 is the sprite next to the
    /// title or label.
    /// </summary>
    List<UISprite> LeftSpList = new List<UISprite>();
    List<UISprite> RightSpList = new List<UISprite>();

    void Awake()
    {
        _UISprite.gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        // The title is hidden each time the component is enabled, so callers must show it again
        // through SetMilitaryTitleShow. No re-layout happens here.
        _MilitaryTitleSprite.gameObject.SetActive(false);
    }

    public void SetName(string str)
    {
        // An unchanged name returns without re-layout. A null str also returns, because
        // Equals(null) is false and the second test catches it.
        if (_nameLabel.text.Equals(str) || str == null)
        {
            return;
        }
        _nameLabel.text = str;
        // The label is resized to fit the new text before ResetPosition reads its width.
        _nameLabel.AssumeNaturalSize();
        ResetPosition();
    }

    void ResetPosition()
    {
        if (_MilitaryTitleSprite.gameObject.activeSelf)
        {
            // Worked example: title width 40 and label width 100, both at scale 1, give a total of
            // 140. The title centre is -70 + 20 = -50 (span -70..-30) and the label centre is 70 -
            // 50 = 20 (span -30..70), so the two touch with no gap and the pair is centred on 0.
            float totlaW = _MilitaryTitleSprite.width * _MilitaryTitleSprite.transform.localScale.x + _nameLabel.width * _nameLabel.transform.localScale.x;//名称的长度

            Vector3 pos = _MilitaryTitleSprite.transform.localPosition;
            pos.x = -totlaW * 0.5f + _MilitaryTitleSprite.width * _MilitaryTitleSprite.transform.localScale.x * 0.5f;
            _MilitaryTitleSprite.transform.localPosition = pos;

            pos = _nameLabel.transform.localPosition;
            pos.x = totlaW * 0.5f - _nameLabel.width * _nameLabel.transform.localScale.x * 0.5f;
            _nameLabel.transform.localPosition = pos;
        }
        else
        {
            // With no title, only the label's x is reset to 0; its y and z are kept.
            Vector3 pos = _nameLabel.transform.localPosition;
            pos.x = 0;
            _nameLabel.transform.localPosition = pos;
        }
        // The side rows are re-stacked after the name moves, because every side sprite is placed
        // relative to the title or label edges.
        RestLeftPostion();
        RestRightPostion();
    }
    /// <summary>
    /// 设置称号名
    /// </summary>
    /// <param name="spName"></param>
    public void SetMilitaryTitle(string spName)
    {
        // A new sprite name can change the title width, so the layout is redone even when the
        // title is hidden (in that case it only re-centres the label).
        UEUITools.SetSpriteName(_MilitaryTitleSprite, spName);
        ResetPosition();
    }

    public void SetMilitaryTitleShow(bool isShow)
    {
        // Re-layout happens only when the visibility actually changes.
        if (_MilitaryTitleSprite.gameObject.activeSelf != isShow)
        {
            _MilitaryTitleSprite.gameObject.SetActive(isShow);
            ResetPosition();
        }
    }
    /// <summary>
    /// 添加左边sprite
    /// </summary>
    /// <param name="spName"></param>
    /// <param name="atlas">默认为主atlas</param>
    /// <returns></returns>
    public UISprite AddLeftSp(string spName, UIAtlas atlas = null)
    {
        // After Add, Count - 2 is the index of the previous left sprite. For the first sprite it
        // is -1, so GetSpEndPos returns the title or label left edge. Example: edge at -70, _space
        // 5 and sprite width 20 put the centre at -70 - 5 - 10 = -85.
        UISprite sp = CreateSp(spName, atlas);
        LeftSpList.Add(sp);

        Vector3 pos = GetSpEndPos(true, LeftSpList.Count - 2);
        pos.x -= _space;
        pos.x -= sp.width * 0.5f;
        sp.transform.localPosition = pos;
        return sp;
    }

    public UISprite AddRightSp(string spName, UIAtlas atlas = null)
    {
        UISprite sp = CreateSp(spName, atlas);
        RightSpList.Add(sp);
        // Mirror of AddLeftSp: the new sprite is placed to the right of the previous right sprite,
        // or of the label's right edge when it is the first.
        Vector3 pos = GetSpEndPos(false, RightSpList.Count - 2);
        pos.x += _space;
        pos.x += sp.width * 0.5f;
        sp.transform.localPosition = pos;
        return sp;
    }

    /// <summary>
    /// 移除Sp
    /// </summary>
    /// <param name="sp"></param>
    public void RemoveSp(UISprite sp)
    {
        // The sprite is removed from whichever list holds it, and only that side is re-stacked to
        // close the gap. A sprite found in neither list is still destroyed if it is non-null.
        if (LeftSpList.Remove(sp))
        {
            RestLeftPostion();
        }
        if (RightSpList.Remove(sp))
        {
            RestRightPostion();
        }
        if(sp != null)
            UEMonoTools.Destroy(sp.gameObject, false);
    }

    public void Clear()
    {
        // Both lists are walked from the end before being emptied, so later adds start again from
        // the name edge.
        for (int i = LeftSpList.Count - 1; i >= 0; i--)
        {
            UEMonoTools.Destroy(LeftSpList[i], false);
        }
        for (int i = RightSpList.Count - 1; i >= 0; i--)
        {
            UEMonoTools.Destroy(RightSpList[i], false);
        }
        LeftSpList.Clear();
        RightSpList.Clear();
    }

    void RestLeftPostion()
    {
        // Recomputes every left sprite from scratch. offX starts at the anchor's scaled left edge,
        // and each step moves left by half the previous width, then _space, then half the current
        // width. Example: edge -70, space 5, widths 20 and 30 give centres at -85 and -85 - 10 - 5
        // - 15 = -115.
        Transform transform = _MilitaryTitleSprite.gameObject.activeSelf ? _MilitaryTitleSprite.transform : _nameLabel.transform;//优先算上称号

        int width = _MilitaryTitleSprite.gameObject.activeSelf ? _MilitaryTitleSprite.width : _nameLabel.width;

        float offX = transform.localPosition.x - width * 0.5f * transform.localScale.x;

        // y and z are copied from the anchor, so the side sprites share its row.
        Vector3 leftP = new Vector3();
        leftP.x = transform.localPosition.x;
        leftP.y = transform.localPosition.y;
        leftP.z = transform.localPosition.z;
        for (int i = 0; i < LeftSpList.Count; i++)
        {
            if (i > 0)
            {
                offX -= LeftSpList[i - 1].width * 0.5f;
            }
            offX -= _space;
            offX -= LeftSpList[i].width * 0.5f;
            leftP.x = offX;
            LeftSpList[i].transform.localPosition = leftP;
        }
    }

    void RestRightPostion()
    {
        // The right row always anchors to the label, because the title only ever sits to the
        // label's left.
        Transform transform = _nameLabel.transform;
        int width = _nameLabel.width;

        float offX = transform.localPosition.x + width * 0.5f * transform.localScale.x;

        Vector3 rightP = new Vector3();
        rightP.x = transform.localPosition.x;
        rightP.y = transform.localPosition.y;
        rightP.z = transform.localPosition.z;
        for (int i = 0; i < RightSpList.Count; i++)
        {
            if (i > 0)
            {
                offX += RightSpList[i - 1].width * 0.5f;
            }
            offX += _space;
            offX += RightSpList[i].width * 0.5f;
            rightP.x = offX;
            RightSpList[i].transform.localPosition = rightP;
        }
    }

    /// <summary>
    /// 获取边界值
    /// </summary>
    /// <param name="isLeft"></param>
    /// <param name="index">相对index对应的sp的边界，为-1则返回名称边界</param>
    /// <returns></returns>
    Vector3 GetSpEndPos(bool isLeft, int index)
    {
        // Returns the outer edge of the sprite at index on the given side, or the name edge when
        // there is no such sprite. flag is -1 on the left so that half the width is subtracted
        // there.
        Transform nameTransform = null;//优先算上称号
        int width = 0;

        if (isLeft)
        {
            nameTransform = _MilitaryTitleSprite.gameObject.activeSelf ? _MilitaryTitleSprite.transform : _nameLabel.transform;
            width = _MilitaryTitleSprite.gameObject.activeSelf ? _MilitaryTitleSprite.width : _nameLabel.width;
        }
        else
        {
            nameTransform = _nameLabel.transform;
            width = _nameLabel.width;
        }

        List<UISprite> tagList;
        float flag = 1;

        Vector3 pos = nameTransform.localPosition;

        if (isLeft)
        {
            tagList = LeftSpList;
            pos.x -= width * 0.5f * nameTransform.localScale.x;
            flag = -1;
        }
        else
        {
            tagList = RightSpList;
            pos.x += width * 0.5f * nameTransform.localScale.x;
            flag = 1;
        }

        // Any out-of-range index, not only -1, falls back to the title or label edge.
        if (index < 0 || index >= tagList.Count)
        {
            return pos;
        }

        pos.x = tagList[index].transform.localPosition.x;
        pos.x += tagList[index].width * 0.5f * flag;
        
        return pos;
    }

    UISprite CreateSp(string spName, UIAtlas uIAtlas = null)
    {
        UISprite sp = null;
        // The copy is made a child of this object and takes the template's scale. It must be
        // activated because the template is kept inactive.
        GameObject go = UEMonoTools.CreateChild(gameObject, _UISprite.gameObject);
        go.transform.localScale = _UISprite.transform.localScale;
        go.SetActive(true);
        sp = go.GetComponent<UISprite>();
        // The atlas is replaced only when one is given; otherwise the sprite keeps the template's
        // atlas.
        if (uIAtlas != null)
        {
            sp.atlas = uIAtlas;
        }
        sp.spriteName = spName;
        // The sprite is sized to its image here, so its width is valid before the caller positions
        // it.
        UEUITools.SnapSprite(sp, true);
        return sp;
    }

    private void OnDestroy()
    {
        LeftSpList = null;
        RightSpList = null;
    }
}
