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
        int coins = PlayerPrefs.GetInt("TotalCash", 0);
        return coins;
    }
    public static void SetTotalCash(int newVal)
    {
        int totCurrCash = Constants.GetTotalCash();
        int gft = totCurrCash + newVal;
        PlayerPrefs.SetInt("TotalCash", gft);
    }

    public static void ConsumeTotalCash(int consumeCash)
    {
        int totCurrCash = Constants.GetTotalCash();
        int gft = totCurrCash - consumeCash;
        gft = gft < 0 ? 0 : gft;
        PlayerPrefs.SetInt("TotalCash", gft);
    }

    public static int GetTotalScore()
    {
        int coins = PlayerPrefs.GetInt("TotalScore", 0);
        return coins;
    }
    public static void SetTotalScore(int newVal)
    {
        int totCurrCash =  Constants.GetTotalScore();
        int gft = totCurrCash + newVal;
        PlayerPrefs.SetInt("TotalScore", gft);
    }
    //Vehicle Control 
    public static string GetVehicleControl ()
    {
        string VehicleControl = PlayerPrefs.GetString("VehicleControl", "tilt");// default 
        return VehicleControl;    
    }
    public static void SetVehicleControl ( string newVal )
    {
        PlayerPrefs.SetString("VehicleControl", newVal);
    }
}
