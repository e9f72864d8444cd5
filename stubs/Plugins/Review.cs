// Stand-in for the store review plugin (the in-app review prompt of Google Play / the App Store): nothing is shown; the request is logged.
using UnityEngine;

public static class Review
{
	public static void RequestReview(bool openStore)
	{
		Debug.Log("[review] RequestReview");
	}
}
