using UnityEngine;

public class PlanePositionScript : MonoBehaviour
{

    AudioSource ad;
    void Start()
    {
        // Looked up once by name, which throws if no "jetSound" object exists.
        ad = GameObject.Find("jetSound").GetComponent<AudioSource>();
    }

}
