/*
 * Builds the instance table from the InstanceList XML: each child element becomes one InstanceInfo
 * keyed by its id attribute, and GetInstanceInfo serves lookups from that table. Top-level
 * attributes fill the plain fields, the display name comes from the config text table, and the
 * path and music children give the scene path and the background music. Each child element is then
 * dispatched by tag name to fill bloom, shadow, transfer points, map layout, map points, path
 * nodes and hang-up timings, and unknown tags are skipped. Every parse clears the table first, and
 * a repeated id keeps the first instance.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using BelraVex;
using UnityEngine;

public class UEInstance : UEXmlConfigBase
{
	/// <summary>
	/// Maps each instance id to its parsed settings; every ParseData call rebuilds it from empty.
	/// </summary>
	public Dictionary< int, InstanceInfo > _instanceContainer = new Dictionary< int, InstanceInfo >();

	/// <summary>
	/// A miss is logged as an error and returns null, so callers must check the result.
	/// </summary>
	public InstanceInfo GetInstanceInfo( int instanceId )
	{
		InstanceInfo instanceInfo = null;
		_instanceContainer.TryGetValue( instanceId, out instanceInfo );

		if( instanceInfo == null )
		{
			UELogMan.LogError( "couldn't get the instance info, id = " + instanceId );
		}

		return instanceInfo;
	}


	protected override void ParseData( XmlDocument document )
	{
		// Clearing first lets a reload replace the table instead of colliding with old ids.
		_instanceContainer.Clear();

		XmlElement instanceListHeader = document[ "InstanceList"];

		foreach ( XmlElement instanceNode in instanceListHeader )
		{
			InstanceInfo instanceInfo = new InstanceInfo();
			instanceInfo.InstID = UEXmlTools.GetInt( instanceNode, "id", true );
            // The name is not in this XML; id 1001, for example, looks up the text key
            // INST_NAME_1001.
            string txtKey = string.Format("INST_NAME_{0}", instanceInfo.InstID);
            instanceInfo.Name = UEXmlConfigMan.GetInstance().GetConfigText(txtKey);
			instanceInfo.NameEn = UEXmlTools.GetStr( instanceNode, "nameEn", false );
			instanceInfo.NoSceneOpen = UEXmlTools.GetBool( instanceNode, "noSceneOpen", false );
			instanceInfo.DataSet = UEXmlTools.GetUInt( instanceNode, "dataSetID", true );
			instanceInfo.needLv = UEXmlTools.GetInt( instanceNode, "needlevel", false );
			// These integer attributes become flags only when positive, so 0 and negative values
			// both give false.
			instanceInfo.canswitchLine = UEXmlTools.GetInt(instanceNode, "canswitchline", false) > 0;
			instanceInfo.showpitcar = UEXmlTools.GetInt(instanceNode, "showpitcar", false) > 0;
            instanceInfo.leagueWarLine = UEXmlTools.GetInt(instanceNode, "leagueWarLine", false);
			instanceInfo.ForbidRide = UEXmlTools.GetInt(instanceNode, "forbidride", false) > 0;		
			instanceInfo.isForbidSendPos = UEXmlTools.GetBool(instanceNode, "isForbidSendPos", false);
			instanceInfo.NoLoading = UEXmlTools.GetBool( instanceNode, "noLoading", false );
			// The path and music child elements are a precondition, because the SelectSingleNode
			// result is dereferenced with no null check.
			instanceInfo.Path = instanceNode.SelectSingleNode( "path" ).InnerText;
			instanceInfo.BackMusic = instanceNode.SelectSingleNode( "music" ).InnerText;

			// Elements named path and music match no branch below and are passed over here.
			foreach( XmlElement curNode in instanceNode )
			{
				if( curNode.Name == "bloom" )
				{
					// A fresh BloomParam is made for each bloom element, so bloomParam stays null
					// when the element is absent, and the last one wins if the element repeats.
					instanceInfo.bloomParam = new InstanceInfo.BloomParam();
					instanceInfo.bloomParam.bloomIntensity = UEXmlTools.GetFloat( curNode, "intensity", true );
					instanceInfo.bloomParam.bloomThreshhold = UEXmlTools.GetFloat( curNode, "threshhold", true );
					instanceInfo.bloomParam.bloomThreshholdColor = new Color();
					// The XML gives 0 to 255 per channel while Color wants 0 to 1, so 128 becomes
					// about 0.502; alpha is never set and stays 0 from new Color().
					instanceInfo.bloomParam.bloomThreshholdColor.r = UEXmlTools.GetInt( curNode, "r", true ) / 255.0f;
					instanceInfo.bloomParam.bloomThreshholdColor.g = UEXmlTools.GetInt( curNode, "g", true ) / 255.0f;
					instanceInfo.bloomParam.bloomThreshholdColor.b = UEXmlTools.GetInt( curNode, "b", true ) / 255.0f;
					instanceInfo.bloomParam.bloomBlurIterations = UEXmlTools.GetInt( curNode, "iteration_Int", true );
					instanceInfo.bloomParam.bloomBlurSpread = UEXmlTools.GetFloat( curNode, "blurSpread", true );

				}
				else if( curNode.Name == "shadow" )
				{
					instanceInfo.shadowRotationX = UEXmlTools.GetFloat( curNode, "rotationX" , false );
					instanceInfo.shadowRotationY = UEXmlTools.GetFloat( curNode, "rotationY", false );
					// Enable is read only when present, so otherwise the default true stands; any
					// nonzero value turns shadows on.
					if (curNode.HasAttribute("enable"))
					{
						instanceInfo.shadowEnable = UEXmlTools.GetInt(curNode, "enable", true) != 0;
					}
				}
				else if( curNode.Name == "transPoint" )
				{
					InstanceInfo.TransPoint transPoint = new InstanceInfo.TransPoint();
					transPoint.id = UEXmlTools.GetInt( curNode, "id", true );
					transPoint.pos = new Vector3();
					transPoint.pos.x = UEXmlTools.GetFloat( curNode, "posX", true );
					transPoint.pos.y = UEXmlTools.GetFloat( curNode, "posY", true );
					transPoint.pos.z = UEXmlTools.GetFloat( curNode, "posZ", true );
					transPoint.radius = UEXmlTools.GetFloat( curNode, "radius", true );

					// Points keep file order, which FindNearestTransPos relies on to break ties.
					instanceInfo.transPointList.Add( transPoint );
				}
                else if (curNode.Name == "leagueWarPoint")
                {
                    // Only the last leagueWarPoint element counts, since each one overwrites the
                    // same vector.
                    instanceInfo.leagueWarPoint.x = UEXmlTools.GetFloat(curNode, "posX", false);
                    instanceInfo.leagueWarPoint.y = UEXmlTools.GetFloat(curNode, "posY", false);
                    instanceInfo.leagueWarPoint.z = UEXmlTools.GetFloat(curNode, "posZ", false);
                }
				else if( curNode.Name == "nameText" )
				{
					instanceInfo.showPlayerName = UEXmlTools.GetInt( curNode, "playerNameShow", true ) > 0;
                }
                else if (curNode.Name == "mapPostion")
                {
                    instanceInfo.mapPath = UEXmlTools.GetStr(curNode, "img", true);
                    // Only x and z of the three corners are read, so y stays 0; isMapLengthXAxis
                    // compares these corners to find the map's axis.
                    instanceInfo.coordinaterLD = new Vector3();
                    instanceInfo.coordinaterLD.x = UEXmlTools.GetFloat(curNode, "leftDownPosX", true);
                    instanceInfo.coordinaterLD.z = UEXmlTools.GetFloat(curNode, "leftDownPosZ", true);
                    instanceInfo.coordinaterRU = new Vector3();
                    instanceInfo.coordinaterRU.x = UEXmlTools.GetFloat(curNode, "rightUpX", true);
                    instanceInfo.coordinaterRU.z = UEXmlTools.GetFloat(curNode, "rightUpZ", true);
                    instanceInfo.coordinaterLU = new Vector3();
                    instanceInfo.coordinaterLU.x = UEXmlTools.GetFloat(curNode, "leftUpX", true);
                    instanceInfo.coordinaterLU.z = UEXmlTools.GetFloat(curNode, "leftUpZ", true);
                    instanceInfo.mapWidth = UEXmlTools.GetFloat(curNode, "width", true);
                    instanceInfo.mapHeight = UEXmlTools.GetFloat(curNode, "height", true);
                    instanceInfo.mapPos = new Vector2();
                    instanceInfo.mapPos.x = UEXmlTools.GetFloat(curNode, "mapPosX", true);
                    instanceInfo.mapPos.y = UEXmlTools.GetFloat(curNode, "mapPosY", true);
                    instanceInfo.mapScale = UEXmlTools.GetFloat(curNode, "scale", true);
                    // Read as a float and compared to exactly 1, so only the value 1 makes the
                    // instance show; 0, 2 or 0.5 all give false.
                    instanceInfo.IsShowInMap = UEXmlTools.GetFloat(curNode, "IsShowInWorldMap", true) == 1;
                }
                else if (curNode.Name == "mapPoint")
                {
                    InstanceInfo.MapPoint mapPoint = new InstanceInfo.MapPoint();

                    mapPoint.id = UEXmlTools.GetInt(curNode, "ptid", true);
                    // Point names are keyed by instance and point id: instance 5, point 2 looks up
                    // INST_5_POINT_2.
                    string txtNameKey = string.Format("INST_{0}_POINT_{1}", instanceInfo.InstID,mapPoint.id);
                    mapPoint.name = UEXmlConfigMan.GetInstance().GetConfigText(txtNameKey);

                    mapPoint.pos = new Vector3();

                    mapPoint.pos.x = UEXmlTools.GetFloat(curNode, "posX", true);
                    mapPoint.pos.y = UEXmlTools.GetFloat(curNode, "posY", true);
                    mapPoint.pos.z = UEXmlTools.GetFloat(curNode, "posZ", true);
                    mapPoint.imgPath = UEXmlTools.GetStr(curNode, "img", true);
                    mapPoint.showInList = UEXmlTools.GetInt(curNode, "showInList", true) != 0;               
                    mapPoint.homeTid = UEXmlTools.GetInt(curNode, "home_tid",false);
                    instanceInfo.mapPointList.Add(mapPoint);
                }
                else if (curNode.Name == "pathMovePoint")
                {
                    InstanceInfo.PathMovePoint pathMovePoint = new InstanceInfo.PathMovePoint();

                    pathMovePoint.id = UEXmlTools.GetInt(curNode, "id", true);
                    
                    pathMovePoint.pos = new Vector3();
                    pathMovePoint.pos.x = UEXmlTools.GetFloat(curNode, "posX", true);
                    pathMovePoint.pos.y = UEXmlTools.GetFloat(curNode, "posY", true);
                    pathMovePoint.pos.z = UEXmlTools.GetFloat(curNode, "posZ", true);

                    pathMovePoint.tpos = new Vector3();
                    pathMovePoint.tpos.x = UEXmlTools.GetFloat(curNode, "tposX", true);
                    pathMovePoint.tpos.y = UEXmlTools.GetFloat(curNode, "tposY", true);
                    pathMovePoint.tpos.z = UEXmlTools.GetFloat(curNode, "tposZ", true);
                    
                    pathMovePoint.targetId = new List<int>();
                    string targetList = UEXmlTools.GetStr(curNode, "targetId", true);
                    // TryParse drops entries that are not integers instead of failing, so "3,,7,x"
                    // yields targets 3 and 7; spaces around a number are allowed.
                    string[] tempArray = targetList.Split(new char[] { ',' });
                    for (int i = 0; i < tempArray.Length; ++i)
                    {
                        int targetId = 0;
                        if(int.TryParse(tempArray[i],out targetId))
                            pathMovePoint.targetId.Add(targetId);

                    }
                    // This is an indexer assignment, so a second point with the same id replaces
                    // the first.
                    instanceInfo.pathMovePointDic[pathMovePoint.id] = pathMovePoint;
                }
                else if (curNode.Name == "HangUp")
                {
                    // Each timing overrides its default only when its attribute is present.
                    if (curNode.HasAttribute("enable"))
                    {
                        instanceInfo.hangUpTickEnable = UEXmlTools.GetInt(curNode, "enable", true) != 0;
                    }
                    if (curNode.HasAttribute("autoClickReady"))
                    {
                        instanceInfo.autoClickReadyTick = UEXmlTools.GetUInt(curNode, "autoClickReady", false);
                    }
                    if (curNode.HasAttribute("clickInTick"))
                    {
                        instanceInfo.clickInTick = UEXmlTools.GetUInt(curNode, "clickInTick", false);
                    }
                    if (curNode.HasAttribute("autoInTick"))
                    {
                        instanceInfo.autoInTick = UEXmlTools.GetUInt(curNode, "autoInTick", false);
                    }
                }
			}

			// A duplicate id is logged and the later instance is dropped; parsing goes on with the
			// next element.
			if( !_instanceContainer.ContainsKey( instanceInfo.InstID ) )
			{
				_instanceContainer.Add( instanceInfo.InstID, instanceInfo );
			}
			else
			{
				UELogMan.LogError( "Load UEInstance data error :　instanceContainer.ContainsKey, instanceInfo.InstID == " + instanceInfo.InstID );
			}
		}
	}
}
