/*
 * Wraps an IPersistence for lookups that say whether a key exists. Lookup returns Exists true with
 * the stored data, or Exists false with the type's default value when the key is absent.
 */
namespace FENBENOR
{
	public class PersistenceUtils
	{
		private IPersistence _persistence;

		public PersistenceUtils(IPersistence persistence)
		{
			_persistence = persistence;
		}

		public IPersistence Persistence { get { return _persistence; } }

		public Lookup<T> Lookup<T>(string key)
		{
			if (_persistence.Contains(key))
			{
				T data = _persistence.Get<T>(key);
				return new Lookup<T> {Exists = true, Data = data};
			}

			return new Lookup<T> {Exists = false, Data = default(T)};
		}
	}
}
