using UnityEngine;

/// <summary>
/// The level's checkpoints in order: only the next one is active; a continue restarts at the last.
/// </summary>
public class LevelsHandlerScript : MonoBehaviour
{
    public static int point;
    public static Transform lastCheckPointPosition;
    public GameObject[] CheckPoints;
    public Transform StartPoint;

    void Awake()
    {
        point = 0;
        lastCheckPointPosition = StartPoint;
        for (int i = 0; i < CheckPoints.Length; i++)
        {
            CheckPoints[i].SetActive(i == 0);
        }
    }
    public void EnableNextPoint()
    {
        lastCheckPointPosition = CheckPoints[point - 1].transform;
        if (point < CheckPoints.Length)
        {
            CheckPoints[point].SetActive(true);
        }
    }
}
