/*
 * Links a leaderboard button to Google Play. When a connection succeeds after isgoogleclick is
 * set, it loads the leaderboards, then submits the current coin total as the score, then opens the
 * leaderboard UI. The three handlers are registered in Start as event listeners, and each step
 * starts the next only on success.
 */
using UnityEngine;

using UnionAssets.FLE;




[System.Serializable]
public class GooglePlus : MonoBehaviour 
{
	//isgoogleclick
	public bool     isgoogleclick;

	// Use this for initialization
	void Start()
	{	
		// In the editor no listeners are registered, so these events reach no handler.
		if( Application.isEditor )
			return;
		
		SA_Singleton<GooglePlayConnection>.instance.addEventListener( "connection_result_received", onconnectresult );
		SA_Singleton<GooglePlayManager>.instance.addEventListener( "score_submited", onscoresubmit);
		SA_Singleton<GooglePlayManager>.instance.addEventListener( "leaderboards_loaded", onleaderboardload);		
	}

	// Update is called once per frame
	void Update()
	{	
	}

	public void onleaderboardload(CEvent e)
	{
		int     lscore;
		
		isgoogleclick = false;
				
		GooglePlayResult result = e.data as GooglePlayResult;
		if(result.isSuccess) 
		{
			lscore = Single.inst.coinmng.gcoin;
			SA_Singleton<GooglePlayManager>.instance.SubmitScoreById( "YOUR_LEADERBOARD_ID", lscore );
		}
	}
	
	public void onscoresubmit(CEvent e)
	{
		GooglePlayResult result;
		
		isgoogleclick = false;
		
		result = e.data as GooglePlayResult;
		
		if ( result.isSuccess )                                                    
			SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardsUI();
	}
	
	public void onconnectresult(CEvent e)
	{
		GooglePlayConnectionResult result;
		
		result = e.data as GooglePlayConnectionResult;
		
		if( result.IsSuccess )
		{
			// Leaderboards load only for a connection that follows a click; clearing the flag
			// keeps later connections from reopening the board.
			if( isgoogleclick )
			{
				isgoogleclick = false;
				SA_Singleton<GooglePlayManager>.instance.LoadLeaderBoards();
			}
		}
		else {
			Single.inst.confirmui.showok( Localization.Get( "googlepluserror" ) );
		}
	}
}
