/*
 * Table row showing one fixture: team names, league positions, score and first-leg goals. SetInfo
 * fills it, with -1 meaning "no value" for positions and goals, and can rename the object so rows
 * sort by home position.
 */
using UnityEngine;

namespace UIMenu
{
	public class UIMatchElem : TableItem
	{
		[SerializeField] UILabel homeTeam;
		[SerializeField] UILabel homePos;
		[SerializeField] UILabel awayTeam;
		[SerializeField] UILabel awayPos;

		[SerializeField] UILabel goalsAwayTeam;
		[SerializeField] UILabel goalsHomeTeam;

		[SerializeField] UILabel firstLegGoals_currAwayTeam;
		[SerializeField] UILabel firstLegGoals_currHomeTeam;

		[SerializeField] Font titilliumBold;

		protected void Awake()
		{
			base.Awake();
			enabled = false;
			// These eight labels are handed to the base row through its labels array.
			labels = new UILabel[8] { homeTeam, homePos, awayTeam, awayPos, goalsAwayTeam, goalsHomeTeam, firstLegGoals_currAwayTeam, firstLegGoals_currHomeTeam };
		}

		protected new void OnDestroy()
		{
			homeTeam = null;
			homePos = null;
			awayTeam = null;
			awayPos = null;
			goalsAwayTeam = null;
			goalsHomeTeam = null;
			firstLegGoals_currAwayTeam = null;
			firstLegGoals_currHomeTeam = null;
			base.OnDestroy();
		}

		public void SetInfo(string iHomeTeam, int iHomePos, bool isHome, string iAwayTeam, int iAwayPos, bool isAway, int goalHome, int goalAway)
		{
			// This overload always allows renaming.
			SetInfo(iHomeTeam, iHomePos, isHome, iAwayTeam, iAwayPos, isAway, goalHome, goalAway, true);
		}
		
		public void SetInfo(string iHomeTeam, int iHomePos, bool isHome, string iAwayTeam, int iAwayPos, bool isAway, int goalHome, int goalAway, bool iAllowRenaming)
		{
			if (iAllowRenaming)
			{
				// Pads the position to three digits: 5 gives "005th" and 12 gives "012th".
				// Three-digit positions leave the name unchanged.
				switch (iHomePos.ToString().Length)
				{
					case 1: gameObject.name = "00" + iHomePos.ToString() + "th"; break;
					case 2: gameObject.name = "0" + iHomePos.ToString() + "th"; break;
				}
			}

			homeTeam.text = iHomeTeam.ToUpper();
			homePos.text = iHomePos.ToString();
			
			awayTeam.text = iAwayTeam.ToUpper();
			awayPos.text = iAwayPos.ToString();
			
			// A home goal count of -1 blanks both scores.
			if(goalHome != -1)
			{
				goalsHomeTeam.text = goalHome.ToString();
				goalsAwayTeam.text = goalAway.ToString();
			}
			else
			{
				goalsHomeTeam.text = string.Empty;
				goalsAwayTeam.text = string.Empty;
			}
			
			// Only one side is bolded, and home wins when both flags are set.
			if (isHome) {
				homeTeam.trueTypeFont = titilliumBold;
			}
			else if (isAway) {
				awayTeam.trueTypeFont = titilliumBold;
			}
			
			//Removing position in certain competitions
			if (iHomePos == -1)
				homePos.text = string.Empty;
			
			if (iAwayPos == -1)
				awayPos.text = string.Empty;
		}

		public void SetFirstLegResults(int nGoals_currAwayTeam, int nGoals_currHomeTeam)
		{
			// The away count alone decides. If it is -1, both first-leg labels are blanked;
			// otherwise each count is shown as "(2)".
			if (nGoals_currAwayTeam != -1)
			{
				firstLegGoals_currAwayTeam.text = "(" + nGoals_currAwayTeam.ToString() + ")";
				firstLegGoals_currHomeTeam.text = "(" + nGoals_currHomeTeam.ToString() + ")";
			}
			else
			{
				firstLegGoals_currAwayTeam.text = string.Empty;
				firstLegGoals_currHomeTeam.text = string.Empty;
			}
		}
	}
}
