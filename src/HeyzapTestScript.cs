/*
 * On start, initializes the ads SDK, then opens its mediation test suite.
 */
using UnityEngine;

public class HeyzapTestScript : MonoBehaviour {

    void Start () {

        Heyzap.HeyzapAds.Start("YOUR_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);

        Heyzap.HeyzapAds.ShowMediationTestSuite();
    }
}
