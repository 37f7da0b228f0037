/*
 * Runs one timed round of a three-attribute matching puzzle. Nine pieces are dealt from 27 tile
 * codes, and every triple whose attributes are each all alike or all different is recorded as a
 * goal. The player picks three pieces by touch, mouse or tile button, and the third pick starts
 * checkGoal, which hands off to displayGood or displayBad while isChecking keeps further picks
 * out. Update drives the countdown, polls the hint count and reveals the dealt tiles one by one,
 * and pausing stops all three. When time runs out, the score and the sets found are saved to
 * PlayerPrefs and the game-over scene is loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CS_GameManager_easy : MonoBehaviour {

    int minute = 3;	// 제한시간 분
    int second;		// 제한시간 초
    /// <summary>
    /// Accumulates frame time; each time it passes one second, Update takes a second off the clock
    /// and resets it to 0, so any overshoot past the second is dropped.
    /// </summary>
    private float timer;	// 제한 시간을 나타나게 해주는 역할
    public Text t_Time;	//타이머

    public Text t_Score;	//스코어
    private int score;	//스코어

    /// <summary>
    /// Sets found in a row; ComboAchCheck counts it up after each set and displayBad resets it to
    /// 0.
    /// </summary>
    private int combo;

    /// <summary>
    /// Tile codes 0 to 26 of the nine dealt pieces, in piece order: gameTiles[i] belongs to the
    /// object named "piece " plus i + 1.
    /// </summary>
    private int[] gameTiles;		
    /// <summary>
    /// Piece numbers 1 to 9 picked so far, in pick order; only the first touchedCount entries are
    /// meaningful.
    /// </summary>
    private int[] touchedPiece;
    private int touchedCount;
    /// <summary>
    /// All 27 tile codes, each exactly once; reshuffle permutes it and deals the first nine, so a
    /// deal never repeats a tile.
    /// </summary>
    private int[] usedTiles;
    private bool isChecking;
    /// <summary>
    /// Running total of sets found across all games, loaded from and saved back to the PlayerPrefs
    /// key ACH_ACUM.
    /// </summary>
    private int ach_acumSet;

    /// <summary>
    /// Valid triples of the current deal as ascending piece numbers, one per row, with goalCount
    /// rows in use out of room for 12.
    /// </summary>
    private int[,] goal;
    private int goalCount;
    /// <summary>
    /// Marks goal rows already found in this deal; refreshGoal clears it on every new deal.
    /// </summary>
    private bool[] correctGoal;
    /// <summary>
    /// Sets found in the whole round, saved as Set at game over, whereas curcorrectGoalCount counts
    /// only the current deal and is compared with goalCount by isComplete.
    /// </summary>
    private int correctGoalCount;
    private int curcorrectGoalCount;

    int hintCount;
    private bool isHint;
    /// <summary>
    /// Last hint count seen; when the once-a-second poll in Update gets a different count from
    /// HintManager, the hint button animates.
    /// </summary>
    private int preHintCount;
    private bool isHintAni;

    public Button btn_Pause;
    public Button btn_Release;

    private bool isPause;
    public Button[] btn_hint;
    
    public Image[] tiles;
    
    public Button btn_shuffle;
    public Image img_pause;
    public Image img_forg;
    public Image img_good;
    public Image img_bad;

    public AudioSource audio_good;
    public AudioSource audio_bad;
    public AudioSource audio_btn;
    public AudioSource audio_bear;
    public AudioSource audio_rabbit;
    public AudioSource audio_fox;

    /// <summary>
    /// False from each reshuffle until Update has revealed all nine tiles; checks, shuffles and
    /// hints wait on it.
    /// </summary>
    bool isTileShow;
    /// <summary>
    /// Index of the next tile to reveal, 0 to 8.
    /// </summary>
    int tileNum;
    float tileTimer;

    /// <summary>
    /// Read once when the component is created; Update chooses touch or mouse input from it.
    /// </summary>
    RuntimePlatform platform = Application.platform;


    /// <summary>
    /// Resets the clock to 3:00 and the score, mutes all sounds unless isSound is 1, then allocates
    /// the board arrays and deals; the arrays must exist before reshuffle, which fills them.
    /// </summary>
    void Start() {

        ach_acumSet = PlayerPrefs.GetInt("ACH_ACUM");
        minute = 3;	
        second = 0;	
        score = 0;

        btn_Release.gameObject.SetActive(false);
        for (int i = 1; i < 5; i++)
        {
            btn_hint[i].gameObject.SetActive(false);
        }

        img_pause.gameObject.SetActive(false);
        img_forg.gameObject.SetActive(false);
        img_good.gameObject.SetActive(false);
        img_bad.gameObject.SetActive(false);

        PlayerPrefs.SetInt("GameType", 3);

        if (PlayerPrefs.GetInt("isSound") == 1)
        {
            audio_good.mute = false;
            audio_bad.mute = false;
            audio_btn.mute = false;
            audio_bear.mute = false;
            audio_rabbit.mute = false;
            audio_fox.mute = false;
        }
        else
        {
            audio_good.mute = true;
            audio_bad.mute = true;
            audio_btn.mute = true;
            audio_bear.mute = true;
            audio_rabbit.mute = true;
            audio_fox.mute = true;
        }

        // Hint count comes from the shared HintManager under key 2, and preHintCount is aligned
        // with it so the first poll in Update plays no hint animation.
        hintCount = HintManager.Instance.getHint(2);
        preHintCount = hintCount;
        displayHint();

        displayTime();
        displayScore();
        displaySet();  // ---- 사용하지 않음 ----

        touchedPiece = new int[3];
        gameTiles = new int[9];
        usedTiles = new int[27];
        goal = new int[12, 3];
        correctGoal = new bool[12];

        // Identity fill: entry i is tile code i, so every later shuffle is a permutation of all 27
        // codes.
        for (int i = 0; i < 27; i++)
        {
            usedTiles[i] = i;
        }

        reshuffle();
    }


    /// <summary>
    /// Partial shuffle that leaves arr[0..cut-1] untouched. Random.Range(int,int) excludes its
    /// upper bound, hence i + 1, so that element i may also stay where it is.
    /// </summary>
    public static void ShuffleArray<T>(T[] arr, int cut)
    {
        for (int i = arr.Length - 1; i > cut; i--)
        {
            int rIdx = UnityEngine.Random.Range(cut, i + 1);
            T tmp = arr[i];
            arr[i] = arr[rIdx];
            arr[rIdx] = tmp;
        }
    }

    /// <summary>
    /// Deals a new board: the nine codes go to the piece objects, the goals are recomputed, and the
    /// tile images are hidden so Update reveals them again one by one.
    /// </summary>
    void reshuffle()
    {
        // With cut 0 the whole array is shuffled, so the first nine entries are nine distinct
        // codes.
        ShuffleArray(usedTiles, 0);

        for (int i = 0; i < 9; i++)
        {
            gameTiles[i] = usedTiles[i];
        }

        for (int i = 0; i < 9; i++)
        {
            string pieceName = "piece ";
            GameObject p = GameObject.Find(pieceName + (i + 1).ToString());

            // Each code splits into three base-3 digits shifted to 1..3: code 14 gives shape 14 /
            // 9 + 1 = 2, color (14 % 9) / 3 + 1 = 2 and fur 14 % 3 + 1 = 3, so the 27 codes cover
            // every combination once.
            int pShape = gameTiles[i] / 9 + 1;
            int pColor = (gameTiles[i] % 9) / 3 + 1;
            int pFur = gameTiles[i] % 3 + 1;
            // Each Set_Attribute message carries a pair: which attribute (1 shape, 2 color, 3 fur,
            // as computed above) and its value; Set_Piece follows all three.
            int[] attr = new int[2];

            attr[0] = 1;
            attr[1] = pShape;
            p.SendMessage("Set_Attribute", attr);

            attr[0] = 2;
            attr[1] = pColor;
            p.SendMessage("Set_Attribute", attr);

            attr[0] = 3;
            attr[1] = pFur;
            p.SendMessage("Set_Attribute", attr);

            p.SendMessage("Set_Piece");
        }

        // Goals are read back from the pieces' CS_Piece fields, so this must come after the
        // Set_Attribute messages.
        refreshGoal();

        for (int i = 0; i < 9; i++)
        {
            tiles[i].gameObject.SetActive(false);
        }
        isTileShow = false;
    }

    /// <summary>
    /// Tests all 84 ascending triples of pieces 1 to 9; for example backColor 1,1,1 and shapeColor
    /// 1,2,3 pass, but shapeType 2,2,3 rejects the triple because two match and one differs.
    /// </summary>
    void refreshGoal()
    {
        goalCount = 0;

        for (int first = 1; first <= 7; first++)
        {
            // Here second is the loop index; inside this method it hides the clock field of the
            // same name.
            for (int second = first + 1; second <= 8; second++)
            {
                for (int third = second + 1; third <= 9; third++)
                {

                    string pieceName = "piece ";
                    GameObject p1 = GameObject.Find(pieceName + first.ToString());
                    GameObject p2 = GameObject.Find(pieceName + second.ToString());
                    GameObject p3 = GameObject.Find(pieceName + third.ToString());

                    CS_Piece s1 = p1.GetComponent<CS_Piece>();
                    CS_Piece s2 = p2.GetComponent<CS_Piece>();
                    CS_Piece s3 = p3.GetComponent<CS_Piece>();

                    if (s1.backColor == s2.backColor && s2.backColor == s3.backColor
                        || (s1.backColor != s2.backColor && s1.backColor != s3.backColor && s2.backColor != s3.backColor))
                    {
                        if (s1.shapeColor == s2.shapeColor && s2.shapeColor == s3.shapeColor
                            || (s1.shapeColor != s2.shapeColor && s1.shapeColor != s3.shapeColor && s2.shapeColor != s3.shapeColor))
                        {
                            if (s1.shapeType == s2.shapeType && s2.shapeType == s3.shapeType
                                || (s1.shapeType != s2.shapeType && s1.shapeType != s3.shapeType && s2.shapeType != s3.shapeType))
                            {
                                goal[goalCount, 0] = first;
                                goal[goalCount, 1] = second;
                                goal[goalCount, 2] = third;
                                Debug.Log(goal[goalCount, 0] + " " + goal[goalCount, 1] + " " + goal[goalCount, 2]);
                                goalCount++;
                            }
                        }

                    }
                }
            }
        }

        // A new deal starts with no goal found, and curcorrectGoalCount is reset along with the
        // flags.
        for(int i = 0; i < 12; i++)
        {
            correctGoal[i] = false;
            curcorrectGoalCount = 0;
        }

        Debug.Log("GoalCount = " + goalCount);

        // A deal with no valid triple is dealt again; reshuffle calls back into this method, so
        // this repeats until at least one goal exists.
        if (goalCount == 0)
        {
            print("no Goals");
            reshuffle();
        }
    }


    /// <summary>
    /// Touch is read only on the Android and iPhone players and the mouse only on the Windows
    /// player; on both, Escape returns to the menu scene.
    /// </summary>
    void Update() {

        // 터치가 있는 경우
        if (platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer)
        {
            if (Input.touchCount > 0)
            {

                // Only the first finger's Began phase counts, so a held or moving finger does not
                // pick again.
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {

                    checkTouch(Input.GetTouch(0).position);

                }

            }
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.LoadLevel("scene_Menu");
            }
        }
        else if (platform == RuntimePlatform.WindowsPlayer)
        {

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.LoadLevel("scene_Menu");
            }

            if (Input.GetMouseButtonDown(0))
            {
                checkTouch(Input.mousePosition);
            }
        }

        if (!isPause)
        {
            timer += Time.deltaTime;
            // Clock step: 2:00 becomes 1:59 by borrowing a minute, and at 0:00 the round ends.
            if (timer > 1)
            {
                if (second > 0)
                {	// 초가 0일때는 까지 기다렸다가 action 은 0
                    second--;
                    displayTime();
                }
                else if (minute > 0)
                {
                    minute--;
                    second = 59;
                    displayTime();
                }
                else
                {
                    // Score and the round's set count reach the game-over scene through
                    // PlayerPrefs, and this mode's clear flag is set.
                    PlayerPrefs.SetInt("GameScore", score);
                    PlayerPrefs.SetInt("Set", correctGoalCount);
                    Debug.Log("GameOver");
                    PlayerPrefs.SetInt("ACH_Clear_2", 1);
                    Application.LoadLevel("scene_gameover");

                }

                timer = 0;
                // A change here not made by OnClickHint, which updates preHintCount itself, flags
                // the button animation.
                hintCount = HintManager.Instance.getHint(2);
                if (preHintCount != hintCount)
                {
                    isHintAni = true;
                }

                displayHint();
            }
        }

        //카드 한장씩 나눠주기
        if (!isTileShow && !isPause)
        {
            // Reveals one more tile each time at least 0.02 s has built up, at most one per frame,
            // so the nine tiles take at least nine frames.
            tileTimer += Time.deltaTime;
            if (tileTimer > 0.02f)
            {
                tiles[tileNum].gameObject.SetActive(true);
                tileNum++;
                tileTimer = 0;
                if (tileNum == 9)
                {
                    isTileShow = true;
                    tileNum = 0;
                }
            }
        }
    }


    /// <summary>
    /// Returns a value from min up to max - 1, since the integer Random.Range excludes max.
    /// </summary>
    private int generateRandomNumber(int min, int max)
    {
        return UnityEngine.Random.Range(min, max);
    }



    /// <summary>
    /// Turns a screen position into a pick: the 2D collider at that point in world space names the
    /// piece, and its number is toggled in touchedPiece.
    /// </summary>
    private void checkTouch(Vector2 pos)
    {
        if(!isChecking)
        { 
            //터치한 위치 받아오기 
            Vector3 worldTouchPos = Camera.main.ScreenToWorldPoint(pos);
            Vector2 touchPos = new Vector2(worldTouchPos.x, worldTouchPos.y);

            //터치한 부분 collider 찾기
            Collider2D touchedCollider = Physics2D.OverlapPoint(touchPos);

            if (touchedCollider)
            {
                //터치한 부분이 collider가 맞으면 name을 조각 이름을 가져옴
                string objName = touchedCollider.transform.gameObject.name;
                // OnClicked goes to the hit object on every pick and unpick; with
                // DontRequireReceiver, an object without that handler raises no error.
                touchedCollider.transform.gameObject.SendMessage("OnClicked",0,SendMessageOptions.DontRequireReceiver);

                //해당 name을 " "기준으로 split
                char[] split = { ' ' };
                // Names are expected as a word, a space and the piece number, such as "piece 4";
                // TryParse leaves touchedNum at 0 if the second part is not a number.
                string[] splitStr = objName.Split(split);

                //숫자인 부분을 가져옴
                int touchedNum;
                int.TryParse(splitStr[1], out touchedNum);

                //이미 본 것인지 확인
                bool alreadySeen = false;
                // Picking a piece again unpicks it by shifting the later entries left: [2, 5] with
                // 2 tapped becomes [5], and touchedCount drops to 1.
                for (int i = 0; i < touchedCount; i++)
                {
                    if (touchedPiece[i] == touchedNum)
                    {
                        for (int j = i; j < touchedCount - 1; j++)
                        {
                            touchedPiece[j] = touchedPiece[j + 1];
                        }

                        alreadySeen = true;
                        touchedCount--;

                    }
                }
                // touchedCount is at most 2 here, because input locks as soon as it reaches 3.
                if (!alreadySeen)
                {
                    touchedPiece[touchedCount] = touchedNum;
                    touchedCount++;
                }


                // After the third distinct pick, input is locked with isChecking until checkGoal
                // finishes, or after a set until displayGood has dealt anew.
                if (touchedCount == 3)
                {
                    isChecking = true;
                    StartCoroutine("checkGoal");
                }

            }
        }

    }

    /// <summary>
    /// Same toggling as checkTouch, but for a piece object handed in by a UI event instead of found
    /// by a physics hit.
    /// </summary>
    public void OnClickTile(GameObject obj)
    {
        if (!isChecking)
        {
            //터치한 부분이 collider가 맞으면 name을 조각 이름을 가져옴
            string objName = obj.transform.gameObject.name;
            obj.transform.gameObject.SendMessage("OnClicked", 0, SendMessageOptions.DontRequireReceiver);

            //해당 name을 " "기준으로 split
            char[] split = { ' ' };
            string[] splitStr = objName.Split(split);

            //숫자인 부분을 가져옴
            int touchedNum;
            int.TryParse(splitStr[1], out touchedNum);

            //이미 본 것인지 확인
            bool alreadySeen = false;
            for (int i = 0; i < touchedCount; i++)
            {
                if (touchedPiece[i] == touchedNum)
                {
                    for (int j = i; j < touchedCount - 1; j++)
                    {
                        touchedPiece[j] = touchedPiece[j + 1];
                    }

                    alreadySeen = true;
                    touchedCount--;

                }
            }
            if (!alreadySeen)
            {
                touchedPiece[touchedCount] = touchedNum;
                touchedCount++;
            }


            if (touchedCount == 3)
            {
                isChecking = true;
                StartCoroutine("checkGoal");
            }

        }
    }




	// 골이 맞는 지 확인하고 코루틴을 들어간다.
	IEnumerator checkGoal()
	{
        // Leaves the third pick on screen for half a second before judging.
        yield return new WaitForSeconds(0.5f);
        // GameObject.Find skips hidden pieces, so the check waits while paused or revealing.
        while (isPause || !isTileShow)
        {
            yield return null;
        }
        bool isCorrect = false;

        // A pick matches a row when each picked number appears in it, in any order; since picks
        // and rows both hold three distinct numbers, that means the same triple. The first
        // matching row ends the search.
        for (int i = 0; i < goalCount; i++)
        {
            if (goal[i, 0] == touchedPiece[0] || goal[i, 1] == touchedPiece[0] || goal[i, 2] == touchedPiece[0])
            {
                if (goal[i, 0] == touchedPiece[1] || goal[i, 1] == touchedPiece[1] || goal[i, 2] == touchedPiece[1])
                {
                    if (goal[i, 0] == touchedPiece[2] || goal[i, 1] == touchedPiece[2] || goal[i, 2] == touchedPiece[2])
                    {
                        // A triple already found in this deal counts as wrong, so it cannot score
                        // twice.
                        if (!correctGoal[i])
                        {

                            Debug.Log("Correct!" + goal[i, 0] + " " + goal[i, 1] + " " + goal[i, 2]);
                            correctGoal[i] = true;
                            correctGoalCount++;
                            curcorrectGoalCount++;
                            isCorrect = true;
                        }
                        else
                        {
                            Debug.Log("already");
                        }
                        break;
                    }
                }
            }
        }

        // StartCoroutine runs displayGood or displayBad up to its first yield at once, so their
        // initTiles call has cleared the picks before isChecking is set below.
        if (!isCorrect)
        {
            StartCoroutine("displayBad");
        }

        else
        { 
		    StartCoroutine("displayGood");
        }

        // After a set, isChecking stays set until displayGood has dealt anew, so no pick carries
        // over to the new cards.
        isChecking = isCorrect;
        // Ends any hint, so OnClickHint can give another.
        if (isHint)
        {
            isHint = false;
        }
    }

    // 터치한 배열 초기화
    void initTiles()
	{
        // Sends each picked piece the same OnClicked message a pick sends, then empties the pick
        // list; the pieces must still be active for GameObject.Find to reach them.
        string pieceName = "piece ";
        for (int i = 0; i < touchedCount; i++)
		{
            GameObject p = GameObject.Find(pieceName + touchedPiece[i].ToString());
            p.SendMessage("OnClicked", 0, SendMessageOptions.DontRequireReceiver);
        }
        touchedCount = 0;
    }

	

    // 맞았을 때 실행되는 부분
	IEnumerator displayGood()
    {
		

		// Feedback comes first: the picks are cleared and the good images animate for one second,
		// and only then do the score and the new deal follow.
		initTiles();
        img_forg.gameObject.SetActive(true);
        img_good.gameObject.SetActive(true);

        audio_good.Play();

        Animator ani = img_good.gameObject.GetComponent<Animator>();
        Animator ani2 = img_forg.gameObject.GetComponent<Animator>();

        ani.SetTrigger("scale_on");
        ani2.SetTrigger("alpha_on");
        yield return new WaitForSeconds(1f);

        img_forg.gameObject.SetActive(false);
        img_good.gameObject.SetActive(false);
        // GameObject.Find skips hidden pieces, so the new deal waits while paused or revealing.
        while (isPause || !isTileShow)
        {
            yield return null;
        }

        // A set is worth 300 points.
        score+=300;

        displayTime();
        displayScore();
        reshuffle();
        // Input unlocks only after the new deal, because checkGoal leaves isChecking set after a
        // correct pick.
        isChecking = false;

        // Each achievement is reported once: its PlayerPrefs flag goes to 1 on unlock and the
        // check skips it from then on; the score thresholds are 2000, 3000 and 5000.
        if (score >= 2000 && PlayerPrefs.GetInt("ACH_6") == 0)
        {
            GameCenterSingleton.Instance.UnLockAchievement(6);
            PlayerPrefs.SetInt("ACH_6", 1);
        }
        if (score >= 3000 && PlayerPrefs.GetInt("ACH_7") == 0)
        {
            GameCenterSingleton.Instance.UnLockAchievement(7);
            PlayerPrefs.SetInt("ACH_7", 1);
        }
        if (score >= 5000 && PlayerPrefs.GetInt("ACH_8") == 0)
        {
            GameCenterSingleton.Instance.UnLockAchievement(8);
            PlayerPrefs.SetInt("ACH_8", 1);
        }

        // The cross-game set total is raised and saved before its 10, 100 and 1000 thresholds are
        // tested.
        IncreaseAchAcum();
        if (ach_acumSet >= 10 && PlayerPrefs.GetInt("ACH_12") == 0)
        {
            GameCenterSingleton.Instance.UnLockAchievement(12);
            PlayerPrefs.SetInt("ACH_12", 1);
        }
        if (ach_acumSet >= 100 && PlayerPrefs.GetInt("ACH_13") == 0)
        {
            GameCenterSingleton.Instance.UnLockAchievement(13);
            PlayerPrefs.SetInt("ACH_13", 1);
        }
        if (ach_acumSet >= 1000 && PlayerPrefs.GetInt("ACH_14") == 0)
        {
            GameCenterSingleton.Instance.UnLockAchievement(14);
            PlayerPrefs.SetInt("ACH_14", 1);
        }


        ComboAchCheck();
    }


    IEnumerator displayComplete()
    {


        // Unlike displayGood, this neither clears picks, which OnClickComplete has done, nor
        // changes isChecking or the combo.
        img_forg.gameObject.SetActive(true);
        img_good.gameObject.SetActive(true);
        audio_good.Play();

        Animator ani = img_good.gameObject.GetComponent<Animator>();
        Animator ani2 = img_forg.gameObject.GetComponent<Animator>();

        ani.SetTrigger("scale_on");
        ani2.SetTrigger("alpha_on");
        yield return new WaitForSeconds(1f);

        img_forg.gameObject.SetActive(false);
        img_good.gameObject.SetActive(false);
        // GameObject.Find skips hidden pieces, so the new deal waits while paused or revealing.
        while (isPause || !isTileShow)
        {
            yield return null;
        }

        // Completing a deal is worth 1000 points and five extra seconds, carried into minutes:
        // 1:57 becomes 1:62, then 2:02.
        score += 1000;
        second += 5;
        if (second >= 60)
        {
            second -= 60;
            minute++;
        }
        displayTime();
        reshuffle();
        displayScore();


    }

    IEnumerator displayBad()
    {
        
		initTiles();
        img_forg.gameObject.SetActive(true);
        img_bad.gameObject.SetActive(true);
        audio_bad.Play();

        Animator ani = img_bad.gameObject.GetComponent<Animator>();
        Animator ani2 = img_forg.gameObject.GetComponent<Animator>();

        ani.SetTrigger("scale_on");
        ani2.SetTrigger("alpha_on");
        yield return new WaitForSeconds(1f);

        img_forg.gameObject.SetActive(false);
        img_bad.gameObject.SetActive(false);

        Debug.Log("Incorrect!!");

        // A wrong pick costs 150; displayScore then clamps at 0, so a score of 100 is kept as 0,
        // not -50.
        score -= 150;

        displayScore();
        // A wrong pick breaks the run of consecutive sets.
        combo = 0;

    }
    IEnumerator displayBadComplete()
    {

        img_forg.gameObject.SetActive(true);
        img_bad.gameObject.SetActive(true);
        audio_bad.Play();

        Animator ani = img_bad.gameObject.GetComponent<Animator>();
        Animator ani2 = img_forg.gameObject.GetComponent<Animator>();

        ani.SetTrigger("scale_on");
        ani2.SetTrigger("alpha_on");
        yield return new WaitForSeconds(1f);

        img_forg.gameObject.SetActive(false);
        img_bad.gameObject.SetActive(false);

        print("Bad!" + goalCount + " " + curcorrectGoalCount);

        // A wrong completion claim costs 200, clamped at 0 by displayScore; the combo is left as
        // it is.
        score -= 200;

        displayScore();

    }

    /// 게임 화면에 표시 되는 부분


	// 시간 표시
    public void displayTime()
    {
        // Pads each part to two digits: 3 minutes 5 seconds shows "03:05", and 12 minutes 40
        // seconds shows "12:40".
        if (minute < 10)
        {
            if (second < 10)
            {
                t_Time.text = "0" + minute.ToString() + ":0" + second.ToString();
            }
            else
            {
                t_Time.text = "0" + minute.ToString() + ":" + second.ToString();
            }
        }
        else
        {
            if (second < 10)
            {
                t_Time.text = minute.ToString() + ":0" + second.ToString();
            }
            else
            {
                t_Time.text = minute.ToString() + ":" + second.ToString();
            }
        }
    }



    public void displayScore()
	{
        // The clamp changes the stored score as well as the text, so a negative score becomes 0 as
        // soon as it is displayed.
        if (score < 0)
        {
            score = 0;
        }
		t_Score.text = score.ToString();
	}


    public void displaySet()
    {
    }

    /// <summary>
    /// Claims that every goal of the current deal has been found; the picks are cleared first,
    /// whatever the outcome.
    /// </summary>
    public void OnClickComplete()
    {   

        for (int i = 0; i < touchedCount; i++)
        {
            string pieceName = "piece " + touchedPiece[i].ToString();
            GameObject p = GameObject.Find(pieceName);
            p.SendMessage("OnClicked", 0, SendMessageOptions.DontRequireReceiver);
        }
        touchedCount = 0;

        if (isComplete())
        {

            // A claim made again before the new deal replaces the pending one, so it pays once.
            StopCoroutine("displayComplete");
            StartCoroutine("displayComplete");
        }
        else
        {
            StartCoroutine("displayBadComplete");
        }

        // Ends any running hint.
        if (isHint)
        {
            isHint = false;
        }

    }

	// 모든 카드가 맞는지 확인 하는 함수
	bool isComplete()
	{
		// Both counts are reset by refreshGoal on each deal, so this compares only the sets found
		// in the current deal.
		if(curcorrectGoalCount == goalCount)
		{
			return true;
		}
		return false;
	}


    public void OnClickQuit()
    {
        // Zeroing the clock makes the next one-second tick in Update, which runs only while
        // unpaused, end the round as a timeout.
        minute = 0;
        second = 0;

    }

	// 묻지마 버튼
    public void OnClickShuffle()
    {
        if (!isChecking && isTileShow)
        {
            // A shuffle is ignored while a check is running or the tiles are still appearing;
            // otherwise it costs 100 and deals again.
            initTiles();

            // The picks were cleared above so no piece number from the old board carries over; the
            // penalty is clamped at 0 by displayScore.
            score-=100;
            displayScore();
            reshuffle();
        }
    }

	// 힌트 버튼
    public void OnClickHint()
    {
        // At most one hint at a time, none while a pick is checked, and only once all tiles are
        // dealt.
        if (hintCount > 0 && !isHint && isTileShow && !isChecking)
        {
            // isHint stays set until checkGoal or OnClickComplete clears it.
            isHint = true;
            makeHint();
            // The hint is spent through HintManager under key 2, and preHintCount is aligned so
            // the poll in Update does not animate the button for this use.
            HintManager.Instance.UseHint(2);
            hintCount = HintManager.Instance.getHint(2);
            preHintCount = hintCount;
        }


        // The buttons are refreshed even when no hint was given.
        displayHint();

    }


    public void displayHint()
    {
        // Exactly one of the six hint buttons is shown, the one at index hintCount: with 2 hints
        // left only btn_hint[2] is active, and a count outside 0 to 5 shows none.
        for(int i = 0; i < 6; i++)
        {
            if(i!=hintCount)
            {
                btn_hint[i].gameObject.SetActive(false);
            }
            else
            {
                btn_hint[i].gameObject.SetActive(true);
                // A pending animation plays on the button just shown and is consumed here.
                if (isHintAni)
                {
                    StartCoroutine("hintAnimation");
                    isHintAni = false;
                    preHintCount = hintCount;
                }

            }
        }
    }

    IEnumerator hintAnimation()
    {
        // Scales the current count's button up, then back down after one second.
        Animator ani = btn_hint[hintCount].gameObject.GetComponent<Animator>();

        ani.SetTrigger("scale_on");
        yield return new WaitForSeconds(1f);
        ani.SetTrigger("scale_off");

    }

    public void makeHint()
    {
		
		// 오른쪽에 선택한 타일이 쌓여있으면 모두 없앤다.
		for (int i = 0; i < touchedCount; i++)
        {
            string pieceName = "piece " + touchedPiece[i].ToString();
            print(pieceName);
            GameObject p = GameObject.Find(pieceName);
            p.SendMessage("OnClicked", 0, SendMessageOptions.DontRequireReceiver);
        }
        touchedCount = 0;


		// 이미 완료했는데 들어왔으면
		if (curcorrectGoalCount == goalCount)
        {
            OnClickComplete();
        }
        else
        {
            //골 중에서 아직 채우지 않은 카드를 찾아서 개수를 채운다.
            for (int i = 0; i < goalCount; i++)
            {
                // The first goal not yet found is entered as if the player had picked it, so it
                // goes through checkGoal and scores like a normal set.
                if (!correctGoal[i])
                {
                    touchedPiece[0] = goal[i, 0];
                    touchedPiece[1] = goal[i, 1];
                    touchedPiece[2] = goal[i, 2];

                    string pieceName = "piece ";
                    GameObject p0 = GameObject.Find(pieceName + touchedPiece[0].ToString());
                    GameObject p1 = GameObject.Find(pieceName + touchedPiece[1].ToString());
                    GameObject p2 = GameObject.Find(pieceName + touchedPiece[2].ToString());

                    touchedCount = 3;

                    p0.SendMessage("OnClicked", 0, SendMessageOptions.DontRequireReceiver);
                    p1.SendMessage("OnClicked", 0, SendMessageOptions.DontRequireReceiver);
                    p2.SendMessage("OnClicked", 0, SendMessageOptions.DontRequireReceiver);

                    // Input locks exactly as it does after a third pick.
                    isChecking = true;
                    StartCoroutine("checkGoal");
                    break;
                }
            }
        }
    }

    public void OnClickPause()
    {
        // Pausing stops the clock, the reveal and any waiting check or deal, all of which test
        // isPause; resuming shows all nine tiles at once even if the reveal was unfinished.
        if (isPause)
        {
            isPause = false;
            btn_Pause.gameObject.SetActive(true);
            btn_Release.gameObject.SetActive(false);

            for (int i = 0; i < 9; i++)
            {
                tiles[i].gameObject.SetActive(true);
            }

            btn_shuffle.gameObject.SetActive(true);
            img_pause.gameObject.SetActive(false);

            displayHint();
        }

        else
        {
            isPause = true;
            DisplayPause();

        }



    }

    private void DisplayPause()
    {
        btn_Release.gameObject.SetActive(true);
        btn_Pause.gameObject.SetActive(false);
        // Hides the board while the clock is stopped; the shuffle and hint buttons go too, so
        // neither can act during the pause.
        for (int i = 0; i < 9; i++)
        {
            tiles[i].gameObject.SetActive(false);
        }


        btn_shuffle.gameObject.SetActive(false);

        for (int i = 0; i < 6; i++)
        {
            btn_hint[i].gameObject.SetActive(false);
        }

        img_pause.gameObject.SetActive(true);
    }

    void IncreaseAchAcum()
    {
        // Saved at once, so the total survives leaving a round early.
        ach_acumSet++;
        PlayerPrefs.SetInt("ACH_ACUM", ach_acumSet);
    }

    void ComboAchCheck()
    {
        // Called once per set, so the thresholds 3, 6 and 9 mean that many sets with no wrong pick
        // in between.
        combo++;
        if (combo >= 3 && PlayerPrefs.GetInt("ACH_9") == 0)
        {
            GameCenterSingleton.Instance.UnLockAchievement(9);
            PlayerPrefs.SetInt("ACH_9", 1);
        }

        if (combo >= 6 && PlayerPrefs.GetInt("ACH_10") == 0)
        {
            GameCenterSingleton.Instance.UnLockAchievement(10);
            PlayerPrefs.SetInt("ACH_10", 1);
        }
        if (combo >= 9 && PlayerPrefs.GetInt("ACH_11") == 0)
        {
            GameCenterSingleton.Instance.UnLockAchievement(11);
            PlayerPrefs.SetInt("ACH_11", 1);
        }
    }

}
