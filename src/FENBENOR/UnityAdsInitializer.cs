/*
 * On Start, initializes Unity Ads with the inspector-set Android game id and test flag.
 * Initialization is skipped when the platform is unsupported or Unity Ads is already initialized.
 */
namespace FENBENOR
{
	using UnityEngine;
	using UnityEngine.Advertisements;

	public class UnityAdsInitializer : MonoBehaviour
	{
		[SerializeField] bool testMode = false;
		[SerializeField] string androidGameId = "YOUR_ANDROID_GAME_ID";
		[SerializeField] string iosGameId = "YOUR_IOS_GAME_ID";

		void Start()
		{
			string gameId = androidGameId;

			if (Advertisement.isSupported && !Advertisement.isInitialized)
			{
				Advertisement.Initialize(gameId, testMode);
			}
		}
	}
}
