/*
 * Runs one timed round of a three-attribute matching game on a board of nine pieces. Start loads
 * settings and hints, then reshuffle deals nine of 27 tile ids, sends their attributes to the
 * objects named "piece 1" to "piece 9", and refreshGoal lists every valid triple. Picks arrive
 * from checkTouch or OnClickTile and collect in touchedPiece; at three they start checkGoal, which
 * scores them against goal. OnClickComplete claims that every triple of the deal is found, and
 * deals again if that is true. Update drives the countdown, the staggered tile reveal and the hint
 * button, and the pause flag freezes the countdown, the reveal and any pending check or deal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CS_GameManager : MonoBehaviour {

    /// <summary>
    /// Seconds gathered since the last countdown tick; each tick resets it to zero, so any time
    /// past one second is dropped.
    /// </summary>
    private float timer;
    /// <summary>
    /// Remaining time as minutes and seconds. A round starts at 3:00, and each found triple or
    /// completed deal adds 5 seconds.
    /// </summary>
    private int second;
    private int minute = 3;
    public Text t_Time;
    public Text t_Sets;
    public Text t_Score;
    /// <summary>
    /// One label per triple found in the current deal, filled in order at index curcorrectGoalCount
    /// with the three piece numbers run together, such as "259".
    /// </summary>
    public Text[] t_correct;

    private int score;

    //인게임 타일 고르기
    private int[] gameTiles;
    /// <summary>
    /// Piece numbers from 1 to 9 picked so far, in pick order. Only the first touchedCount entries
    /// are live, and picking a number again removes it instead of adding it.
    /// </summary>
    private int[] touchedPiece;
    private int touchedCount;

    /// <summary>
    /// A permutation of all 27 tile ids; after each shuffle its first nine entries become the deal
    /// in gameTiles.
    /// </summary>
    private int[] usedTiles;
    /// <summary>
    /// True from the third pick until checkGoal finishes. While it is set, checkTouch and
    /// OnClickTile ignore input, so touchedPiece does not change under the check.
    /// </summary>
    private bool isChecking;

    /// <summary>
    /// Read once when the component is created; Update uses it to choose touch input on Android and
    /// iOS, or mouse input in the Windows editor.
    /// </summary>
    private RuntimePlatform platform = Application.platform;

    //모든 해답 고르기
    private int[,] goal;
    /// <summary>
    /// Each goal row holds three piece numbers in ascending order; goalCount counts the rows
    /// refreshGoal filled.
    /// </summary>
    private int goalCount;

    private bool[] correctGoal; //정답 선택했는지 확인하기위한
    /// <summary>
    /// correctGoalCount counts triples found over the whole round and is saved as "Set" at game
    /// over. curcorrectGoalCount counts only those of the current deal and is reset by refreshGoal.
    /// </summary>
    private int correctGoalCount;
    private int curcorrectGoalCount;

    //Hint 관련 변수
    private int hintCount;
    private bool isHint;
    /// <summary>
    /// The last hint count the display reacted to; when the count polled each second from
    /// HintManager differs, the hint button animates once.
    /// </summary>
    private int preHintCount;
    private bool isHintAni;

    public Button btn_Pause;
    public Button btn_Release;

    private bool isPause;

    public Button[] btn_hint;

    public Image[] tiles;

    public Image bg2;

    public Button btn_complete;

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
    /// False while the nine tile images are being revealed one by one; tileNum is the next image to
    /// show and tileTimer the time since the last one.
    /// </summary>
    private bool isTileShow;
    private int tileNum;
    private float tileTimer;

    /// <summary>
    /// Triples found across all rounds, loaded from and saved to the "ACH_ACUM" preference.
    /// </summary>
    private int ach_acumSet;
    /// <summary>
    /// Consecutive good results; any bad pick or bad completion claim sets it back to zero.
    /// </summary>
    private int combo;

    /// <summary>
    /// Resets the round to 3:00 with a score of zero, hides the overlays, and applies the "isSound"
    /// preference to the six sound sources: 1 unmutes them, any other value mutes them. The arrays
    /// are created before reshuffle, which fills gameTiles, goal and correctGoal.
    /// </summary>
    void Start() {
        ach_acumSet = PlayerPrefs.GetInt("ACH_ACUM");

        minute = 3;
        second = 0;
        score = 0;

        btn_Release.gameObject.SetActive(false);

        // Hides hint buttons 1 to 4; displayHint just below then shows only the one matching
        // hintCount.
        for (int i = 1; i < 5; i++) {
            btn_hint[i].gameObject.SetActive(false);
        }

        img_pause.gameObject.SetActive(false);
        img_forg.gameObject.SetActive(false);
        img_good.gameObject.SetActive(false);
        img_bad.gameObject.SetActive(false);

        PlayerPrefs.SetInt("GameType", 2);

        if (PlayerPrefs.GetInt("isSound") == 1) {
            audio_good.mute = false;
            audio_bad.mute = false;
            audio_btn.mute = false;
            audio_bear.mute = false;
            audio_rabbit.mute = false;
            audio_fox.mute = false;
        } else {
            audio_good.mute = true;
            audio_bad.mute = true;
            audio_btn.mute = true;
            audio_bear.mute = true;
            audio_rabbit.mute = true;
            audio_fox.mute = true;
        }

        hintCount = HintManager.Instance.getHint(1);
        preHintCount = hintCount;
        displayHint();

        displayTime();
        displayScore();
        displaySet();

        touchedPiece = new int[3];

        gameTiles = new int[9];
        usedTiles = new int[27];
        goal = new int[12, 3];
        correctGoal = new bool[12];

        // Ids 0 to 26 start in order and reshuffle permutes them, so each deal holds nine distinct
        // ids.
        for (int i = 0; i < 27; i++) {
            usedTiles[i] = i;
        }

        reshuffle();
    }

    /// <summary>
    /// Swaps arr[i] with an index from cut up to i; the int overload of Random.Range excludes max,
    /// hence i + 1. Indexes below cut are left untouched; a cut of 0 shuffles the whole array.
    /// </summary>
    public static void ShuffleArray<T>(T[] arr, int cut) {
        // With 27 entries and a cut of 0, i runs from 26 down to 1 and each step swaps with an r
        // from 0 to i, the Fisher–Yates shuffle.
        for (int i = arr.Length - 1; i > cut; i--) {
            int r = Random.Range(cut, i + 1);
            T tmp = arr[i];
            arr[i] = arr[r];
            arr[r] = tmp;
        }
    }

    // usedTiles에 있는 번호의 catd를 배치한다. 
    private void reshuffle() {
        //usedTiles 배열 섞기, 
        ShuffleArray(usedTiles, 0);
        //gameTiles 에 usedTiles[0~8]넣어주기
        for (int i = 0; i < 9; i++) {
            gameTiles[i] = usedTiles[i];
        }

        for (int i = 0; i < 9; i++) {
            string objName = "piece ";
            GameObject piece = GameObject.Find(objName + (i + 1).ToString());

            // Each id encodes three attributes from 1 to 3, like base-3 digits. Id 14 gives type
            // 14/9+1 = 2, shape color 14%9/3+1 = 2 and back color 14%3+1 = 3, so distinct ids
            // always give distinct tiles.
            int sType = (gameTiles[i] / 9) + 1;
            int sColor = (gameTiles[i] % 9 / 3) + 1;
            int bColor = (gameTiles[i] % 3) + 1;

            // The same array carries all three messages: the first entry selects the attribute (1
            // type, 2 shape color, 3 back color) and the second holds its value. SendMessage runs
            // the receiver before it returns, so overwriting info for the next message does not
            // affect the last one.
            int[] info = new int[2];
            info[0] = 1;
            info[1] = sType;
            piece.SendMessage("Set_Attribute", info);

            info[0] = 2;
            info[1] = sColor;
            piece.SendMessage("Set_Attribute", info);

            info[0] = 3;
            info[1] = bColor;
            piece.SendMessage("Set_Attribute", info);

            piece.SendMessage("Set_Piece");
        }

        // refreshGoal reads the pieces' CS_Piece fields, so it runs after the attribute messages.
        refreshGoal();

        for (int i = 0; i < 9; i++) {
            tiles[i].gameObject.SetActive(false);
        }
        // Clearing isTileShow restarts the staggered reveal in Update, and holds back checkGoal
        // and displayComplete until the reveal ends.
        isTileShow = false;
    }

    /// <summary>
    /// Tries each of the C(9,3) = 84 triples of piece numbers i &lt; j &lt; k and keeps those where
    /// back color, shape color and shape type are each either all equal or all different. Back
    /// colors 1,1,1, shape colors 1,2,3 and types 2,3,1 pass; back colors 1,1,2 fail the first
    /// test. Pieces are looked up with GameObject.Find, which only finds active objects.
    /// </summary>
    private void refreshGoal() {
        goalCount = 0;

        // The bounds stop i at 7 and j at 8, so k always has a value up to 9 left to take.
        for (int i = 1; i < 8; i++) {
            for (int j = i + 1; j < 9; j++) {
                for (int k = j + 1; k < 10; k++) {
                    string objName = "piece ";
                    GameObject tmpobj1 = GameObject.Find(objName + i.ToString());
                    GameObject tmpobj2 = GameObject.Find(objName + j.ToString());
                    GameObject tmpobj3 = GameObject.Find(objName + k.ToString());

                    CS_Piece piece1 = tmpobj1.GetComponent<CS_Piece>();
                    CS_Piece piece2 = tmpobj2.GetComponent<CS_Piece>();
                    CS_Piece piece3 = tmpobj3.GetComponent<CS_Piece>();

                    if (((piece1.backColor == piece2.backColor) &&
                        (piece2.backColor == piece3.backColor)) || ((piece1.backColor != piece2.backColor) &&
                        (piece1.backColor != piece3.backColor) && (piece2.backColor != piece3.backColor))) {
                        if (((piece1.shapeColor == piece2.shapeColor) && (piece2.shapeColor == piece3.shapeColor)) ||
                            ((piece1.shapeColor != piece2.shapeColor) && (piece1.shapeColor != piece3.shapeColor) &&
                            (piece2.shapeColor != piece3.shapeColor))) {
                            if (((piece1.shapeType == piece2.shapeType) && (piece2.shapeType == piece3.shapeType)) || ((piece1.shapeType != piece2.shapeType) &&
                                (piece1.shapeType != piece3.shapeType) && (piece2.shapeType != piece3.shapeType))) {
                                // Rows are filled in loop order, so the numbers in each row
                                // ascend.
                                goal[goalCount, 0] = i;
                                goal[goalCount, 1] = j;
                                goal[goalCount, 2] = k;
                                Debug.Log(goal[goalCount, 0] + " " + goal[goalCount, 1] + " " + goal[goalCount, 2]);
                                goalCount++;
                            }
                        }
                    }
                }
            }
        }

        // goal의 정답 체크여부 초기화 
        for (int i = 0; i < 12; i++) {
            // All 12 slots are cleared, not just the first goalCount, so labels from a larger
            // earlier deal do not linger.
            correctGoal[i] = false;
            curcorrectGoalCount = 0;
            t_correct[i].text = string.Empty;
        }


        Debug.Log("GoalCount = " + goalCount);
    }


    void Update() {
        if (platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer) {
            // Only the Began phase of the first touch counts, so holding or dragging a finger
            // selects once.
            if (Input.touchCount > 0) {
                if (Input.GetTouch(0).phase == TouchPhase.Began) {
                    checkTouch(Input.GetTouch(0).position);
                }

            }

            // Escape returns to the menu at once, without saving the score.
            if (Input.GetKeyDown(KeyCode.Escape)) {
                Application.LoadLevel("scene_Menu");
            }
        }
        else if (platform == RuntimePlatform.WindowsEditor) {
            if (Input.GetKeyDown(KeyCode.Escape)) {
                Application.LoadLevel("scene_Menu");
            }
            if (Input.GetMouseButtonDown(0)) {
                checkTouch(Input.mousePosition);
            }
        }

        if (!isPause) {
            timer += Time.deltaTime;

            if (timer > 1.0f) {
                if (second > 0) {
                    second--;
                    displayTime();
                }
                else {
                    // At 1:00 the tick gives 0:59. At 0:00 the next tick saves "GameScore", "Set"
                    // and the "ACH_Clear_1" flag, then loads the game-over scene.
                    if (minute > 0) {
                        minute--;
                        second = 59;
                        displayTime();
                    }
                    else {
                        //여기서 game over !
                        PlayerPrefs.SetInt("GameScore", score);
                        PlayerPrefs.SetInt("Set", correctGoalCount);
                        Debug.Log("GameOver");

                        PlayerPrefs.SetInt("ACH_Clear_1", 1);

                        Application.LoadLevel("scene_gameover");
                    }
                }
                timer = 0.0f;

                // Hints are polled once per tick, so a change in HintManager's count shows within
                // about a second, and the button animation is flagged.
                hintCount = HintManager.Instance.getHint(1);
                if (preHintCount != hintCount) {
                    isHintAni = true;
                }
                displayHint();

            }
        }

        // The reveal stops while paused, as the countdown does.
        if (!isTileShow && !isPause) {
            tileTimer += Time.deltaTime;
            // Images appear at least 0.02 seconds apart, one per step, so all nine are shown in a
            // fraction of a second.
            if (tileTimer > 0.02f) {
                tiles[tileNum].gameObject.SetActive(true);
                tileNum++;
                tileTimer = 0.0f;
                // After the ninth image, tileNum goes back to 0, ready for the next deal's reveal.
                if (tileNum == 9) {
                    isTileShow = true;
                    tileNum = 0;
                }
            }

        }
    }

    private int generateRandomNumber(int min, int max) {
        // The int overload excludes max, so the result runs from min to max - 1.
        return Random.Range(min, max);

    }

    /// <summary>
    /// Converts a screen position to world space and takes the 2D collider under it. The hit
    /// object's name after its first space is parsed as the piece number, so "piece 4" gives 4.
    /// OnClicked is sent first, then the number is toggled in touchedPiece.
    /// </summary>
    private void checkTouch(Vector2 pos) {
        if (!isChecking) {
            Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
            Vector2 touchPos = new Vector2(wp.x, wp.y);
            // touch 인덱스 가져오기 

            Collider2D hit = Physics2D.OverlapPoint(touchPos);
            if (hit) {
                string objName = hit.transform.gameObject.name;
                hit.transform.gameObject.SendMessage("OnClicked", 0, SendMessageOptions.DontRequireReceiver);

                string[] str = objName.Split(' ');
                int num;
                int.TryParse(str[1], out num);

                bool isAlready = false;
                // With [2,5] picked, touching 2 shifts 5 into slot 0 and the count drops to 1;
                // touching 7 instead stores [2,5,7].
                for (int i = 0; i < touchedCount; i++) {
                    if (touchedPiece[i] == num) {
                        for (int j = i; j < touchedCount - 1; j++) {
                            touchedPiece[j] = touchedPiece[j + 1];
                        }
                        isAlready = true;
                        touchedCount--;
                    }
                }

                if (!isAlready) {
                    touchedPiece[touchedCount] = num;
                    touchedCount++;
                }


                // Reaching three locks input through isChecking until checkGoal clears it.
                if (touchedCount == 3) {
                    isChecking = true;
                    StartCoroutine("checkGoal");

                }
            }
        }
    }

    //이벤트 버튼으로 OnClick 이벤트 만들기, 넘겨주는 인자에 'this'를 넣어야 함
    public void OnClickTile(GameObject obj) {
        if (!isChecking) {
            string objName = obj.transform.gameObject.name;
            obj.transform.gameObject.SendMessage("OnClicked", 0, SendMessageOptions.DontRequireReceiver);

            string[] str = objName.Split(' ');
            int num;
            int.TryParse(str[1], out num);

            bool isAlready = false;
            for (int i = 0; i < touchedCount; i++) {
                if (touchedPiece[i] == num) {
                    for (int j = i; j < touchedCount - 1; j++) {
                        touchedPiece[j] = touchedPiece[j + 1];
                    }
                    isAlready = true;
                    touchedCount--;
                }
            }

            if (!isAlready) {
                touchedPiece[touchedCount] = num;
                touchedCount++;
            }

            if (touchedCount == 3) {
                isChecking = true;
                StartCoroutine("checkGoal");
            }
        }
    }


    /// <summary>
    /// Waits half a second, then waits again while paused or revealing, and matches the three picks
    /// against each goal row. Picks are distinct and each row holds three distinct numbers, so a
    /// row containing all three is the same set in any pick order. Finally it deselects the picks
    /// and reopens input.
    /// </summary>
    IEnumerator checkGoal() {
        yield return new WaitForSeconds(0.5f);
        // GameObject.Find skips hidden pieces, so the check waits while paused or revealing.
        while (isPause || !isTileShow) {
            yield return null;
        }

        bool isCorrect = false;
        for (int i = 0; i < goalCount; i++) {
            if ((goal[i, 0] == touchedPiece[0]) || (goal[i, 1] == touchedPiece[0]) || (goal[i, 2] == touchedPiece[0])) {
                if ((goal[i, 0] == touchedPiece[1]) || (goal[i, 1] == touchedPiece[1]) || (goal[i, 2] == touchedPiece[1])) {
                    if ((goal[i, 0] == touchedPiece[2]) || (goal[i, 1] == touchedPiece[2]) || (goal[i, 2] == touchedPiece[2])) {

                        // A triple that was already found still ends the search, but isCorrect
                        // stays false, so repeating it is scored as bad.
                        if (correctGoal[i] == false) {
                            Debug.Log("Correct!" + goal[i, 0] + " " + goal[i, 1] + " " + goal[i, 2]);
                            correctGoal[i] = true;
                            correctGoalCount++;

                            // Labels fill in the order triples are found; row 2 5 9 writes "259"
                            // into the next free label.
                            t_correct[curcorrectGoalCount].text = goal[i, 0].ToString() + goal[i, 1].ToString() + goal[i, 2].ToString();
                            curcorrectGoalCount++;

                            isCorrect = true;
                        }
                        else {
                            Debug.Log("already");
                        }
                        break;
                    }
                }
            }
        }

        // Score, time and combo change one second later in displayGood or displayBad, after their
        // animation.
        if (!isCorrect) {
            StartCoroutine("displayBad");
        }
        else {
            StartCoroutine("displayGood");
        }


        string objName = "piece ";

        // Sends OnClicked again to each picked piece, matching the message sent on selection. The
        // waits above keep every piece active, so GameObject.Find reaches it.
        for (int i = 0; i < 3; i++) {
            GameObject piece = GameObject.Find(objName + touchedPiece[i].ToString());
            piece.SendMessage("OnClicked", 0, SendMessageOptions.DontRequireReceiver);
        }

        touchedCount = 0;
        isChecking = false;

        if (isHint) {
            isHint = false;
        }
    }

    /// <summary>
    /// Plays the good overlay for one second, then adds 300 points and 5 seconds and checks
    /// achievements. Carry example: 2:57 plus 5 gives second 62, so the clock becomes 3:02.
    /// </summary>
    IEnumerator displayGood() {
        img_forg.gameObject.SetActive(true);
        img_good.gameObject.SetActive(true);
        audio_good.Play();
        Animator ani = img_good.gameObject.GetComponent<Animator>();
        Animator ani2 = img_forg.gameObject.GetComponent<Animator>();
        ani.SetTrigger("scale_on");
        ani2.SetTrigger("alpha_on");
        yield return new WaitForSeconds(1.0f);
        img_forg.gameObject.SetActive(false);
        img_good.gameObject.SetActive(false);
        score = score + 300;
        second += 5;
        if (second >= 60) {
            second = second - 60;
            minute = minute + 1;
        }
        displayTime();
        displayScore();

        //순회 1번행동 업적
        if (score >= 2000 && PlayerPrefs.GetInt("ACH_3") == 0) {
            GameCenterSingleton.Instance.UnLockAchievement(3);
            PlayerPrefs.SetInt("ACH_3", 1);
        }
        if (score >= 10000 && PlayerPrefs.GetInt("ACH_4") == 0) {
            GameCenterSingleton.Instance.UnLockAchievement(4);
            PlayerPrefs.SetInt("ACH_4", 1);
        }
        if (score >= 20000 && PlayerPrefs.GetInt("ACH_5") == 0) {
            GameCenterSingleton.Instance.UnLockAchievement(5);
            PlayerPrefs.SetInt("ACH_5", 1);
        }
        // Only found triples add to the lifetime count; completed deals do not.
        IncreaseAchAcum();
        if (ach_acumSet >= 10 && PlayerPrefs.GetInt("ACH_12") == 0) {
            GameCenterSingleton.Instance.UnLockAchievement(12);
            PlayerPrefs.SetInt("ACH_12", 1);
        }
        if (ach_acumSet >= 100 && PlayerPrefs.GetInt("ACH_13") == 0) {
            GameCenterSingleton.Instance.UnLockAchievement(13);
            PlayerPrefs.SetInt("ACH_13", 1);
        }
        if (ach_acumSet >= 1000 && PlayerPrefs.GetInt("ACH_14") == 0) {
            GameCenterSingleton.Instance.UnLockAchievement(14);
            PlayerPrefs.SetInt("ACH_14", 1);
        }

        ComboAchCheck();
    }

    /// <summary>
    /// Rewards a correct completion claim with 1000 points and 5 seconds, then deals a new board
    /// through reshuffle. Reshuffle clears the found triples and labels and hides the tiles again.
    /// </summary>
    IEnumerator displayComplete() {
        img_forg.gameObject.SetActive(true);
        img_good.gameObject.SetActive(true);
        audio_good.Play();
        Animator ani = img_good.gameObject.GetComponent<Animator>();
        Animator ani2 = img_forg.gameObject.GetComponent<Animator>();
        ani.SetTrigger("scale_on");
        ani2.SetTrigger("alpha_on");
        yield return new WaitForSeconds(1.0f);
        img_forg.gameObject.SetActive(false);
        img_good.gameObject.SetActive(false);
        // GameObject.Find skips hidden pieces, so the new deal waits while paused or revealing.
        while (isPause || !isTileShow) {
            yield return null;
        }

        score = score + 1000;
        second += 5;
        if (second >= 60) {
            second = second - 60;
            minute = minute + 1;
        }
        displayTime();
        reshuffle();
        displayScore();

        //순회 1번행동 업적
        if (score >= 2000 && PlayerPrefs.GetInt("ACH_3") == 0) {
            GameCenterSingleton.Instance.UnLockAchievement(3);
            PlayerPrefs.SetInt("ACH_3", 1);
        }
        if (score >= 10000 && PlayerPrefs.GetInt("ACH_4") == 0) {
            GameCenterSingleton.Instance.UnLockAchievement(4);
            PlayerPrefs.SetInt("ACH_4", 1);
        }
        if (score >= 20000 && PlayerPrefs.GetInt("ACH_5") == 0) {
            GameCenterSingleton.Instance.UnLockAchievement(5);
            PlayerPrefs.SetInt("ACH_5", 1);
        }

        ComboAchCheck();
    }


    /// <summary>
    /// After the one-second overlay, subtracts 150 and resets combo. displayScore clamps at zero,
    /// so a score of 100 becomes 0, not -50.
    /// </summary>
    IEnumerator displayBad() {
        img_forg.gameObject.SetActive(true);
        img_bad.gameObject.SetActive(true);
        audio_bad.Play();
        Animator ani = img_bad.gameObject.GetComponent<Animator>();
        Animator ani2 = img_forg.gameObject.GetComponent<Animator>();
        ani.SetTrigger("scale_on");
        ani2.SetTrigger("alpha_on");
        yield return new WaitForSeconds(1.0f);
        img_forg.gameObject.SetActive(false);
        img_bad.gameObject.SetActive(false);
        Debug.Log("Incorrect!!");
        score = score - 150;
        displayScore();

        combo = 0;
    }
    /// <summary>
    /// A wrong completion claim costs 200 instead; the board and the found triples stay as they
    /// are.
    /// </summary>
    IEnumerator displayBadComplete() {
        img_forg.gameObject.SetActive(true);
        img_bad.gameObject.SetActive(true);
        audio_bad.Play();
        Animator ani = img_bad.gameObject.GetComponent<Animator>();
        Animator ani2 = img_forg.gameObject.GetComponent<Animator>();
        ani.SetTrigger("scale_on");
        ani2.SetTrigger("alpha_on");
        yield return new WaitForSeconds(1.0f);
        img_forg.gameObject.SetActive(false);
        img_bad.gameObject.SetActive(false);
        print("Bad!" + goalCount + " " + curcorrectGoalCount);
        score = score - 200;
        displayScore();
        combo = 0;
    }


    /// <summary>
    /// Formats the clock as mm:ss, padding each part below 10 with a zero. 3 minutes 7 seconds
    /// shows "03:07"; 12 minutes 30 seconds shows "12:30".
    /// </summary>
    public void displayTime() {
        if (minute < 10) {
            if (second < 10) {
                t_Time.text = "0" + minute.ToString() + ":0" + second.ToString();
            }
            else {
                t_Time.text = "0" + minute.ToString() + ":" + second.ToString();
            }
        }
        else {
            if (second < 10) {
                t_Time.text = minute.ToString() + ":0" + second.ToString();
            }
            else {
                t_Time.text = minute.ToString() + ":" + second.ToString();
            }
        }
    }


    /// <summary>
    /// Penalties are only clamped here, so each penalty is followed by this call to keep the score
    /// at zero or above.
    /// </summary>
    public void displayScore() {
        if (score < 0) {
            score = 0;
        }
        t_Score.text = score.ToString();
    }

    public void displaySet() {
    }

    /// <summary>
    /// Deselects any partial pick, then judges the claim. A deal counts as complete when every
    /// triple in it is found, which also holds for a deal with no triple at all.
    /// </summary>
    public void OnClickComplete() {
        for (int i = 0; i < touchedCount; i++) {
            string objName = "piece " + touchedPiece[i].ToString();
            GameObject.Find(objName).SendMessage("OnClicked", 0, SendMessageOptions.DontRequireReceiver);
        }

        touchedCount = 0;

        if (isComplete()) {
            // A claim made again before the new deal replaces the pending one, so it pays once.
            StopCoroutine("displayComplete");
            StartCoroutine("displayComplete");
        }
        else {
            StartCoroutine("displayBadComplete");
        }

        if (isHint) {
            isHint = false;
        }
    }

    private bool isComplete() {
        // With 4 of 4 triples found this returns true; with 3 of 4 it returns false.
        if (curcorrectGoalCount == goalCount)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Ends the round by zeroing the clock, so Update's next countdown tick takes the game-over
    /// path and saves the score. While paused, no tick comes.
    /// </summary>
    public void OnClickQuit() {
        minute = 0;
        second = 0;
    }

    public void OnClickHint() {
        // Hints are only given after all tiles are revealed and when no hint or pick is being
        // checked; isHint is cleared again when the hinted check or completion ends.
        if (hintCount > 0 && !isHint && isTileShow && !isChecking) {
            isHint = true;
            makeHint();

            // The hint is charged only after makeHint has started. Syncing preHintCount keeps this
            // class's own use from triggering the button animation.
            HintManager.Instance.UseHint(1);
            hintCount = HintManager.Instance.getHint(1);
            preHintCount = hintCount;

        }
        displayHint();
    }

    /// <summary>
    /// Shows only btn_hint[hintCount]. With six buttons, a count from 0 to 5 shows one button and a
    /// larger count shows none. The animation runs only on the shown button, once per flagged
    /// change.
    /// </summary>
    public void displayHint() {
        for (int i = 0; i < 6; i++) {
            if (i != hintCount) {
                btn_hint[i].gameObject.SetActive(false);
            }
            else {
                btn_hint[i].gameObject.SetActive(true);

                if (isHintAni) {
                    StartCoroutine("hintAnimation");
                    isHintAni = false;
                    preHintCount = hintCount;
                }

            }
        }
    }

    IEnumerator hintAnimation() {
        // The button is chosen by hintCount when the coroutine starts; after one second it gets
        // scale_off.
        Animator ani = btn_hint[hintCount].gameObject.GetComponent<Animator>();
        ani.SetTrigger("scale_on");
        yield return new WaitForSeconds(1.0f);
        ani.SetTrigger("scale_off");
    }

    /// <summary>
    /// Clears any partial pick, then submits the first unfound goal row through checkGoal as if the
    /// player had chosen it, so it is scored as a good result. When every triple of the deal is
    /// already found, it makes the completion claim instead. Both paths later clear isHint.
    /// </summary>
    public void makeHint()
    {
        for (int i = 0; i < touchedCount; i++) {
            string tmpobjName = "piece " + touchedPiece[i].ToString();
            print(tmpobjName);
            GameObject.Find(tmpobjName).SendMessage("OnClicked", 0, SendMessageOptions.DontRequireReceiver);
        }

        touchedCount = 0;

        if (curcorrectGoalCount == goalCount) {
            OnClickComplete();
        } else {
            for (int i = 0; i < goalCount; i++) {
                if (correctGoal[i] == false) {
                    touchedPiece[0] = goal[i, 0];
                    touchedPiece[1] = goal[i, 1];
                    touchedPiece[2] = goal[i, 2];

                    string objName = "piece ";

                    GameObject piece1 = GameObject.Find(objName + touchedPiece[0].ToString());
                    GameObject piece2 = GameObject.Find(objName + touchedPiece[1].ToString());
                    GameObject piece3 = GameObject.Find(objName + touchedPiece[2].ToString());

                    // The count is set to three before the OnClicked messages so the state matches
                    // three real picks, and isChecking blocks further input until checkGoal ends.
                    touchedCount = 3;
                    piece1.SendMessage("OnClicked", 0, SendMessageOptions.DontRequireReceiver);
                    piece2.SendMessage("OnClicked", 0, SendMessageOptions.DontRequireReceiver);
                    piece3.SendMessage("OnClicked", 0, SendMessageOptions.DontRequireReceiver);

                    isChecking = true;
                    StartCoroutine("checkGoal");
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Toggles the pause. Resuming restores all nine tile images, the complete button, the labels
    /// and the background, and displayHint shows the right hint button again.
    /// </summary>
    public void OnClickPause() {
        if (isPause) {
            //일시정지 버튼 on
            isPause = false;
            btn_Pause.gameObject.SetActive(true);
            btn_Release.gameObject.SetActive(false);

            for (int i = 0; i < 9; i++) {
                tiles[i].gameObject.SetActive(true);
            }

            btn_complete.gameObject.SetActive(true);

            for (int i = 0; i < 12; i++) {
                t_correct[i].gameObject.SetActive(true);
            }

            bg2.gameObject.SetActive(true);

            img_pause.gameObject.SetActive(false);
            displayHint();

        }
        else {
            // Pausing stops the countdown, the reveal and a pending check or deal; checkTouch does
            // not read isPause, so hidden tiles may still be picked.
            isPause = true; //일시정지 버튼 off
            DisplayPause();
        }
    }

    /// <summary>
    /// Hides the board, complete button, hint buttons, labels and background behind the pause
    /// image; OnClickPause restores them on resume.
    /// </summary>
    private void DisplayPause() {
        btn_Release.gameObject.SetActive(true);
        btn_Pause.gameObject.SetActive(false);

        for (int i = 0; i < 9; i++) {
            tiles[i].gameObject.SetActive(false);
        }

        btn_complete.gameObject.SetActive(false);

        for (int i = 0; i < 6; i++) {
            btn_hint[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < 12; i++) {
            t_correct[i].gameObject.SetActive(false);
        }

        bg2.gameObject.SetActive(false);

        img_pause.gameObject.SetActive(true);
    }

    /// <summary>
    /// Saved after every increment, so the count survives leaving the round.
    /// </summary>
    private void IncreaseAchAcum() {
        ach_acumSet++;
        PlayerPrefs.SetInt("ACH_ACUM", ach_acumSet);
    }

    /// <summary>
    /// Thresholds of 3, 6 and 9 each unlock once. displayGood and displayComplete count up through
    /// this method; displayBad and displayBadComplete reset combo.
    /// </summary>
    private void ComboAchCheck() {
        combo++;
        if (combo >= 3 && PlayerPrefs.GetInt("ACH_9") == 0) {
            GameCenterSingleton.Instance.UnLockAchievement(9);
            PlayerPrefs.SetInt("ACH_9", 1);
        }
        if (combo >= 6 && PlayerPrefs.GetInt("ACH_10") == 0) {
            GameCenterSingleton.Instance.UnLockAchievement(10);
            PlayerPrefs.SetInt("ACH_10", 1);
        }
        if (combo >= 9 && PlayerPrefs.GetInt("ACH_11") == 0) {
            GameCenterSingleton.Instance.UnLockAchievement(11);
            PlayerPrefs.SetInt("ACH_11", 1);
        }
    }
}
