using UnityEngine;

/// <summary>
/// Signs the player in to the platform's game service (Game Center / Google Play Games).
/// </summary>
public static class GamecenterStartup {

	public static void SocialLogin() {
		Social.localUser.Authenticate(success => Debug.Log("Social login: " + success));
	}
}
