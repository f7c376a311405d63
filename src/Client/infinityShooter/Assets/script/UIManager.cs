/*
 * Tracks score, ammo, barrier and difficulty values and writes them into UI Text labels. Start
 * fills the labels and reads the stored high score; other code changes the public fields and calls
 * setShot or setBarrier to refresh them. setScore adds points, spawns a floating label at a world
 * position, raises the high score label when beaten, and recomputes difficultyLevel, which
 * rescales the enemy caps through renewEnemyNum. Once start is true, Return reloads the "Main"
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIManager : MonoBehaviour
{
    //数値に関する変数
    public int gameScore;
    public int highScore;
    public int shotNumMax;
    public float barrierPowerMax;
    public int shotNum;
    public float barrierPower;

    //UI
    public Text scoreUI;
    public Text highScoreUI;
    public Text shotUI;
    public Text barrierUI;
    public Text titleUI;
    public Text messageUI;

    //シーンに存在するオブジェクトの取得
    public GameObject scoreValue;
    public GameObject canvas;
    public GameObject mainCamera;
    private Camera _mainCamera;
    private RectTransform canvasRect;

    //ゲームの難易度
    public float difficultyLevel; //スコアで決定
    public float shotDifficultyRate;//発射数の上限増減に関わる
    public float enemyDifficultyRate;//敵の数の上限増減に関わる
    public float enemyShotLimit;
    public float enemyLimit;
    public float enemyShotMax;
    public float enemyMax;
    public float baseEnemyShotNum;
    public float baseEnemyNum;
    public float baseScore;

    //現時点での生存敵数
    public int enemyShotNum;
    public int enemyNum;
    public int bossNum;

    //中ボス戦ラウンド数
    public int bossBattleNum;

    //ゲーム中がどうかを判定
    public bool start;
    public bool shot;
    public bool gameOver;

    void Start()
    {
        //初期値の取得
        canvasRect = canvas.GetComponent<RectTransform>();
        _mainCamera = mainCamera.GetComponent<Camera>();
        setShot();
        setBarrier();
        renewEnemyNum();

        // Falls back to 0 when no high score has been saved.
        highScore = PlayerPrefs.GetInt("HIGHSCORE",0);
        highScoreUI.text = "HIGH SCORE:" + highScore.ToString("D7");
    }

    //発射数の変更
    public void setShot()
    {
        shotUI.text = shotNum.ToString("D2")+"/"+shotNumMax.ToString("D2");
    }

    //バリアの残量変更
    public void setBarrier()
    {
        // Barrier is shown in tenths, so barrierPower 2.5 becomes 25 and prints as "025".
        barrierUI.text = (Mathf.RoundToInt(barrierPower * 10)).ToString("D3") + "/" + (Mathf.RoundToInt(barrierPowerMax * 10)).ToString("D3");
    }

    //スコアの変更
    public void setScore(int score,Vector3 pos)
    {
        setFloatText(score.ToString(), pos);
        gameScore += score;
        scoreUI.text = "SCORE:" + gameScore.ToString("D7");
        if (gameScore > highScore)
        {
            highScore = gameScore;
            highScoreUI.text = "HIGH SCORE:" + highScore.ToString("D7");
        }

        //スコアによる難易度調整
        difficultyLevel = gameScore / baseScore+1;
        renewEnemyNum();
    }

    private void renewEnemyNum()
    {
        // The multiplier is sqrt(2·level): level 1 gives about 1.41, and level 1.5 gives about
        // 1.73.
        enemyShotMax = baseEnemyShotNum * Mathf.Sqrt(difficultyLevel*2);
        enemyMax = baseEnemyNum * Mathf.Sqrt(difficultyLevel*2);
    }

    //オブジェクト上で増減を表示する
    public void setFloatText(string text, Vector3 pos)
    {
        var newScoreUI = Instantiate(scoreValue);
        var newScoreRect = newScoreUI.GetComponent<RectTransform>();
        // Passing false keeps the prefab's local values instead of its world position.
        newScoreUI.transform.SetParent(canvas.transform, false);
        var newScoreText = newScoreUI.GetComponent<Text>();
        newScoreText.text = text;
        var viewportPos = _mainCamera.WorldToViewportPoint(pos);
        // Shifting viewport coordinates by 0.5 makes them relative to the canvas center, so
        // viewport x 0.75 on an 800-wide canvas gives 200.
        var newVec = new Vector3(
            ((viewportPos.x - 0.5f) * canvasRect.sizeDelta.x),
            ((viewportPos.y - 0.5f) * canvasRect.sizeDelta.y),
            0
        );
        newScoreRect.localPosition = newVec;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return) && start)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("Main");
        }
    }
}
