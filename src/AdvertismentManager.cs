/*
 * Gives any code a static call that shows a Unity Advertisements ad.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdvertismentManager : MonoBehaviour {

    public static void ShowAd () {
        Advertisement.Show();
    }
}
