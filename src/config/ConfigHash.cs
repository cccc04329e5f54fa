/*
 * Turns a JSON object into a dictionary of config records. For each key, the value, and the same
 * key's localisation entry when given, is passed to T's JsonData constructor, which is found by
 * reflection. A lookup for a missing key returns a fresh default-constructed T, never null.
 */
using System;
using System.Collections.Generic;
using LitJson;
using System.Reflection;

namespace config
{
	public class BaseConfig
	{
		public BaseConfig()
		{
		}
	}

	public class ConfigHash<T> where T : BaseConfig, new()
	{
		public ConfigHash(JsonData jsonData, JsonData jsonDataI18n)
		{
			this.Dict = new Dictionary<string, T>();

			Type[] types = {typeof(JsonData), typeof(JsonData)};
			// T must declare a public constructor with exactly these parameter types, or Invoke
			// below fails on a null ConstructorInfo.
			ConstructorInfo ci = typeof(T).GetConstructor(types);

			// A root that is not an object leaves Dict empty.
			if(jsonData.IsObject)
			{
				foreach (string key in jsonData.Keys)
				{
					object[] parameters = new object[2];
					try {
						parameters [0] = jsonData[key];	
					} catch (Exception) {
						parameters[0] = new JsonData ();
					}
					// If the localisation lookup throws, an empty JsonData is passed, so the
					// record is still built.
					try {
						parameters [1] = jsonDataI18n[key];
					} catch (Exception) {
						parameters [1] = new JsonData ();
					}

					T data = (T)ci.Invoke(parameters);
					this.Dict.Add(key, data);
				}
			}
		}

		public ConfigHash(JsonData jsonData)
		{
			this.Dict = new Dictionary<string, T>();

			Type[] types = {typeof(JsonData)};
			ConstructorInfo ci = typeof(T).GetConstructor(types);

			if(jsonData.IsObject)
			{
				foreach (string key in jsonData.Keys)
				{
					object[] parameters = new object[1];
					try {
						parameters [0] = jsonData[key];	
					} catch (Exception) {
						parameters [0] = new JsonData ();
					}

					T data = (T)ci.Invoke(parameters);
					this.Dict.Add(key, data);
				}
			}
		}

		public Dictionary<string, T> Dict
		{
			get;
			private set;
		}

		public T this[string key]
		{
			get
			{
				T data;
				if(this.Dict.TryGetValue(key, out data))
				{
					return data;
				}
				// The fresh instance is not stored, so every miss builds a new one.
				return new T();
			}
		}

		public bool Contains(string key)
		{
			return this.Dict.ContainsKey(key);
		}

		public Dictionary<string, T>.KeyCollection Keys()
		{
			return this.Dict.Keys;
		}

		public Dictionary<string, T>.ValueCollection Values()
		{
			return this.Dict.Values;
		}
	}
}
