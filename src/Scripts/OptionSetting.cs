/*
 * Keeps the sound, BGM, control and HUD settings in static fields and saves them through FileIO as
 * one comma-separated line in "OptionSetting.txt". Init_OptionSetting reads the file when it
 * exists and otherwise sets defaults without writing anything. WriteData saves the current values.
 */
using UnityEngine;
using System.Globalization;

public class OptionSetting
{
    public static float g_Sound;
    public static float g_BGM;
    public static int g_Control;
    public static int g_HUD;
	public static void Init_OptionSetting()
	{
        FileIO fileIO = new FileIO();
        if (!fileIO.IsFind("OptionSetting.txt"))
        {
            Debug.Log("New OptionSetting");
            Init_Data();
        }
        else
        {
            ReadData();
        }
    }
    static void Init_Data()
    {
        g_Sound = 0.5f;
        g_BGM = 0.5f;
        g_Control = 1;
        g_HUD = 1;
    }
    public static void ReadData()
    {
        FileIO fileIO = new FileIO();
        fileIO.Open("OptionSetting.txt");
        fileIO.OpenRead();
        string strTemp = fileIO.ReadLine();
        string[] strSplit = strTemp.Split(',');
        // A line with fewer than three fields resets all four values to their defaults. With
        // exactly three fields, HUD defaults to 1, so "0.5,0.8,1" gives a HUD value of 1.
        if (strSplit.Length < 3)
        {
            Init_Data();
        }
        else
        {
            strTemp = "";
            // Floats use the invariant culture for both reading and writing, so the decimal point
            // is always '.' and never clashes with the ',' separator.
            g_Sound = float.Parse(strSplit[0], CultureInfo.InvariantCulture);
            g_BGM = float.Parse(strSplit[1], CultureInfo.InvariantCulture);
            g_Control = int.Parse(strSplit[2]);
            if (strSplit.Length > 3)
            {
                g_HUD = int.Parse(strSplit[3]);
            }
            else
            {
                g_HUD = 1;
            }
        }
        fileIO.CloseRead();
    }
    public static void WriteData()
    {
        FileIO fileIO = new FileIO();
        fileIO.Open("OptionSetting.txt");
        fileIO.WriteOpen();
        string strResult = g_Sound.ToString(CultureInfo.InvariantCulture) + ",";
        strResult += (g_BGM.ToString(CultureInfo.InvariantCulture) + ",");
        strResult += (g_Control.ToString() + ",");
        strResult += g_HUD.ToString();
       fileIO.WriteLine(strResult);
        fileIO.WriteClose();
    }

    public static float GetViewRange() { return 3000.0f; }
}
