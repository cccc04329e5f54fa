/*
 * Maps each key of a JSON object to a ConfigList of T built from that key's value, paired with the
 * same key's localisation entry when one is given, so one key holds many records.
 */
using System;
using System.Collections.Generic;
using LitJson;

namespace config
{
	public class ConfigHashList<T> where T : BaseConfig, new()
	{
		public ConfigHashList(JsonData jsonData, JsonData jsonDataI18n)
		{
			this.ListDict = new Dictionary<string, ConfigList<T>>();
			
			// Unlike ConfigHash there is no IsObject check; the root's Keys are enumerated
			// directly.
			foreach (string key in jsonData.Keys)
			{
				JsonData[] parameters = new JsonData[2];
				try {
					parameters[0] = jsonData[key];	
				} catch (Exception) {
					parameters[0] = new JsonData();
				}
				try {
					parameters[1] = jsonDataI18n[key];
				} catch (Exception) {
					parameters[1] = new JsonData();
				}
				// A value that is not an array gives an empty list, because ConfigList reads only
				// arrays.
				ConfigList<T> data = new ConfigList<T>(parameters[0], parameters[1]);
				
				this.ListDict.Add(key, data);
			}
		}

		public ConfigHashList(JsonData jsonData)
		{
			this.ListDict = new Dictionary<string, ConfigList<T>>();
			
			foreach (string key in jsonData.Keys)
			{
				JsonData[] parameters = new JsonData[1];
				try {
					parameters[0] = jsonData[key];	
				} catch (Exception) {
					parameters[0] = new JsonData();
				}
				ConfigList<T> data = new ConfigList<T>(parameters[0]);
				
				this.ListDict.Add(key, data);
			}
		}

		public Dictionary<string, ConfigList<T>> ListDict
		{
			get;
			private set;
		}

		public ConfigList<T> this[string key]
		{
			get
			{
				ConfigList<T> data;
				if(this.ListDict.TryGetValue(key, out data))
				{
					return data;
				}
				// A missing key returns an empty, unstored list, whose indexer then yields new T()
				// for any index.
				return new ConfigList<T>(new JsonData(), new JsonData());
			}
		}

		public bool Contains(string key)
		{
			return this.ListDict.ContainsKey(key);
		}

		public Dictionary<string, ConfigList<T>>.KeyCollection Keys()
		{
			return this.ListDict.Keys;
		}

		public Dictionary<string, ConfigList<T>>.ValueCollection Values()
		{
			return this.ListDict.Values;
		}
	}
}
