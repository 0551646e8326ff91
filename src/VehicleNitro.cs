using UnityEngine;

/// <summary>
/// Sits on the bike: while nitro is on, each physics step pushes it along its own forward axis.
/// </summary>
public class VehicleNitro : MonoBehaviour
{
    public static bool isNitro;

    void FixedUpdate()
    {
        if (isNitro)
        {
            GetComponent<Rigidbody>().AddForce(transform.forward * 20);
        }
    }
}
