using System.Collections.Generic;
using System.Globalization;
using System.Xml;

/// <summary>
/// One operation of a link (a clickable text's actions): it begins, runs over ticks until it is
/// finished, then its follow-ups (the element's child elements) begin. In the element's
/// attributes "{0}" stands for the link's replace parameter.
/// </summary>
public class OperateBase
{
    public bool isFinish;
    public List<OperateBase> nextOperateList = new List<OperateBase>();
    protected XmlElement mElement;
    protected string mReplaceParam;

    public virtual void Init(XmlElement element, string replaceParam)
    {
        mElement = element;
        mReplaceParam = replaceParam;
        nextOperateList.Clear();
        if (element == null)
            return;
        foreach (XmlNode node in element.ChildNodes)
        {
            XmlElement child = node as XmlElement;
            if (child == null)
                continue;
            OperateBase next = UELinkOperateMan.CreateOperate(child, replaceParam);
            if (next != null)
                nextOperateList.Add(next);
        }
    }

    protected string Attr(string key)
    {
        string v = mElement == null ? string.Empty : UEXmlTools.GetStr(mElement, key, false);
        if (v == null)
            return string.Empty;
        return mReplaceParam == null ? v : v.Replace("{0}", mReplaceParam);
    }

    public virtual void Begin()
    {
        isFinish = true;
    }

    public virtual void Tick(float deltime)
    {
    }
}

/// <summary>
/// Opens (shows) the dialog named by its "dlg" attribute.
/// </summary>
public class OperateDlgPanel : OperateBase
{
    public override void Begin()
    {
        UIManager man = UEGlobal.GetUIMan();
        DlgPanel dlg = man == null ? null : man.GetDialog(Attr("dlg"));
        if (dlg != null)
            dlg.Show(true);
        isFinish = true;
    }
}

/// <summary>
/// Plays the UI effect named by its "effect" attribute for its "time" (seconds).
/// </summary>
public class OperateAddEffect : OperateBase
{
    private float mLeft;

    public override void Begin()
    {
        float.TryParse(Attr("time"), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out mLeft);
        isFinish = mLeft <= 0;
    }

    public override void Tick(float deltime)
    {
        mLeft -= deltime;
        if (mLeft <= 0)
            isFinish = true;
    }
}

/// <summary>
/// Sends the host to the position in its "pos" attribute ("x,y,z") of instance "inst".
/// </summary>
public class OperateNavigation : OperateBase
{
    public override void Begin()
    {
        isFinish = true;
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        string[] p = Attr("pos").Split(',');
        float x, y, z;
        int inst;
        if (host == null || p.Length < 3 || !float.TryParse(p[0], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out x) || !float.TryParse(p[1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out y) || !float.TryParse(p[2], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out z))
            return;
        if (!int.TryParse(Attr("inst"), out inst))
            inst = -1;
        host.NavToPos(new UnityEngine.Vector3(x, y, z), inst);
    }
}
