/*
 * Shows the first num star objects and hides the rest.
 */
using UnityEngine;

public class MapDailyTodayStars : MonoBehaviour
{
    public GameObject[] stars;
    void Start()
    {

    }

    public void ShowStars(int num)
    {
        // After the decrement, index i is shown when i <= num-1; e.g. num 2 with three stars shows
        // indices 0 and 1, num 0 or less hides all.
        num--;
        for (int i = 0; i < stars.Length; i++)
        {
            if (i <= num)
            {
                stars[i].SetActive(true);
            }
            else
            {
                stars[i].SetActive(false);
            }
        }
    }
}
