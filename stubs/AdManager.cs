// Stand-in for the game's door to ads, in-app billing, achievements and leaderboards: not the real
// services, which are not had here. It shows no ad, billing always answers unpaid, and no player is
// signed in to the game services.
using UnityEngine;

public class AdManager : MonoBehaviour {

	public static AdManager instance;
	public enum PageType { Menu, LvlSelection, InGame, LC, LF }

	void Awake () {
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void RunActions (PageType page, int level, int reward){
		Debug.Log ("AdManager: page " + page + ", level " + level + ", reward " + reward + " (no ad)");
	}

	public void BuyItem (int item, bool flag, System.Action<bool> callback){
		Debug.Log ("AdManager: item " + item + " not bought, billing answers unpaid");
		if (callback != null) {
			callback (false);
		}
	}

	public void ShowAchievements (){
		Debug.Log ("AdManager: achievements: no player is signed in");
	}

	public void ShowLeaderBoards (){
		Debug.Log ("AdManager: leaderboards: no player is signed in");
	}

	public void ShowLCMoreGames (){
		Debug.Log ("AdManager: more games shown");
	}

	public void HideLCMoreGames (){
		Debug.Log ("AdManager: more games hidden");
	}
}
