/*
 * Base data for scene objects, plus Bezier path point and sample types and a set of data version
 * constants. UEScnData stores a type fixed at construction, an ID, a name and a DatSet bit mask.
 * Its virtual Load and Save read and write a header of ID, name and mask in that order.
 */
using System;
using UnityEngine;

namespace BelraVex
{
	public class UEScnDataVersion
	{
		public const UInt32 BEZIER_DATA_VERSION = 4;
		public const UInt32 REGION_DATA_VERSION = 8;
		public const UInt32 MULTI_DATA_VERSION = 3;
		public const UInt32 DYNAMIC_DATA_VERSION = 2;
		public const UInt32 HEIGHTMAP_DATA_VERSION = 1;
		public const UInt32 COLLIDE_DATA_VERSION = 1;
		public const UInt32 ROUTING_DATA_VERSION = 1;
    };

    public abstract class UEScnData
    {

        //! construct
        public UEScnData(ScnDataType dt)
        {
            DatType = dt;
        }

        //! properties
        public ScnDataType DatType
        {
            get;
            private set;
        }

        public UInt32 ID
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public UInt32 DatSet
        {
            get;
            set;
        }

        //! if data have ident
        public bool IsDataSet(UInt32 set)
        {
            // Tests one bit of DatSet. With DatSet 10 (binary 1010), set 3 checks mask 8 and
            // returns true, while set 2 checks mask 4 and returns false.
            return ((DatSet & (1 << (int)set)) > 0);
        }
        
        //! virtual method

        //! clear something !
        public virtual void UnLoad()
        {
        }

        /// <summary>
        /// Copies only Name and DatSet; ID and DatType stay as they were on the target.
        /// </summary>
        public virtual void CloneData(UEScnData data)
        {
            Name = data.Name;
            DatSet = data.DatSet;
        }

        public virtual bool Load(UEBinaryFile fs, UInt32 version)
        {
            if (fs == null || fs.Reader == null)
                return false;

            ID = fs.Reader.ReadUInt32();
            // The name goes through EditSLBinary so that it matches the SaveString call in Save.
            Name = EditSLBinary.LoadString(fs);
            DatSet = fs.Reader.ReadUInt32();
            return true;
        }

        public virtual bool Save(UEBinaryFile fs)
        {
            if (fs == null || fs.Writer == null)
                return false;

            fs.Writer.Write(ID);
            EditSLBinary.SaveString(fs, Name);
            fs.Writer.Write(DatSet);
            return true;
        }

        public virtual bool WriteLog(UETextFile file)
        {
            if(file == null)
                return false;
            // The ID's own text is used as the label too, so an ID of 7 prints as 7: 7; Name and
            // DatSet are logged the same way.
            file.WriteLine(ID.ToString() + ": " + ID);

            if(!String.IsNullOrEmpty(Name))
                file.WriteLine(Name.ToString() + ": " + Name);
            else
                file.WriteLine("Name: " + Name);
            file.WriteLine(DatSet.ToString() + ": " + DatSet);
            return true;
        }
    }

    //! path bezier data

    public class UEBezierSample
    {
        public UEBezierSample()
        {
        }

        //! properties
        public Vector3 Pos
        {
            get;
            set;
        }

        public float Speed
        {
            get;
            set;
        }

        public float Time
        {
            get;
            set;
        }
    }

    public class UEBezierPoint
    {
        public UEBezierPoint()
        {
            // New points default to speed 3 and no special move flag.
            Speed = 3;
            MoveActFlag = SPECIAL_MOVE.SPECIAL_PM_NONE;
        }

        public Vector3 Pos
        {
            get;
            set;
        }

        public Vector3 Dir
        {
            get;
            set;
        }

        public float Speed
        {
            get;
            set;
        }

        public SPECIAL_MOVE MoveActFlag
        {
            get;
            set;
        }

        public void CloneData(UEBezierPoint point)
        {
            Pos = point.Pos;
            Dir = point.Dir;
            Speed = point.Speed;
            MoveActFlag = point.MoveActFlag;
        }
    };
}
