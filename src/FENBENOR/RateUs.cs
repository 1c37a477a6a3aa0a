/*
 * Opens the application URL given at construction when Redirect is called.
 */
namespace FENBENOR
{
	using UnityEngine;

	public class RateUs
	{
		string _applicationUrl;

		public RateUs(string applicationUrl)
		{
			_applicationUrl = applicationUrl;
		}

		public void Redirect()
		{
			Application.OpenURL(_applicationUrl);
		}
	}
}
