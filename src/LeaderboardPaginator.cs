/*
 * Keeps the leaderboard's current and last page and shows them as "current/last". Init must supply
 * the page-request and leaderboard-switch callbacks before any button is pressed. The page buttons
 * only call the request callback when the page would actually change.
 */
using System;
using UnityEngine;

public class LeaderboardPaginator : MonoBehaviour
	{
	private
		const int MIN_PAGE_INDEX = 1;
	[SerializeField]
	private UILabel pageInfo;


	private System.Action<int> onPageRequest;
	private System.Action onNextLeaderboard;
	private System.Action onPrevLeaderboard;
	private int currentPage = 1;
	private int firstPage = 1;
	private int lastPage = 1;


	private void Awake( )
		{
		// Disabling the component stops Unity's per-frame callbacks only; the button handlers
		// still run when called.
		this.enabled = false;
		}

	public void Init(System.Action<int> ionPageRequest, System.Action ionNextLeaderboard, System.Action ionPrevLeaderboard)
		{
		onPageRequest = ionPageRequest;
		onNextLeaderboard = ionNextLeaderboard;
		onPrevLeaderboard = ionPrevLeaderboard;
		}
	
	public void UpdateInfo(int icurrentPage, int ilastPage)
		{
		currentPage = icurrentPage;
		lastPage = ilastPage;
		UpdateUI( );
		}

	public void OnNextPagePressed()
		{
		// The page is changed before the request callback runs, so the callback receives the new
		// page number.
		if (currentPage < lastPage) {
			onPageRequest( ++currentPage );	
			UpdateUI( );						
			}
		}
	
	public void OnPreviousPagePressed()
		{	
		// Page 1 is the floor for both previous and first, since MIN_PAGE_INDEX is 1 and firstPage
		// keeps its initial value of 1.
		if (currentPage > MIN_PAGE_INDEX) {
			onPageRequest( --currentPage );	
			UpdateUI( );						
			}
		}

	public void OnFirstPagePressed()
		{
		if (currentPage != firstPage) {
			currentPage = firstPage;
			onPageRequest( currentPage );	
			UpdateUI( );
			}
		}

	public void OnLastPagePressed()
		{
		if (currentPage != lastPage) {
			currentPage = lastPage;
			onPageRequest( currentPage );
			UpdateUI( );
			}
		}
	
	private void UpdateUI( )
		{ 
		pageInfo.text = currentPage + "/" + lastPage;
		}

	public void OnNextLeaderboardPressed()
		{
		onNextLeaderboard( );
		}
	
	public void OnPreviousLeaderboardPressed()
		{	
		onPrevLeaderboard( );						
		}
}
