/*
 * Holds static values shared across scenes: store and link strings, coin and level defaults, and
 * per-round crash stats. Collider_Script, CarHandler and LevleHandler write those stats, and
 * GamePlayScript.showNum reads them to compute the payout.
 */
using UnityEngine;

public class GameConstants
{

    public static string _PackageName = "com.example.games.car.crash.simulator";
    public static string _GameName = "Insane Car Crash Simulator : Crash Drive Burnout";
    public static string _MoreApps = "https://play.google.com/store/apps/developer?id=Example+Studio";
    public static string _PrivacyPolicy = "http://studio.example/privacy-policy";
    public static string _RateUs = "https://play.google.com/store/apps/details?id=" + _PackageName;

    public static int _TotalCoins = 1000;

    public static int _TotalLevels = 7;

    public static int totalCarsCrashed = 0;

    public static float maxCollisionMagnitude = 1f;

    public static int totalMoneyEarned=500;

    public static int moneyRequired = 1000;

    public static float timeVal = 0f;
}
