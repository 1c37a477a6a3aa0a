/*
 * Returns the fixed id given at construction as the device id.
 */
namespace FENBENOR
{
	public class StaticDeviceInfo : IDeviceInfo
	{
		private string _id;

		public StaticDeviceInfo(string id)
		{
			_id = id;
		}

		public string DeviceId()
		{
			return _id;
		}
	}
}
