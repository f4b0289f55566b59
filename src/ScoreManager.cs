/*
 * Singleton that collects run statistics as events arrive: enemies killed, extras picked up and
 * waves completed each add to a count and a score sum, and Update adds elapsed time. Each frame it
 * redraws the population and running score labels; ShowGameOverScreen hides the running score and
 * shows the final figure from CalculateHighScore.
 */
using TMPro;
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    public TextMeshProUGUI HighScore;
    public TextMeshProUGUI Live;
    public GameObject GameOver;

    float _timeSurvived;
    long _survivors;
    int _enemiesKilled;
    int _enemyScore;
    int _extrasPickedUp;
    int _extrasScore;
    int _waveBonus;
    int _wavesCompleted;

    // Singleton
    public static ScoreManager Instance { get; private set; }

    private void Awake()
    {
        // if another instance already exists, remove this one
        if (Instance != null && Instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        ResetScore();
    }

    #region Score Setting Methods
    public void ResetScore()
    {
        _timeSurvived = 0;
        _survivors = 0;
        _enemiesKilled = 0;
        _enemyScore = 0;
        _extrasPickedUp = 0;
        _extrasScore = 0;
        _waveBonus = 0;
    }

    public void EnemyKilled(int EnemyScore)
    {
        _enemiesKilled++;
        _enemyScore += EnemyScore;
    }

    internal void ShowGameOverScreen()
    {
        GameOver.SetActive(true);
        HighScore.enabled = false;
        GameOver.GetComponentInChildren<TextMeshProUGUI>().text = "Score: " + CalculateHighScore();
    }

    public void ExtraPickedUp(int ExtraScore)
    {
        _extrasPickedUp++;
        _extrasScore += ExtraScore;
    }

    public void WaveCompleted(int WaveScore)
    {
        _wavesCompleted++;
        _waveBonus += WaveScore;
    }
    #endregion

    public long CalculateHighScore()
    {
        // Time is truncated to whole seconds before scaling, so 12.7 s gives 1200; each other term
        // multiplies a count by its score sum, so 3 kills worth 10 each give 3 * 30 = 90, and
        // these products are computed in int before joining the long total.
        return 0L +
               (long)_timeSurvived * 100L +
               _survivors / 10000 +
               _enemiesKilled * _enemyScore +
               _extrasPickedUp * _extrasScore +
               _wavesCompleted * _waveBonus;
    }

    public int InGameScore()
    {
        return 0 +
            _enemyScore +
            _extrasScore +
            _waveBonus;
    }
    // Update is called once per frame
    void Update()
    {
        _timeSurvived += Time.deltaTime;
        // Population Update
        Live.text = "Population: " + EarthManager.Instance.Lives + "0 M";
        HighScore.text = "Score: " + InGameScore();
    }
}
