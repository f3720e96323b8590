using UnityEngine;

public class ScoreBoard : MonoBehaviour
{
    int score;
    TMPro.TMP_Text scoreText;
    
    // Start is called before the first frame update
    void Start()
    {
        // Requires a TMP_Text on the same object; the text reads START until the first score.
        scoreText = GetComponent<TMPro.TMP_Text>();
        scoreText.text = "START";
    }

    public void IncreaceScore(int amountToIncrease)
    {
       score += amountToIncrease;
       scoreText.text = score.ToString();
    }
}
