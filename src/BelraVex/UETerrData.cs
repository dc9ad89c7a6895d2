/*
 * Base for terrain data records: each carries a type tag fixed at construction and a numeric ID,
 * which is the first field in the binary stream. Subclasses override Load and Save and call the
 * base first, so the ID precedes their own fields.
 */
using System;
using System.Collections.Generic; //泛型的加载
using UnityEngine;

namespace BelraVex
{
    public class UETerrData
    {
        public UETerrData(TERRAINDATA_TYPE type)
        {
            TDatType = type;
        }
        public TERRAINDATA_TYPE TDatType
        {
            get;
            private set;
        }

        //数据ID
        public UInt32 ID { set; get; }

        public virtual void Update()
        {

        }

        public virtual void UnLoad()
        {
        }

        public virtual bool Load(UEBinaryFile fs, uint version) 
        {
            if (fs == null || fs.Reader == null)
            {
                return false;
            }
            ID = fs.Reader.ReadUInt32();

            return true;
        }

        public virtual bool Save(UEBinaryFile fs) 
        {
            if (fs == null || fs.Writer == null)
            {
                return false;
            }
            fs.Writer.Write(ID);

            return true;
        }

        //动态工厂模式，返回数据
        static public UETerrData CreateTerrData(TERRAINDATA_TYPE type)
        {
            // Only CONVEX_DATA produces an object here; every other type returns null.
            UETerrData data = null;
            
            switch (type)
            {
                case TERRAINDATA_TYPE.CONVEX_DATA:
                    data = new UECollide();
                    break;
            }

            return data;
        }
    }

}
