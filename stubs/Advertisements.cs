// A plain stand-in for Unity Ads: no advert is ever shown; each call is named on the console and counted.
namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static int shows;

		public static void Show () {
			shows++;
			Debug.Log ("advertisement shown (stand-in)");
		}
	}
}
