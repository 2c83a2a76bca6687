/*
 * Counts the level's score and carrots up from zero and writes them, with current enemy counts, to
 * every label in each array. OnEnable shows the starting values; Update raises _percentage by
 * deltaTime times speed until 1.
 */
using UnityEngine;

public class WinScreenGUI : MonoBehaviour 
{
    public float speed;
    
    public UILabel[] scoreLabels;
    public UILabel[] carrotsLabels;
    public UILabel[] minorEnemiesLabels;
    public UILabel[] majorEnemiesLabels;
	
    private float _percentage;
    
    private void OnEnable()
    {
        UpdateNumbers();
    }
    
    private void Update()
    {
        if (_percentage >= 1f) return;
        _percentage += Time.deltaTime * speed;
        if (_percentage >= 1f) _percentage = 1f;
        UpdateNumbers();
    }

    private void UpdateNumbers()
    {
        // Rounding up shows any nonzero total as at least 1 once _percentage is above zero: score
        // 250 shows 25 at 0.1 and 1 at 0.001.
        int score = Mathf.CeilToInt(_percentage * LevelManager.Instance.Score);
        int carrots = Mathf.CeilToInt(_percentage * LevelManager.Instance.Carrots);
        // Enemy counts are the tagged objects in the scene now and are not animated.
        int enemies = GameObject.FindGameObjectsWithTag("Enemy").Length;
        int minorEnemies = GameObject.FindGameObjectsWithTag("MinorEnemy").Length;

        foreach (UILabel label in scoreLabels)
        {
            label.text = score.ToString();
        }
        foreach (UILabel label in carrotsLabels)
        {
            label.text = carrots.ToString();
        }
        foreach (UILabel label in minorEnemiesLabels)
        {
            label.text = minorEnemies.ToString();
        }
        foreach (UILabel label in majorEnemiesLabels)
        {
            label.text = enemies.ToString();
        }
    }
}
