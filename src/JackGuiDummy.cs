/*
 * A component whose Awake and video-success callback do nothing; inst is not assigned here.
 */
using UnityEngine;

public class JackGuiDummy : MonoBehaviour
{
    public static JackGuiDummy inst;

    void Awake()
    {
    }

    public void OnRespVideoSucces()
    {
    }
}
