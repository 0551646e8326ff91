/*
 * Looks up the scene's "jetSound" audio source when the object starts.
 */
using UnityEngine;

public class PlanePositionScript : MonoBehaviour
{

    AudioSource jetSound;
    void Start()
    {
        jetSound = GameObject.Find("jetSound").GetComponent<AudioSource>();
    }

}
