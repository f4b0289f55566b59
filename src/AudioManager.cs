/*
 * Starts four audio sources together from time zero, with only Layer1 audible at half volume, then
 * raises the volume of one chosen source every frame. Other classes reach the single copy through
 * the static Instance, and a second copy destroys its own GameObject. SetStage picks which source
 * rises next, and sources raised earlier keep their volume, so the layers add up.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance { get; private set; }

    public AudioSource Layer1, Layer2, Layer3, Boss;

    private AudioSource _currentSource;
    private int _stage = 1;

    private void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
    }

    private void Start()
    {
        ResetAll();
        _currentSource = Layer1;
    }

    private void Update()
    {
        IncreaseIntensity(Time.deltaTime);
    }

    private void IncreaseIntensity(float value)
    {
        // Adds the frame's seconds to the volume, so a source at 0 reaches 1 in about one second,
        // and Layer1 goes from 0.5 to 1 in about half a second.
        if (_currentSource.volume <= 1)
        {
            _currentSource.volume += value;
        }
    }

    public void ResetAll()
    {
        Layer1.time = 0;
        Layer1.Play();
        Layer1.volume = 0.5f;

        Layer2.time = 0;
        Layer2.Play();
        Layer2.volume = 0;

        Layer3.time = 0;
        Layer3.Play();
        Layer3.volume = 0;

        Boss.time = 0;
        Boss.Play();
        Boss.volume = 0;

    }

    public void SetStage(int stage)
    {
        // Only 2, 3 and 4 pick a new source; any other stage keeps the current one rising.
        switch (stage)
        {
            case 2:
                _currentSource = Layer2;
                break;
            case 3:
                _currentSource = Layer3;
                break;
            case 4:
                _currentSource = Boss;
                break;
        }
        _stage++;
    }
}
