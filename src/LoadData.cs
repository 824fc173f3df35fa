/*
 * Restores saved upgrades and level progress from PlayerPrefs into SystemLib's static fields, then
 * loads the next scene at once. Each missing key is first written with its default (heal level 1,
 * each of the four spell flags 0), so later reads find it. A spell flag becomes true only when its
 * stored value is exactly 1; any other number reads as false.
 */
using UnityEngine;

public class LoadData : MonoBehaviour
{

	public void Start ()
	{
	


        //HealLevel
        if(PlayerPrefs.HasKey("HealLevel")==false)
        {
            PlayerPrefs.SetInt("HealLevel",1);
            SystemLib.HealLevel=1;
        }
        else SystemLib.HealLevel = PlayerPrefs.GetInt("HealLevel");

        //Slow
        if (PlayerPrefs.HasKey("SummonSlow") == false)
        {
            PlayerPrefs.SetInt("SummonSlow",0);
            SystemLib.Summon1 = false;
        }
        else if(PlayerPrefs.GetInt("SummonSlow")==1)
        { 
            SystemLib.Summon1 = true;
        }
        else 
            SystemLib.Summon1 = false;


        //Freeze
        if (PlayerPrefs.HasKey("SummonFreeze") == false)
        {
            PlayerPrefs.SetInt("SummonFreeze",0);
            SystemLib.Summon2 = false;
        }
        else if(PlayerPrefs.GetInt("SummonFreeze")==1)
        {
            SystemLib.Summon2 = true;
        }
        else 
            SystemLib.Summon2 = false;


        //ChargeSpell
        if (PlayerPrefs.HasKey("ChargeSpell") == false)
        {
            PlayerPrefs.SetInt("ChargeSpell",0);
            SystemLib.Charge = false;
        }
        else if(PlayerPrefs.GetInt("ChargeSpell")==1)
        {
            SystemLib.Charge = true;
        }
        else 
            SystemLib.Charge = false;


        //Barrier
        if (PlayerPrefs.HasKey("Barrier") == false)
        {
            PlayerPrefs.SetInt("Barrier",0);
            SystemLib.Barrier = false;
        }
        else if(PlayerPrefs.GetInt("Barrier")==1)
        {
            SystemLib.Barrier = true;
        }
        else 
            SystemLib.Barrier = false;
		
		// Without the Resume key this is a new run, so level 1 is stored and the story scene
		// plays. With it, the scene name is built from the saved level, e.g. Level 3 loads
		// "gameplay3".
		if (PlayerPrefs.HasKey("Resume") == false)
		{
			SystemLib.Level=1;
			PlayerPrefs.SetInt("Level",1);
			PlayerPrefs.SetInt("Resume",1);
			Application.LoadLevel("story");
		}
		else
		{
			SystemLib.Level = PlayerPrefs.GetInt("Level");
			Application.LoadLevel("gameplay"+SystemLib.Level);
		}

	}
}
