/*
 * Shows the finished round's score, read from PlayerPrefs, with commas between thousands, and
 * passes the entered name, score and set count on to the ranking scene. Start also unlocks one
 * achievement once the clear flags of all three modes are set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CS_Gameover : MonoBehaviour {

    private int score;
    private int set;

    public Text t_Score;
    public Text inputName;
    private string userName;

    public AudioSource audio_btn;
    void Start()
    {
        if (PlayerPrefs.GetInt("isSound") == 1)
        {
            audio_btn.mute = false;
        }
        else
        {
            audio_btn.mute = true;
        }
        score = PlayerPrefs.GetInt("GameScore");
        set = PlayerPrefs.GetInt("Set");

        string strToConvert = score.ToString();
        // Groups digits in threes from the right: 1234567 has 3 groups, the loop takes "567" and
        // "234", the rest "1" is the leftmost, and joining from the last group gives "1,234,567";
        // a score under 1000 has one group.
        int stringCount = (strToConvert.Length - 1) / 3 + 1;
        string[] separatedScore = new string[stringCount];

        for (int i = 0; i < (strToConvert.Length-1) / 3; i++)
        {
            separatedScore[i] = strToConvert.Substring(strToConvert.Length - 3 * (i + 1), 3);
        }
        separatedScore[stringCount - 1] = strToConvert.Substring(0, strToConvert.Length - 3 * (stringCount - 1));

        string totalScore = string.Empty;
        for (int i = stringCount - 1; i > 0; i--)
        {
            totalScore += separatedScore[i];
            totalScore += ",";
        }
        totalScore += separatedScore[0];

        t_Score.text = totalScore;

        if(PlayerPrefs.GetInt("ACH_Clear_0") == 1 && PlayerPrefs.GetInt("ACH_Clear_1") == 1 && PlayerPrefs.GetInt("ACH_Clear_2") == 1 && PlayerPrefs.GetInt("ACH_ClearALL") == 0)
        {
            GameCenterSingleton.Instance.UnLockAchievement(15);
            PlayerPrefs.SetInt("ACH_ClearALL", 1);
        }




    }


    // Update is called once per frame
    void Update()
    {
    }
    public void OnClickOK()
    {

        getName();
        // curExist is set to 1 along with the entry values, whereas cancelling sets 2 and stores
        // none.
        PlayerPrefs.SetInt("curExist", 1);
        PlayerPrefs.SetString("curValue_name", userName);
        PlayerPrefs.SetInt("curValue_set", set);
        PlayerPrefs.SetInt("curValue_score", score);
        Application.LoadLevel("scene_rank");


    }

    public void getName()
    {
        userName = inputName.text;
        print(userName);
        // An empty field gets a default name.
        if (userName.CompareTo(string.Empty) == 0)
        {
            userName = "3Friends";
        }

        
    }

    //취소클릭
    public void OnClickCancel()
    {
        PlayerPrefs.SetInt("curExist", 2);
        Application.LoadLevel("scene_rank");
    }

}
