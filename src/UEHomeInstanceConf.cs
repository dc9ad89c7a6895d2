/*
 * Loads house layouts from XML into houseInfo, one HouseInfo for each House element found anywhere
 * under Root. Scalars and vectors are read attribute by attribute, and a missing furniture start
 * cell falls back to the grid centre. Every child element of a House is read as a forbidden cell
 * whose coordinates become zero-based and whose ForbidType becomes a bit mask. Each parse rebuilds
 * the list from empty.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using BelraVex;
using UnityEngine;

public class UEHomeInstanceConf : UEXmlConfigBase
{
	public List<HouseInfo> houseInfo = new List<HouseInfo>();

	protected override void ParseData( XmlDocument document )
	{
		houseInfo.Clear();

		XmlElement root = document["Root"];

		// GetElementsByTagName matches House elements at any depth, not only direct children of
		// Root.
		XmlNodeList houseNodeList = root.GetElementsByTagName( "House" );
		if( houseNodeList != null && houseNodeList.Count > 0 )
		{
			foreach( XmlElement node in houseNodeList )
			{
				HouseInfo data = new HouseInfo();				
				data.type = UEXmlTools.GetInt( node, "Type", true );
				data.cellLength = UEXmlTools.GetFloat( node, "CellLength", true );
				data.cellXMax = UEXmlTools.GetInt( node, "CellXMax", true );
				data.cellZMax = UEXmlTools.GetInt( node, "CellZMax", true );
				data.FloatBaseHight = UEXmlTools.GetFloat( node, "BaseHight", true );
				data.FirstCellPosXZ = UEXmlTools.GetFloatArray( node, "FirstCellPosXZ", true );
				data.FurnitureInitCellXZ = UEXmlTools.GetIntArray( node, "FurnitureInitCellXZ", true );
				if( data.FurnitureInitCellXZ == null )
				{
					// Integer division picks the centre cell: with cellXMax 9 and cellZMax 6 the
					// default is {4, 3}.
					data.FurnitureInitCellXZ = new int[2]{ data.cellXMax / 2, data.cellZMax / 2 };
				}
				data.MaidPosXYZ = UEXmlTools.GetVector3( node, "MaidPosXYZ", true );
				data.MaidDir = UEXmlTools.GetVector3( node, "MaidDir", true );
				data.InitCameraPosXYZ = UEXmlTools.GetVector3( node, "InitCameraPosXYZ", true );
				data.InitCameraDir = UEXmlTools.GetVector3( node, "InitCameraDir", true );
				data.LightPosXYZ = UEXmlTools.GetVector3( node, "LightPosXYZ", true );
				data.LightDir    = UEXmlTools.GetVector3( node, "LightDir", true );
				data.FirePlacePosXYZ = UEXmlTools.GetVector3( node, "FirePlacePosXYZ", true );
				data.FirePlaceDir = UEXmlTools.GetVector3( node, "FirePlaceDir", true );				
				data.WallPosXYZ = UEXmlTools.GetVector3( node, "WallPosXYZ", true );
				data.WallDir = UEXmlTools.GetVector3( node, "WallDir", true );				
				data.CeilingPosXYZ = UEXmlTools.GetVector3( node, "CeilingPosXYZ", true );
				data.CeilingDir = UEXmlTools.GetVector3( node, "CeilingDir", true );				
                data.FloorPosXYZ = UEXmlTools.GetVector3( node, "FloorPosXYZ", true );
                data.FloorDir = UEXmlTools.GetVector3( node, "FloorDir", true );
				data.WindowPosXYZ = UEXmlTools.GetVector3( node, "WindowPosXYZ", true );
				data.WindowDir = UEXmlTools.GetVector3( node, "WindowDir", true );
				data.DoorPosXYZ = UEXmlTools.GetVector3( node, "DoorPosXYZ", true );
				data.DoorDir = UEXmlTools.GetVector3( node, "DoorDir", true );
				data.forbidCells = new List<ForbidCell>();
				// Every child element is taken as a forbidden cell, whatever its tag.
				foreach( XmlElement ForbidCellNode in node )
				{
                    ForbidCell curData = new ForbidCell();
                    curData.CellXZ = UEXmlTools.GetIntArray(ForbidCellNode, "CellXZ", true);
					// Config cells are counted from 1; subtracting 1 makes them zero-based, so
					// CellXZ 3,5 becomes 2,4.
					curData.CellXZ[0] -= 1;
					curData.CellXZ[1] -= 1;
                    string forbitType = UEXmlTools.GetStr(ForbidCellNode, "ForbidType", true);
                    // ForbidType is a base-2 string, so "101" gives mask 5 with bits 0 and 2 set;
                    // a string that is not binary makes Convert throw.
                    curData.Mask = Convert.ToUInt32(forbitType,2);
                    data.forbidCells.Add(curData);
                }
				houseInfo.Add(data);
			}
		}
	}

	/// <summary>
	/// Settings for one House element; forbidCells is never null after parsing.
	/// </summary>
	public class HouseInfo
	{
		public int type;
		public float cellLength;		
		public int cellXMax;		
		public int cellZMax;		
		public float FloatBaseHight;
		public float[] FirstCellPosXZ;
		public int[] FurnitureInitCellXZ;
		public Vector3 MaidPosXYZ;
		public Vector3 MaidDir;		
		public Vector3 InitCameraPosXYZ;
		public Vector3 InitCameraDir;
		public Vector3 LightPosXYZ;
		public Vector3 LightDir;
		public Vector3 FirePlacePosXYZ;
		public Vector3 FirePlaceDir;
		public Vector3 WallPosXYZ;
		public Vector3 WallDir;
		public Vector3 CeilingPosXYZ;
		public Vector3 CeilingDir;
		public Vector3 FloorPosXYZ;
		public Vector3 FloorDir;
		public Vector3 WindowPosXYZ;
		public Vector3 WindowDir;
		public Vector3 DoorPosXYZ;
		public Vector3 DoorDir;
		public List<ForbidCell> forbidCells;
	}
	/// <summary>
	/// A struct that holds the CellXZ array by reference, so copies of one cell share the same
	/// coordinates.
	/// </summary>
	public struct ForbidCell
	{
		public int[] CellXZ;
		public uint Mask;
	}
}
