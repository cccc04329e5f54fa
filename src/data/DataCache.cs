/*
 * Holds a record with a short id, a byte map type and short x and y coordinates, plus a comparer
 * that orders such records by ascending id for sorting or searching.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace data
{
	/// <summary>
	/// 数据缓存
	/// </summary>
	public class DataCache
	{
		/**
		 * 缓存格子id
		 **/
		public short id 
		{get;set;}
		/**
		 *  地图类型
		 **/
        public byte mapType
        {
        	get;
        	set;
        }
		/**
		 *  x坐标
		 **/
        public short x 
        {
        	get;
        	set;
        }
		/**
		 *  y坐标
		 **/
        public short y 
        {
        	get;
        	set;
        }
	}

    class IdCompare : IComparer<DataCache>
    {
        public int Compare(DataCache entity1, DataCache entity2)
        {
            return entity1.id.CompareTo(entity2.id);
        }
    }

	
}
