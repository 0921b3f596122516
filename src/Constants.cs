/*
 * Static helpers that hold store product IDs and read or write saved settings and totals in
 * PlayerPrefs; the cash and score setters add to the stored total rather than replacing it.
 */
using UnityEngine;

public static class Constants
{
    public const string SKU_RemoveAdd = "remove_ads"; // purchase
    public const string SKU_UA = "unlock_all";
    public const string SKU_NINJA1 = "nt_2";
    public const string SKU_NINJA2 = "nt_3";
    public const string SKU_NINJA3 = "nt_4";

    public static bool isSoundOn()
    {
        // A stored 0, which is also the default, means on, so sound and music start enabled until
        // set to a nonzero value.
        if (PlayerPrefs.GetInt("sound",0) == 0)
        {
            return true;
        }
        return false;
    }
    public static bool isMusicOn()
    {
        if (PlayerPrefs.GetInt("music",0) == 0)
        {
            return true;
        }
        return false;
    }
    public static void setMusic(int val)
    {
        PlayerPrefs.SetInt("music", val);
    }
    public static void setSound(int val)
    {
        PlayerPrefs.SetInt("sound", val);
    }

    public static int GetTotalCash()
    {
        return PlayerPrefs.GetInt("TotalCash", 0);
    }
    public static void SetTotalCash(int newVal)
    {
        // Adds newVal to the saved total, e.g. 200 stored plus 100 stores 300.
        PlayerPrefs.SetInt("TotalCash", GetTotalCash() + newVal);
    }

    public static void ConsumeTotalCash(int consumeCash)
    {
        int totalCash = GetTotalCash() - consumeCash;
        // Clamps at zero: 50 stored minus 80 stores 0, not -30.
        totalCash = totalCash < 0 ? 0 : totalCash;
        PlayerPrefs.SetInt("TotalCash", totalCash);
    }

    public static int GetTotalScore()
    {
        return PlayerPrefs.GetInt("TotalScore", 0);
    }
    public static void SetTotalScore(int newVal)
    {
        PlayerPrefs.SetInt("TotalScore", GetTotalScore() + newVal);
    }
    //Vehicle Control 
    public static string GetVehicleControl ()
    {
        return PlayerPrefs.GetString("VehicleControl", "tilt");// default 
    }
    public static void SetVehicleControl ( string newVal )
    {
        PlayerPrefs.SetString("VehicleControl", newVal);
    }
}
