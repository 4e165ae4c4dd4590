/*
 * Each frame it tracks the runner's whole-metre distance and the run's best score. It zeroes both
 * on restart, and on game over it stores either one that beats its record.
 */
using System;
using UnityEngine;

/// <summary>
/// Measures the runner's run and stores the score and distance records on game over.
/// </summary>
public class ScoresManager : MonoBehaviour
{
    public static ScoresManager instance;

    public static int Distance { get; private set; }
    public static int MaxScore { get; private set; }

    private void Awake()
    {
        instance = this;
        EventManager.GameRestarted.Subscribe( () => Distance = MaxScore = 0 );
        EventManager.GameOver.Subscribe(SaveRecords);
    }

    private void Update()
    {
        // The cast truncates, so an x of 4.5 gives a distance of 4.
        Distance = (int)transform.position.x;
        MaxScore = Math.Max(MaxScore, GetTotalScore());
    }

    public int GetTotalScore()
    {
        return Distance;
    }

    void SaveRecords()
    {
        // A missing record reads as 0, so any positive first score is stored.
        if (MaxScore > PlayerPrefs.GetInt("score_record"))
        {
            PlayerPrefs.SetInt("score_record", MaxScore);
        }
        if (Distance > PlayerPrefs.GetInt("distance_record"))
        {
            PlayerPrefs.SetInt("distance_record", Distance);
        }
    }
}
