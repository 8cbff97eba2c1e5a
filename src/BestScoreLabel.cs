/*
 * Shows the saved best score in a TextMesh, read once at Start.
 */
using UnityEngine;

public class BestScoreLabel : MonoBehaviour
{
    public TextMesh label;

    void Start()
    {
		label.text = SaveSystem.Score.Best.ToString();
    }
}
