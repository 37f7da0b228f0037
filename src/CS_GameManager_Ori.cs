using UnityEngine;
using System.Collections;

using UnityEngine.UI;

public class CS_GameManager_Ori : MonoBehaviour
{

    //시간 표시 관련
    float timer;
    int second;
    public Text t_Available;
    //나머지 세트 수
    public Text t_Time;
    //남은 시간
    public Text t_Sets;
    //찾은 세트 수
    public Text t_Score;
    //점수

    int score;
    
    //게임판 관련
    int[] gameTiles; //게이머 터치
    int[] usedTiles; //각 타일의 숫자를 인덱스로 설정. 생성여부 체크
    int usedCount;

    int[] clearedTiles;

    //조각 터치 관련
    int[] touchedPiece; //터치된 타일의 좌표 담을 배열
    int touchedCount;   //터치된 횟수(upper bound)
    bool isChecking;    //조각 확인 중? 가능한 세트 확인 중

    //가능한 세트관련
    int[,] goal;
    int goalCount;      //가능한 세트의 수
    int correctGoalCount;
    //맞춘 세트수
    int hintCount;
    bool isHint;

    //힌트 사용 후 애니메이션 보여주기 위해
    int preHintCount;
    bool isHintAni;

    public Button btn_Pause;
    public Button btn_Release;
    bool isPause;
    public Button[] btn_hint;

    //에디터에서 배열과 타일 연결
    //UI Image의 경우 GameObject에서 GetComponent<Image>(); 없앤 부분
    public Image[] tiles;
    public Button btn_shuffle;

    public Image img_pause;
    //퍼즈 버튼

    //정답 VS 오답 이미지
    public Image img_forg;
    //facel : 배경 반투명 진하게 처리
    public Image img_good;
    public Image img_bad;
    //오답 이미지

    //사운드 연결(에디터에서)
    public AudioSource audio_good;
    public AudioSource audio_bad;
    public AudioSource audio_btn;
    public AudioSource audio_bear;
    public AudioSource audio_rabbit;
    public AudioSource audio_fox;

    bool isTileShow;
    int tileNum;
    float tileTimer;

    //업적 관련
    int ach_acumSet; //누적 세트
    int combo;  //콤보

    //빌드되는 플랫폼. 
    RuntimePlatform platform = Application.platform;

    //-------------------------------------

    void Start()
    {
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

        hintCount = HintManager.Instance.getHint(0);
        preHintCount = hintCount;


        displayHint();
        //전부 비활성화  

        displayTime();
        displayScore();
        displayAvailable();
        displaySet();

        PlayerPrefs.SetInt("GameType", 1);

        // Holds the selected slot numbers, from 1 to 12; touchedCount says how many entries are
        // valid.
        touchedPiece = new int[3]; //must be 3

        // gameTiles holds the tile on each board slot: reshuffle fills it from usedTiles and
        // reAssignTile keeps it up to date.
        gameTiles = new int[12]; //12개의 조각.

        usedTiles = new int[81];//한장의 조각은 4개의 값을 가진다. 두개의 동일한 조각이 존재하지 않는다는 가정하에 81개만 담는 배열 생성
        usedCount = 0;

        //게임 판에 올라간 조각 
        //판에 올라간 조각의 갯수가 81개 이상이 되버리면 21라운드 이상까지 진행과 동시에 종료. 안나옴
        for (int i = 0; i < 81; i++)
            usedTiles[i] = i;

        usedCount = 12;

        // The first reshuffle deals the first 12 tiles of the freshly shuffled deck.
        reshuffle();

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


    }

    void Update()
    {
        if ( platform == RuntimePlatform.IPhonePlayer || platform == RuntimePlatform.Android )
        {
            if (Input.touchCount > 0) //IOS나 Android에서 테스트 할 때...
            {
                print("클릭");
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    checkTouch(Input.GetTouch(0).position);
                }

            }

            //키를 누르면 종료되는 안드로이드용 코드
            if (Input.GetKeyDown(KeyCode.Escape))
                Application.LoadLevel("scene_Menu");

        }

        
        else

        if( platform == RuntimePlatform.WindowsEditor )
        {
            //키를 누르면 종료되는 안드로이드용 코드
            if (Input.GetKeyDown(KeyCode.Escape))
                Application.LoadLevel("scene_Menu");

            //마우스 클릭으로 조각 이미지 빼기 -> 컴퓨터에서 디버깅 할 때.
            if (Input.GetMouseButtonDown(0))
            {
                checkTouch(Input.mousePosition);
            }
        }

        // While paused, the countdown stops and tiles are hidden. Input handling above still runs.
        if (!isPause)
        {
            timer += Time.deltaTime;

            // Once a full second has built up, one second is counted. Setting timer to 0
            // afterwards drops the fraction left over, so each displayed second lasts a little
            // longer than real time.
            if (timer > 1) // 1초가 되면...
            {
                if (second > 0) // 시간이 0보다 크면 --;
                {
                    second--;
                    displayTime();
                }
                else // 0이면
                {
                    if (minute > 0) // 분이 0보다 크면 --;
                    {
                        minute--;
                        second = 59;
                        displayTime();
                    }
                    else
                    {
                        //남은 시간이 끝나면 종료해주는 부분.
                        PlayerPrefs.SetInt("GameScore", score); //클리어 하면 스코어 기록
                        PlayerPrefs.SetInt("Set", correctGoalCount); //찾은 세트 수 점수 전송
                        Debug.Log("GameOver");

                        //레벨 뉴비 : 3분 10초 클리어(10매치까지는 다 줘서, 10초만 버티면 됨)
                        PlayerPrefs.SetInt("ACH_Clear_0", 1);

                        //게임오버라는 씬이 로드됨.
                        Application.LoadLevel("scene_gameover");

                    }
                }

                // The hint display is refreshed once per game second, not every frame.
                timer = 0;

                //힌트 사용 했을 시
                hintCount = HintManager.Instance.getHint(0);
                // Hint counts can change outside this class. A difference from preHintCount starts
                // the hint-button animation on the next displayHint.
                if (preHintCount != hintCount)
                {
                    isHintAni = true;
                }
                displayHint();

            }
        }


        //맨 처음에 모든 조각을 비활성화 시켜놓고 0.02초에 하나씩 조각이 튀어나오도록 한다.
        if (!isTileShow && !isPause)
        {
            tileTimer += Time.deltaTime;

            if (tileTimer > 0.02f)
            {

                // Shows one tile every 0.02 s, which takes about 0.24 s for all 12.
                tiles[tileNum].gameObject.SetActive(true);
                tileNum++;

                tileTimer = 0;
                if (tileNum == 12)
                {
                    isTileShow = true;
                    tileNum = 0;
                }
            }
        }


    }

    //배열 셔플 알고리즘
    public static void ShuffleArray<T>(T[] arr, int cut)
    {
        for (int i = arr.Length - 1; i > cut; i--)
        {
            int k = Random.Range(cut, i + 1);
            T temp = arr[i];
            arr[i] = arr[k];
            arr[k] = temp;
        }
    }

    int generateRandomNumber(int min, int max)
    {
        return Random.Range(min, max);
    }

    void checkTouch(Vector2 pos)
    {
        if (!isChecking)
        {
            //스크린 좌표를 월드 좌표로 바꿈
            Vector3 wp = Camera.main.ScreenToWorldPoint(pos);

            //위에서 바꾼 월드 좌표를 Vector2의 인자로 넣어줌
            Vector2 touchPos = new Vector2(wp.x, wp.y);

            //over된 상태의 객체를 hit에 담는다
            Collider2D hit = Physics2D.OverlapPoint(touchPos);

            if (hit) //hit가 null 안아닐 경우
            {

                string go_name = hit.transform.gameObject.name; //해당 객체의 이름이

                hit.transform.gameObject.SendMessage("OnClicked", 0,
                                                     SendMessageOptions.DontRequireReceiver);

                //터치했을조각 뽑아서 비활성화 하기
                char[] delimeter = { ' ' };
                // Object names have the form "piece N"; the number after the space is the slot
                // index. If parsing fails, index stays 0.
                string[] go_index = go_name.Split(delimeter);

                int index;
                int.TryParse(go_index[1], out index);
                bool erased = false;

                //같은 걸 두번 터치하면 클리어한 것으로 인식
                for (int j = 0; j < touchedCount; j++)
                {
                    if (touchedPiece[j] == index)
                    {
                        for (int k = j; k < touchedCount - 1; k++)
                        {
                            touchedPiece[k] = touchedPiece[k + 1];
                        }
                        erased = true;
                        touchedCount--;
                    }
                }

                //클리어되지 않은 경우 같은 조각 다시 검사 하지 못하도록 방지
                if (erased == false)
                {
                    touchedPiece[touchedCount] = index;
                    touchedCount++; //터치한 횟수

                }

                // Once three pieces are selected, input is locked until checkGoal has finished, or
                // after a set until displayGood has refilled its slots.
                if (touchedCount == 3) //정확하게 3개를 체크했을 때
                {
                    isChecking = true;
                    StartCoroutine("checkGoal"); //checkGoal 코루틴 체크
                }

            }
        }
    }

    public void OnClickTile(GameObject obj)
    {

        if (!isChecking)
        {
            //해당 객체의 이름이

            string go_name = obj.transform.gameObject.name;

            obj.transform.gameObject.SendMessage("OnClicked", 0,
            SendMessageOptions.DontRequireReceiver);
            //아이콘 비활성화.. 텍스쳐 바꾸는 것

            //터치했을조각 뽑아서 비활성화 하기
            char[] delimeter = { ' ' };
            string[] go_index = go_name.Split(delimeter);

            int index;
            int.TryParse(go_index[1], out index);
            bool erased = false;

            //같은 걸 두번 터치하면 클리어한 것으로 인식
            for (int j = 0; j < touchedCount; j++)
            {
                if (touchedPiece[j] == index)
                {
                    for (int k = j; k < touchedCount - 1; k++)
                    {
                        touchedPiece[k] = touchedPiece[k + 1];
                    }
                    erased = true;
                    touchedCount--;
                }
            }

            //클리어되지 않은 경우 같은 조각 다시 검사 하지 못하도록 방지
            if (erased == false)
            {
                touchedPiece[touchedCount] = index;
                touchedCount++; //터치한 횟수
            }

            if (touchedCount == 3) //정확하게 3개를 체크했을 때
            {
                isChecking = true;
                StartCoroutine("checkGoal"); //checkGoal 코루틴 체크
            }
        }
    }


    void deactivate()
    { //터치한 3개의 조각을 비활성화 하기
        string objName = "piece ";
        for (int i = 0; i < touchedCount; i++)
        {
            GameObject piece = GameObject.Find(objName + touchedPiece[i].ToString());
            //material 변경
            piece.SendMessage("OnClicked", 0,
            SendMessageOptions.DontRequireReceiver);
        }
        touchedCount = 0;
    }

    /// <summary>
    /// Puts a newly dealt tile on board slot "piece tileNum". tileNum is a slot number from 1 to
    /// 12, taken from the object name.
    /// </summary>
    void reAssignTile(int tileNum)
    {
        string objName = "piece ";
        GameObject piece = GameObject.Find(objName + tileNum.ToString());

        // Each tile value 0..80 is read as four base-3 digits, each shifted to 1..3: colour, shape
        // colour, type and count. For example, 50 gives c=2 (50/27=1), s=3 (23/9=2), t=2 (5/3=1)
        // and n=3 (50%3=2).
        int c = usedTiles[usedCount] / 27 + 1;
        int s = (usedTiles[usedCount] % 27) / 9 + 1;
        int t = (usedTiles[usedCount] % 9) / 3 + 1;
        int n = (usedTiles[usedCount]) % 3 + 1;

        //게이머가 터치할 조각 12개 중 하나 선정. 이 숫자는 인덱스
        int[] temp = new int[4];
        temp[0] = c;
        temp[1] = s;
        temp[2] = t;
        temp[3] = n;
        piece.SendMessage("Set_Attributes", temp);
        //현재 위치에 값 보여주기
        piece.SendMessage("Set_Piece");

        // The cleared tile moves to the start of the board's range, so that usedTiles[usedCount-12]
        // to usedTiles[usedCount-1] stay the board that reshuffle reads.
        int cleared = System.Array.IndexOf(usedTiles, gameTiles[tileNum - 1], usedCount - 12);
        usedTiles[cleared] = usedTiles[usedCount - 12];
        usedTiles[usedCount - 12] = gameTiles[tileNum - 1];
        gameTiles[tileNum - 1] = usedTiles[usedCount];

        // usedCount always points at the next undealt entry of usedTiles, so each call deals the
        // following tile in shuffled order.
        usedCount++;
    }

    IEnumerator checkGoal()
    {
        //빠른 트위닝 문제 해결(A->B->C,   B->C->A)
        //오버플로우 나오는 문제.
        yield return new WaitForSeconds(0.5f);
        // GameObject.Find skips hidden pieces, so the check waits while paused or revealing.
        while (isPause || !isTileShow)
            yield return null;

        string objName = "piece ";
        GameObject piece_a = GameObject.Find(objName + touchedPiece[0].ToString());
        GameObject piece_b = GameObject.Find(objName + touchedPiece[1].ToString());
        GameObject piece_c = GameObject.Find(objName + touchedPiece[2].ToString());

        CS_Piece CS_a = piece_a.GetComponent<CS_Piece>();
        CS_Piece CS_b = piece_b.GetComponent<CS_Piece>();
        CS_Piece CS_c = piece_c.GetComponent<CS_Piece>();

        // A valid set needs every one of the four traits to be either the same on all three pieces
        // or different on all three.
        bool isGoal = false;

        if ((CS_a.backColor == CS_b.backColor && CS_b.backColor == CS_c.backColor) || (CS_a.backColor != CS_b.backColor && CS_a.backColor != CS_c.backColor && CS_b.backColor != CS_c.backColor))
        {
            if ((CS_a.shapeColor == CS_b.shapeColor && CS_b.shapeColor == CS_c.shapeColor) || (CS_a.shapeColor != CS_b.shapeColor && CS_a.shapeColor != CS_c.shapeColor && CS_b.shapeColor != CS_c.shapeColor))
            {
                if ((CS_a.shapeType == CS_b.shapeType && CS_b.shapeType == CS_c.shapeType) || (CS_a.shapeType != CS_b.shapeType && CS_a.shapeType != CS_c.shapeType && CS_b.shapeType != CS_c.shapeType))
                {
                    if ((CS_a.shapeCount == CS_b.shapeCount && CS_b.shapeCount == CS_c.shapeCount) || (CS_a.shapeCount != CS_b.shapeCount && CS_a.shapeCount != CS_c.shapeCount && CS_b.shapeCount != CS_c.shapeCount))
                    {
                        isGoal = true;
                    }

                }
            }
        }

        if (isGoal)
        {
            // Feedback, scoring and refilling happen in their own coroutines after checkGoal
            // returns.
            StartCoroutine("displayGood");
        }
        else
        {
            StartCoroutine("displayBad");
        }
        // Sets touchedCount to 0 but leaves the values in touchedPiece. displayGood reads those
        // values one second later to know which slots to refill, so after a set input stays
        // locked until then.
        deactivate();
        isChecking = isGoal;

        // Clearing isHint allows the next hint once the hinted set has been checked.
        if (isHint)
            isHint = false;
    }

    IEnumerator displayGood()
    {
        //반투명 배경
        img_forg.gameObject.SetActive(true);

        //정답이미지 출현
        img_good.gameObject.SetActive(true);

        //사운드 정답
        audio_good.Play();

        //Correct 이미지 애니메이션
        Animator ani = img_good.gameObject.GetComponent<Animator>();
        ani.SetTrigger("scale_on");

        Animator ani2 = img_forg.gameObject.GetComponent<Animator>();
        ani2.SetTrigger("alpha_on");

        yield return new WaitForSeconds(1.0f);

        img_forg.gameObject.SetActive(false);
        img_good.gameObject.SetActive(false);
        // GameObject.Find skips hidden pieces, so the refill waits while paused or revealing.
        while (isPause || !isTileShow)
            yield return null;

        // This is checked before correctGoalCount is incremented, so the full reshuffle happens on
        // the find that follows 23, 46, ... sets already found.
        if (correctGoalCount > 0 && correctGoalCount % 23 == 0)//매 23세트 찾을 때 마다
        {
            // Resetting usedCount to 12 sets the shuffle cut to 0, so the whole 81-tile deck is
            // reshuffled and every tile can be dealt again.
            usedCount = 12;
            reshuffle();
            score += 5000;
        }   //매 23세트 마다 셔플
        else
        { //한세트만 찾을때 점수 부여 및 조각도 그만큼만 다시 갱신
            for (int i = 0; i < 3; i++)
            {
                reAssignTile(touchedPiece[i]);
            }
            refreshGoal();
            score += 300;
        }
        isChecking = false;

        correctGoalCount++;

        // Each correct set adds 5 seconds; the seconds carry into minutes. For example, 1:57 + 5
        // becomes 2:02.
        second += 5;
        if (second >= 60)
        {
            second -= 60;
            minute++;
        }

        displayTime();
        displaySet();
        displayScore();

        if (score >= 2000)
        {
            if (PlayerPrefs.GetInt("ACH_0") == 0)
            {
                GameCenterSingleton.Instance.UnLockAchievement(0);
                PlayerPrefs.SetInt("ACH_0", 1);
            }

        }

        if (score >= 5000)
        {
            if (PlayerPrefs.GetInt("ACH_1") == 0)
            {
                GameCenterSingleton.Instance.UnLockAchievement(1);
                PlayerPrefs.SetInt("ACH_1", 1);
            }

        }

        if (score >= 10000)
        {
            if (PlayerPrefs.GetInt("ACH_2") == 0)
            {
                GameCenterSingleton.Instance.UnLockAchievement(2);
                PlayerPrefs.SetInt("ACH_2", 1);
            }
        }

        IncreaseAchAcum();

        if (ach_acumSet >= 10)
        {
            if (PlayerPrefs.GetInt("ACH_12") == 0)
            {
                GameCenterSingleton.Instance.UnLockAchievement(12);
                PlayerPrefs.SetInt("ACH_12", 1);
            }
        }

        if (ach_acumSet >= 100)
        {
            if (PlayerPrefs.GetInt("ACH_13") == 0)
            {
                GameCenterSingleton.Instance.UnLockAchievement(13);
                PlayerPrefs.SetInt("ACH_13", 1);
            }
        }

        if (ach_acumSet >= 1000)
        {
            if (PlayerPrefs.GetInt("ACH_14") == 0)
            {
                GameCenterSingleton.Instance.UnLockAchievement(14);
                PlayerPrefs.SetInt("ACH_14", 1);
            }
        }

        ComboAchCheck();
    }

    IEnumerator displayBad()
    {
        //반투명 배경
        img_forg.gameObject.SetActive(true);

        //오답 이미지 출현
        img_bad.gameObject.SetActive(true);

        //X 이미지 애니메이션
        Animator ani = img_bad.gameObject.GetComponent<Animator>();
        ani.SetTrigger("scale_on");

        //사운드 오답
        audio_bad.Play();

        Animator ani2 = img_forg.gameObject.GetComponent<Animator>();
        ani2.SetTrigger("alpha_on");

        yield return new WaitForSeconds(1.0f);

        img_forg.gameObject.SetActive(false);
        img_bad.gameObject.SetActive(false);

        // Wrong picks cost 150 and reset the combo, so combo achievements need consecutive correct
        // picks.
        score -= 150;

        displaySet();
        displayScore();

        combo = 0;

    }

    void reshuffle()
    {
        // Only the entries from usedCount-12 onward are shuffled. Tiles already dealt and cleared
        // before that position stay where they are.
        ShuffleArray(usedTiles, usedCount - 12);

        for (int k = 0; k < 12; k++)
        {
            // The 12 tiles on the board are the ones at positions usedCount-12 to usedCount-1.
            // With usedCount=12 these are positions 0 to 11.
            gameTiles[k] = usedTiles[k + (usedCount - 12)];
        }

        for (int tileNum = 0; tileNum < 12; tileNum++)
        {
            string objName = "piece ";
            // Board objects are named "piece 1" to "piece 12", while the array index runs from 0
            // to 11, hence the +1.
            GameObject piece = GameObject.Find(objName + (tileNum + 1).ToString());

            int c = gameTiles[tileNum] / 27 + 1;
            int s = (gameTiles[tileNum] % 27) / 9 + 1;
            int t = (gameTiles[tileNum] % 9) / 3 + 1;
            int n = (gameTiles[tileNum]) % 3 + 1;

            //게이머가 터치할 조각 12개 중 하나 선정. 이 숫자는 인덱스
            int[] temp = new int[4];
            temp[0] = c;
            temp[1] = s;
            temp[2] = t;
            temp[3] = n;
            piece.SendMessage("Set_Attributes", temp);
            //현재 위치에 값 보여주기
            piece.SendMessage("Set_Piece");

        }

        // refreshGoal calls reshuffle again when no set exists. The two keep calling each other
        // until a board with at least one set is dealt.
        refreshGoal();

        for (int i = 0; i < 12; i++)
        {
            // Tiles are hidden here and shown again one by one by Update, so a shuffle replays the
            // pop-in animation.
            tiles[i].gameObject.SetActive(false);
        }

        // OnClickHint checks isTileShow, so hints are refused while the tiles are still appearing.
        isTileShow = false;
    }

    public void OnClickShuffle()
    {
        // Like a hint, a shuffle is refused while the tiles are still appearing.
        if (!isChecking && isTileShow)
        {
            // Clears any partial selection before the shuffle replaces the pieces; a shuffle costs
            // 100 points.
            deactivate();
            score -= 100;
            displayScore();
            reshuffle();
        }
    }

    void refreshGoal()
    {
        goalCount = 0;

        // Goes through every unordered triple of the 12 slots once: C(12,3) = 220 combinations.
        for (int a = 1; a <= 10; a++)
            for (int b = a + 1; b <= 11; b++)
                for (int c = b + 1; c <= 12; c++)
                {
                    string objName = "piece ";
                    GameObject piece_a = GameObject.Find(objName + a.ToString());
                    GameObject piece_b = GameObject.Find(objName + b.ToString());
                    GameObject piece_c = GameObject.Find(objName + c.ToString());

                    CS_Piece CS_a = piece_a.GetComponent<CS_Piece>();
                    CS_Piece CS_b = piece_b.GetComponent<CS_Piece>();
                    CS_Piece CS_c = piece_c.GetComponent<CS_Piece>();

                    if ((CS_a.backColor == CS_b.backColor && CS_b.backColor == CS_c.backColor) || (CS_a.backColor != CS_b.backColor && CS_a.backColor != CS_c.backColor && CS_b.backColor != CS_c.backColor))
                    {
                        if ((CS_a.shapeColor == CS_b.shapeColor && CS_b.shapeColor == CS_c.shapeColor) || (CS_a.shapeColor != CS_b.shapeColor && CS_a.shapeColor != CS_c.shapeColor && CS_b.shapeColor != CS_c.shapeColor))
                        {
                            if ((CS_a.shapeType == CS_b.shapeType && CS_b.shapeType == CS_c.shapeType) || (CS_a.shapeType != CS_b.shapeType && CS_a.shapeType != CS_c.shapeType && CS_b.shapeType != CS_c.shapeType))
                            {
                                if ((CS_a.shapeCount == CS_b.shapeCount && CS_b.shapeCount == CS_c.shapeCount) || (CS_a.shapeCount != CS_b.shapeCount && CS_a.shapeCount != CS_c.shapeCount && CS_b.shapeCount != CS_c.shapeCount))
                                {
                                    Debug.Log("Goal :" + a + " " + b + " " + c);
                                    goalCount++;
                                    displayAvailable();

                                }
                            }
                        }
                    }

                }

        // With zero sets on the board the player could not progress, so a new board is dealt.
        if (goalCount == 0)
        {
            //가능한 세트가 없으면 셔플.
            print("no Goals");
            // With every tile dealt, a shuffle would only move the same 12 tiles, so the whole
            // deck is dealt anew.
            if (usedCount == 81)
                usedCount = 12;
            reshuffle();
        }

        printUsed();

    }

    public int[] ResizeIntArray(int[] array, int length)
    {
        int[] temp = new int[length];

        if (length >= array.Length)
        {
            for (int i = 0; i < array.Length; i++)
                temp[i] = array[i];
        }
        else if (length < array.Length)
        {
            for (int i = 0; i < length; i++)
                temp[i] = array[i];
        }

        return temp;
    }

    public void displayTime()
    {
        if (minute < 10)
        {
            if (second < 10)
                t_Time.text = "0" + minute.ToString() + ":0" + second.ToString();
            else
                t_Time.text = "0" + minute.ToString() + ":" + second.ToString();
        }
        else
        {
            if (second < 10)
                t_Time.text = minute.ToString() + ":0" + second.ToString();
            else
                t_Time.text = minute.ToString() + ":" + second.ToString();
        }
    }

    public void displayScore()
    {
        // The score is clamped at 0 here, not where points are taken away. A wrong pick or a
        // shuffle takes effect on the stored score only when the score is displayed.
        if (score < 0)
        { score = 0; }
        t_Score.text = score.ToString();
    }

    //찾은 세트 수 알려주는 함수

    public void displaySet()
    {
    }

    public void displayAvailable()
    {
    }

    public void printUsed()
    {
        string usedTemp = usedCount.ToString() + ": ";
        for (int i = 0; i < usedCount; i++)
        {
            usedTemp += usedTiles[i] + " ";
        }
        Debug.Log(usedTemp);
    }

    int minute = 3;

    /// <summary>
    /// Setting the time to 0:00 ends the game on the next one-second tick, going through the normal
    /// game-over path and saving the score.
    /// </summary>
    public void OnClickQuit()
    {
        //게임 퀴트.
        minute = 0;
        second = 0;
    }

    public void OnClickHint()
    {

        // A hint needs hints left, no hint or pick still being checked, and all tiles shown.
        if (hintCount > 0 && isHint == false && isTileShow && !isChecking)
        {
            isHint = true;
            makeHint();

            HintManager.Instance.UseHint(0);
            hintCount = HintManager.Instance.getHint(0);
            preHintCount = hintCount;
        }

        displayHint();

    }

    void makeHint()
    {
        //터치 했던 조각은 초기화
        string objName;
        // Deselects the player's partial pick first, so that the hinted triple becomes the only
        // selection.
        for (int i = 0; i < touchedCount; i++)
        {
            objName = "piece " + touchedPiece[i].ToString();
            print(objName);
            GameObject.Find(objName).SendMessage("OnClicked", 0, SendMessageOptions.DontRequireReceiver);
        }
        touchedCount = 0;

        bool isHintMake = false;

        objName = "piece ";

        for (int a = 1; a <= 10; a++)
        {
            for (int b = a + 1; b <= 11; b++)
            {
                for (int c = b + 1; c <= 12; c++)
                {
                    GameObject piece_a = GameObject.Find(objName + a.ToString());
                    GameObject piece_b = GameObject.Find(objName + b.ToString());
                    GameObject piece_c = GameObject.Find(objName + c.ToString());

                    CS_Piece CS_a = piece_a.GetComponent<CS_Piece>();
                    CS_Piece CS_b = piece_b.GetComponent<CS_Piece>();
                    CS_Piece CS_c = piece_c.GetComponent<CS_Piece>();


                    if ((CS_a.backColor == CS_b.backColor && CS_b.backColor == CS_c.backColor) || (CS_a.backColor != CS_b.backColor && CS_a.backColor != CS_c.backColor && CS_b.backColor != CS_c.backColor))
                    {
                        if ((CS_a.shapeColor == CS_b.shapeColor && CS_b.shapeColor == CS_c.shapeColor) || (CS_a.shapeColor != CS_b.shapeColor && CS_a.shapeColor != CS_c.shapeColor && CS_b.shapeColor != CS_c.shapeColor))
                        {
                            if ((CS_a.shapeType == CS_b.shapeType && CS_b.shapeType == CS_c.shapeType) || (CS_a.shapeType != CS_b.shapeType && CS_a.shapeType != CS_c.shapeType && CS_b.shapeType != CS_c.shapeType))
                            {
                                if ((CS_a.shapeCount == CS_b.shapeCount && CS_b.shapeCount == CS_c.shapeCount) || (CS_a.shapeCount != CS_b.shapeCount && CS_a.shapeCount != CS_c.shapeCount && CS_b.shapeCount != CS_c.shapeCount))
                                {
                                    Debug.Log("Hint :" + a + " " + b + " " + c);

                                    // The hint selects the first valid triple found and runs the
                                    // same check as a player's pick, so it scores like a normal
                                    // find.
                                    touchedPiece[0] = a;
                                    touchedPiece[1] = b;
                                    touchedPiece[2] = c;

                                    touchedCount = 3;

                                    piece_a.SendMessage("OnClicked", 0, SendMessageOptions.DontRequireReceiver);
                                    piece_b.SendMessage("OnClicked", 0, SendMessageOptions.DontRequireReceiver);
                                    piece_c.SendMessage("OnClicked", 0, SendMessageOptions.DontRequireReceiver);

                                    isChecking = true;
                                    StartCoroutine("checkGoal");
                                    isHintMake = true;
                                    // The break only leaves the innermost loop; the isHintMake
                                    // checks below end the two outer loops.
                                    break;
                                }
                            }
                        }
                    }
                }
                if (isHintMake)
                    break;
            }
            if (isHintMake)
                break;
        }
    }

    public void displayHint()
    {

        // Exactly one hint button is shown, the one at the index equal to hintCount. btn_hint
        // needs at least 6 entries, and hintCount is expected to be 0 to 5.
        for (int i = 0; i < 6; i++)
        {
            if (i != hintCount)
            {
                btn_hint[i].gameObject.SetActive(false);
            }
            else
            {
                btn_hint[i].gameObject.SetActive(true);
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
        // Uses hintCount as it is when the coroutine starts; a later change does not affect the
        // button already animating.
        Animator ani = btn_hint[hintCount].gameObject.GetComponent<Animator>();
        ani.SetTrigger("scale_on");

        yield return new WaitForSeconds(1.0f);

        ani.SetTrigger("scale_off");
    }

    public void OnClickPause()
    {
        if (isPause)
        {
            isPause = false;

            btn_Pause.gameObject.SetActive(true);
            btn_Release.gameObject.SetActive(false);

            for (int i = 0; i < 12; i++)
            {
                tiles[i].gameObject.SetActive(true);
            }

            btn_shuffle.gameObject.SetActive(true);
            img_pause.gameObject.SetActive(false);

            displayHint();
        }
        else
        {
            // DisplayPause hides the tiles, the shuffle button and every hint button; unpausing
            // shows them again through displayHint.
            isPause = true;

            DisplayPause();
        }
    }

    void DisplayPause()
    {
        btn_Release.gameObject.SetActive(true);
        btn_Pause.gameObject.SetActive(false);

        for (int i = 0; i < 12; i++)
        {
            tiles[i].gameObject.SetActive(false);
        }

        btn_shuffle.gameObject.SetActive(false);

        for (int j = 0; j < 6; j++)
        {
            btn_hint[j].gameObject.SetActive(false);
        }

        img_pause.gameObject.SetActive(true);
    }

    void IncreaseAchAcum()
    {
        // The total number of sets found is kept across games in PlayerPrefs and drives
        // achievements 12 to 14.
        ach_acumSet++;
        PlayerPrefs.SetInt("ACH_ACUM", ach_acumSet);
    }

    //콤보 업적 카운트
    void ComboAchCheck()
    {
        // combo counts consecutive correct sets and is reset only in displayBad.
        combo++;

        if (combo >= 3)
        {
            if (PlayerPrefs.GetInt("ACH_9") == 0)
            {
                GameCenterSingleton.Instance.UnLockAchievement(9);
                PlayerPrefs.SetInt("ACH_9", 1);

            }
        }

        if (combo >= 6)
        {
            if (PlayerPrefs.GetInt("ACH_10") == 0)
            {
                GameCenterSingleton.Instance.UnLockAchievement(10);
                PlayerPrefs.SetInt("ACH_10", 1);

            }
        }

        if (combo >= 9)
        {
            if (PlayerPrefs.GetInt("ACH_11") == 0)
            {
                GameCenterSingleton.Instance.UnLockAchievement(11);
                PlayerPrefs.SetInt("ACH_11", 1);

            }
        }

    }
}
