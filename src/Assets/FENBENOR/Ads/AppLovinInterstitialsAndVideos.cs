/*
 * Declares an empty internal class with no members and no behavior.
 */
using UnityEngine;

namespace Assets.FENBENOR.Ads
{
    class AppLovinInterstitialsAndVideos
    {
	}
}
