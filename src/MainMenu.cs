/*
 * Handlers for menu buttons. StartGame loads the scene named SampleScene, and the switch methods
 * choose which of two Cinemachine virtual cameras is active, with MainSwitch turning both off.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Cinemachine;

public class MainMenu : MonoBehaviour
{

    public CinemachineVirtualCamera EndlessMode;
    public CinemachineVirtualCamera WaveMode;

    public void StartGame()
    {
        SceneManager.LoadScene("SampleScene");
        // LoadScene completes on a later frame, so this camera change still applies to an object
        // in the current scene.
        EndlessMode.gameObject.SetActive(true);
    }
    public void SwitchEndless()
    {
        Debug.Log("SWitch");
        WaveMode.gameObject.SetActive(false);
        EndlessMode.gameObject.SetActive(true);
    }
    public void SwitchWave()
    {
        WaveMode.gameObject.SetActive(true);
        EndlessMode.gameObject.SetActive(false);
    }
    public void MainSwitch()
    {
        WaveMode.gameObject.SetActive(false);
        EndlessMode.gameObject.SetActive(false);
    }

    
}
