/*
 * Builds an ordered list of config records from a JSON array, calling T's JsonData constructor by
 * reflection for each element. An optional localisation array is matched to the elements by index.
 * The indexer clamps out-of-range indexes instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using LitJson;

namespace config
{
	public class ConfigList<T> where T : BaseConfig, new()
	{
		public ConfigList(JsonData jsonData, JsonData jsonDataI18n)
		{
			this.Array = new List<T>();

			Type[] types = {typeof(JsonData), typeof(JsonData)};
			ConstructorInfo ci = typeof(T).GetConstructor(types);

			// Input that is not an array leaves the list empty.
			if(jsonData.IsArray)
			{
				for (int index = 0; index < jsonData.Count; ++index)
				{
					object[] parameters = new object[2];
					try {
						parameters [0] = jsonData[index];	
					} catch (Exception) {
						parameters[0] = new JsonData ();
					}
					try {
						// Entries are matched by position; if the lookup throws, an empty JsonData
						// is passed.
						parameters [1] = jsonDataI18n[index];
					} catch (Exception) {
						parameters [1] = new JsonData ();
					}
					T data = (T)ci.Invoke(parameters);

					this.Array.Add(data);
				}
			}
		}

		public ConfigList(JsonData jsonData)
		{
			this.Array = new List<T>();

			Type[] types = {typeof(JsonData)};
			ConstructorInfo ci = typeof(T).GetConstructor(types);

			if(jsonData.IsArray)
			{
				for (int index = 0; index < jsonData.Count; ++index)
				{
					object[] parameters = new object[1];
					try {
						parameters [0] = jsonData[index];	
					} catch (Exception) {
						parameters[0] = new JsonData ();
					}
					T data = (T)ci.Invoke(parameters);

					this.Array.Add(data);
				}
			}
		}

		public List<T> Array
		{
			get;
			private set;
		}

		public T this[int index]
		{
			get
			{
				// Indexes clamp to the ends: with three items, index 5 returns item 2 and -1
				// returns item 0. An empty list returns a new, unstored T.
				if (this.Array.Count == 0)
				{
					return new T();
				}else if (index >= this.Array.Count)
				{
					return this.Array[this.Array.Count-1];
				}else if (index < 0)
				{
					return this.Array[0];	
				}
				return this.Array[index];
			}
		}
	}
}
