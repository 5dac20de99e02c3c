/*
 * Replay reloads the SampleScene scene, and PlayerController.Start then sets the time scale back
 * to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayAgain : MonoBehaviour
{
    public void Replay()
    {
       
        SceneManager.LoadScene("SampleScene");

    }
}
