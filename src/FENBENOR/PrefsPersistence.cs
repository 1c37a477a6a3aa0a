/*
 * Stores values in PlayerPrefs as JSON strings produced by JsonUtility, one string per key. Get
 * reads and deserializes the string, Store serializes and overwrites it, and Contains checks
 * whether the key exists without reading it.
 */
namespace FENBENOR
{
	using UnityEngine;

	public class PrefsPersistence : IPersistence
	{
		public T Get<T>(string key)
		{
			string serialized = PlayerPrefs.GetString(key);
			return Deserialize<T>(serialized);
		}

		public void Store<T>(string key, T data)
		{
			string serialized = Serialize(data);
			PlayerPrefs.SetString(key, serialized);
		}

		string Serialize<T>(T data)
		{
			return JsonUtility.ToJson(data);
		}

		T Deserialize<T>(string data)
		{
			return JsonUtility.FromJson<T>(data);
		}

		public bool Contains(string key)
		{
			return PlayerPrefs.HasKey(key);
		}
	}
}
