// Stand-in for SocialConnector (a plugin that opens the device's share sheet with a text, a URL and an image): nothing is shown;
// the share is logged.
using UnityEngine;

namespace SocialConnector
{
	public static class SocialConnector
	{
		public static void Share(string text, string url, string textureUrl)
		{
			Debug.Log("[share] " + text + url + " (" + textureUrl + ")");
		}
	}
}
