/*
 * Fills the fast-landing result panel. Both entry points first run commonTasks, which shows the
 * new-record marker and the two report columns from the current play box, and then set the outcome
 * text.
 */
using UnityEngine;

public class FastLandResultManager : MonoBehaviour
{
	public UILabel resultText;
	public UILabel group1;
	public UILabel group2;
	public UILabel currentPoint;
	public UILabel newRecords;
	
	public void InitForFailLanding()
	{
		commonTasks();
		resultText.text = Localization.Get("fastland_result_fail_debrief");
	}
	public void InitForSuccessLanding ()
	{
		commonTasks();
		resultText.text = Localization.Get("fastland_result_success");
	}	
	private void commonTasks()
	{
		newRecords.gameObject.SetActive(Master.currentPlayBox.fastland.NewRecord);
		FastLand.FastLandReportStrings  report = Master.currentPlayBox.fastland.getLandsPointReports();
		group1.text = report.col1;
		group2.text = report.col2;
		// Uses the best score saved under StatBestScore, which is 0 when none is stored.
		currentPoint.text = string.Format(Master.AppCulture, Localization.Get("fastland_result_currentpoint"), PlayerPrefs.GetInt("StatBestScore",0));
	}
}
