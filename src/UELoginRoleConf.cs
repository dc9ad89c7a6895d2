/*
 * Loads the model and camera placement used by the role select and role create screens. ParseData
 * reads one SelectRoleConf entry into a single SelectRoleInfo, and builds one CreateRoleInfo for
 * every Player under the first CreateRoleList. Each configured Euler rotation is turned into a
 * facing direction along the way. Callers read the results through GetSelectRoleInfo and
 * GetCreateRoleInfo, which can return null.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class UELoginRoleConf : UEXmlConfigBase
{
    public class SelectRoleInfo
    {
        public Vector3 pos;
        /// <summary>
        /// A unit direction derived from the configured rotation, not the rotation angles
        /// themselves.
        /// </summary>
        public Vector3 dir;

        public Vector3 camPos;
        public Vector3 camDir;
    }

    public class ROLE_OPEN
    {
        public const int INVALID    = 0;
        public const int COMMING    = 1;
        public const int OPEN       = 2;
    };

    public class CreateRoleInfo
    {
        /// <summary>
        /// Copied from the id of the enclosing profession group, not from the Player element, so
        /// every Player in one group shares it.
        /// </summary>
        public int prof;
        public int gender;
        public int open;            // 0 未开发，1 敬请期待，2 开启
        public Vector3 pos;
        public Vector3 dir;
        public uint skin;
        public uint weapon;
        public Vector3 camPos;
        public Vector3 camDir;
        public string camAnimPath;
        public string icon;
    };
    

    /// <summary>
    /// Stays null until a document with a SelectRoleConf is parsed, and later parses that lack one
    /// do not reset it.
    /// </summary>
    private SelectRoleInfo mSelectRoleInfo;
    private List<CreateRoleInfo> mCreateRoleInfos = new List<CreateRoleInfo>();

    public UELoginRoleConf()
        : base()
    {
    }

    protected override void ParseData(XmlDocument document)
    {
        // There is no null check, so the document must have a LoginRoleConf root; without it the
        // next call throws NullReferenceException.
        XmlElement rootNode = document["LoginRoleConf"];

        XmlNodeList nodeSelectList = rootNode.GetElementsByTagName("SelectRoleConf");
        Vector3 rotate = Vector3.zero;

        if (nodeSelectList != null && nodeSelectList.Count > 0)
        {
            mSelectRoleInfo = new SelectRoleInfo();

            XmlElement elementSelect = nodeSelectList[0] as XmlElement;
            if (elementSelect != null)
            {
                mSelectRoleInfo.pos = UEXmlTools.GetVector3(elementSelect, "pos", true);
                rotate = UEXmlTools.GetVector3(elementSelect, "rotate", true);
                // Quaternion.Euler takes degrees, and rotating Vector3.forward gives the facing: a
                // rotate of (0, 90, 0) turns (0, 0, 1) into roughly (1, 0, 0).
                mSelectRoleInfo.dir = Quaternion.Euler(rotate) * Vector3.forward;

                mSelectRoleInfo.camPos = UEXmlTools.GetVector3(elementSelect, "campos", true);
                rotate = UEXmlTools.GetVector3(elementSelect, "camrotate", true);
                mSelectRoleInfo.camDir = Quaternion.Euler(rotate) * Vector3.forward;
            }
        }

        mCreateRoleInfos.Clear();

        nodeSelectList = rootNode.GetElementsByTagName("CreateRoleList");
        if (nodeSelectList != null && nodeSelectList.Count > 0)
        {
            XmlNode ndRoleList = nodeSelectList[0];
            if (null != ndRoleList)
            {
                // Each child of the first CreateRoleList is a profession group, and
                // GetElementsByTagName below collects Player elements at any depth inside it.
                foreach (XmlElement elementRoleList in ndRoleList)
                {
                    XmlNodeList nodePlayerList = elementRoleList.GetElementsByTagName("Player");
                    foreach (XmlElement elementRole in nodePlayerList)
                    {
                        CreateRoleInfo info = new CreateRoleInfo();
                        info.prof = UEXmlTools.GetInt(elementRoleList, "id", true);
                        info.gender = UEXmlTools.GetInt(elementRole, "gender", true);
                        info.open = UEXmlTools.GetInt(elementRole, "open", true);

                        info.pos = UEXmlTools.GetVector3(elementRole, "pos", true);
                        rotate = UEXmlTools.GetVector3(elementRole, "rotate", true);
                        info.dir = Quaternion.Euler(rotate) * Vector3.forward;

                        info.skin = UEXmlTools.GetUInt(elementRole, "skin", true);
                        info.weapon = UEXmlTools.GetUInt(elementRole, "weapon", true);
                        info.icon = UEXmlTools.GetStr(elementRole, "icon", true);

                        //!< Camera
                        XmlElement elementCam = elementRole.SelectSingleNode("Camera") as XmlElement;
                        // SelectSingleNode with a bare name matches only a direct Camera child;
                        // without one, camPos and camDir stay Vector3.zero.
                        if (elementCam != null)
                        {
                            info.camPos = UEXmlTools.GetVector3(elementCam, "initpos", true);
                            rotate = UEXmlTools.GetVector3(elementCam, "initrotate", true);
                            info.camDir = Quaternion.Euler(rotate) * Vector3.forward;
                        }

                        //!< Aminmation
                        XmlElement elementAnim = elementRole.SelectSingleNode("Animation") as XmlElement;
                        // Without an Animation child, camAnimPath stays null.
                        if (elementAnim != null)
                        {
                            info.camAnimPath = elementAnim.InnerText;
                        }

                        mCreateRoleInfos.Add(info);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Scans in load order, so when two entries share prof and gender the first one loaded wins;
    /// returns null when none match.
    /// </summary>
    public CreateRoleInfo GetCreateRoleInfo(int prof, int gender)
    {
        if (mCreateRoleInfos != null)
        {
            for (int i = 0; i < mCreateRoleInfos.Count; ++i)
            {
                if (mCreateRoleInfos[i].prof == prof && mCreateRoleInfos[i].gender == gender)
                {
                    return mCreateRoleInfos[i];
                }
            }
        }

        return null;
    }

    public SelectRoleInfo GetSelectRoleInfo()
    {
        return mSelectRoleInfo;
    }
}
