/*
 * Picks a random entry from colors for this object's SpriteRenderer at start and on each game
 * restart.
 */
using UnityEngine;

public class RandomColor : MonoBehaviour
{
    public Color[] colors;

    private void Start ()
    {
        EventManager.GameRestarted.Subscribe(ChangeColor);

        ChangeColor();
    }

    void ChangeColor()
    {
        // An empty array leaves the current color alone.
        if (colors.Length > 0)
        {
            GetComponent<SpriteRenderer>().color = colors[Random.Range(0, colors.Length)];
        }
    }

    void OnDestroy()
    {
        EventManager.GameRestarted.Unsubscribe(ChangeColor);
    }
}
