/*
 * Carries one untyped screen argument. OrDefault casts it to T, or returns the default when none
 * was given; a value of another type throws on the cast.
 */
namespace FENBENOR
{
	public struct ScreenParams
	{
		object _paramz;

		public ScreenParams(object paramz)
		{
			_paramz = paramz;
		}

		public T OrDefault<T>(T defaultValue)
		{
			return _paramz == null ? defaultValue : (T)_paramz;
		}
	}
}
