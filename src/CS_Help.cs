/*
 * Pages through nine help images, one shown at a time, wrapping around at both ends, and loads
 * scene index 1 asynchronously on exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class CS_Help : MonoBehaviour {

    public Image[] pages;
    public Button[] btns;
    int pageNum;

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

        pageNum = 0;
        DisplayPage();
    }

    void Update() {
    }

    public void OnClickNext()
    {
        pageNum++;
        // Next from page 8 wraps to 0 and Back from 0 wraps to 8, so pages must hold at least nine
        // images.
        if (pageNum == 9)
        {
            pageNum = 0;
        }
        DisplayPage();

    }

    public void OnClickBack()
    {
        pageNum--;
        if (pageNum == -1)
        {
            pageNum = 8;
        }
        DisplayPage();
    }

    public void OnClickExit()
    {
        Application.LoadLevelAsync(1);
    }

    private void DisplayPage()
    {
        for (int i = 0; i < 9; i++)
        {
            if (i == pageNum)
            {
                pages[i].gameObject.SetActive(true);
            }
            else
            {
                pages[i].gameObject.SetActive(false);
            }
        }
    }

}
