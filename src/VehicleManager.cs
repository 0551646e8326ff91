using UnityEngine;

/// <summary>
/// Sits on the bike and makes it the selected one, so that every script's Start finds it.
/// </summary>
public class VehicleManager : MonoBehaviour
{
    public static GameObject SelectedCar;

    void Awake()
    {
        SelectedCar = gameObject;
    }
}
