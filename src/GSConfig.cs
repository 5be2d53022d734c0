/*
 * Holds the leaderboard and achievement IDs as editable static strings, plus a static flag for
 * game service sign-in. Start and Update are empty, so the only behavior is the handler that sets
 * the flag.
 */
using UnityEngine;
public class GSConfig : MonoBehaviour {
	public static bool isSignG;
////All Leader Board IDs
	public static string LB_1 = "YOUR_LEADERBOARD_ID";
	
////All Achievements Id
	public static string ACH_1="YOUR_ACHIEVEMENT_ID_1";
	public static string ACH_2="YOUR_ACHIEVEMENT_ID_2";
	public static string ACH_3="YOUR_ACHIEVEMENT_ID_3";
	public static string ACH_4="YOUR_ACHIEVEMENT_ID_4";
	public static string ACH_5="YOUR_ACHIEVEMENT_ID_5";
	public static string ACH_6="YOUR_ACHIEVEMENT_ID_6";
	public static string ACH_7="YOUR_ACHIEVEMENT_ID_7";
	public static string ACH_8="YOUR_ACHIEVEMENT_ID_8";
	public static string ACH_9="YOUR_ACHIEVEMENT_ID_9";
	public static string ACH_10="YOUR_ACHIEVEMENT_ID_10";

	void Start () 
	{
	}

	void Update () 
	{
	}
	
	/// <summary>
	/// Sets the static sign-in flag to true; no shown code sets it back to false.
	/// </summary>
	void authenticationSucceededEvent(string param)
	{
		isSignG = true;
	}
}
