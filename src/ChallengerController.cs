using UnityEngine;

/// <summary>
/// A timed challenge flown in the level: it counts down challengeTime seconds from its start and
/// shows the time left, the value reached and the target on its GUI_Challenger. A subclass
/// measures finalValue and sets isCompleted (or ends the flight with Level.GameOver); once it is
/// completed the stars earned are kept for ChallengerBase and the level shows its win summary.
/// </summary>
public class ChallengerController : MonoBehaviour
{
    public GUI_Challenger guiChallenger;

    /// <summary>
    /// Seconds the challenge lasts.
    /// </summary>
    public float challengeTime = 60f;

    /// <summary>
    /// The value worth three stars; a third of it is one star, two thirds two.
    /// </summary>
    public float targetValue = 5000f;

    public bool isCompleted = false;

    protected float finalValue = 0f;
    protected float startTime;

    protected virtual void Start()
    {
        startTime = Time.time;
        formatValue(targetValue, guiChallenger.targetValue);
        formatValue(finalValue, guiChallenger.currentValue);
    }

    /// <summary>
    /// Shows the time left as minutes and seconds.
    /// </summary>
    public virtual void Update()
    {
        int seconds = Mathf.CeilToInt(getResidualTime());
        guiChallenger.timeLabel.text = string.Format("{0}:{1:00}", seconds / 60, seconds % 60);
    }

    /// <summary>
    /// Once completed, while the flight is still on: the stars are kept (only when better than the
    /// saved ones) where ChallengerBase reads them, under the class name after
    /// "ChallengerController_" (LowFly, Slalom), and the level ends with its win summary.
    /// </summary>
    protected virtual void LateUpdate()
    {
        if (isCompleted && Master.GameState == eGameState.PLAYING)
        {
            string key = "el_challenger_" + GetType().Name.Substring(GetType().Name.IndexOf('_') + 1) + "_stars";
            int stars = getStars();
            if (stars > PlayerPrefs.GetInt(key, 0))
            {
                PlayerPrefs.SetInt(key, stars);
            }
            Level.ActiveLevel.ShowWinSummary();
        }
    }

    /// <summary>
    /// Seconds left, exactly 0 once the time is over.
    /// </summary>
    public float getResidualTime()
    {
        return Mathf.Max(0f, challengeTime - (Time.time - startTime));
    }

    /// <summary>
    /// 0 to 3: one star for each third of targetValue reached by finalValue.
    /// </summary>
    protected int getStars()
    {
        return Mathf.Clamp(Mathf.FloorToInt(3f * finalValue / targetValue), 0, 3);
    }

    /// <summary>
    /// Writes the value on the label as a whole number.
    /// </summary>
    protected virtual void formatValue(float value, UILabel label)
    {
        label.text = Mathf.FloorToInt(value).ToString();
    }
}
