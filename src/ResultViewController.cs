/*
 * Holds the final score and shows it on a label, and LightGameReviewReminder reads Score to decide
 * whether a visit counts.
 */
using UnityEngine;

public class ResultViewController : LightGameViewControllerBase {

    [SerializeField]
    private UILabel scoreLabel;

    public float Score { 
        get { return score; } 
        private set { score = value; }
    }

    [SerializeField, HideInInspector]
    private float score;

    /// <summary>
    /// スコアをつっこみ、必要なリザルト表示処理を行えよん
    /// </summary>
    /// <param name="score">スコア！</param>
    /// <param name="format">小数点数のフォーマットはこっちで行ってください  例:{0:0.0} </param>
    public void SetScore(double score, string format)
    {
        this.score = (float)score;
        // The label is formatted from the double argument, not the stored float: with format
        // "{0:0.0}" and 12.345 it reads "12.3".
        var formedScoreString = string.Format(format, score);
        scoreLabel.text = formedScoreString;
    }
}
