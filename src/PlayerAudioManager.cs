/*
 * Plays looping background music at start, a looping walk sound while the object's position
 * changes between frames, and a fire sound on each Fire1 press. Each sound has its own
 * AudioSource. The isWalking flag records whether the walk loop was started, so play and stop are
 * requested only when movement starts or stops, not every frame.
 */
using UnityEngine;

public class PlayerAudioManager : MonoBehaviour
{
    [SerializeField]
    private AudioClip backgroundMusic; 
    [SerializeField]
    private AudioClip walkSound;
    [SerializeField]
    private AudioClip fireSound; 

    [SerializeField]
    private AudioSource musicSource; 
    [SerializeField]
    private AudioSource walkSource;
    [SerializeField]
    private AudioSource fireSource; 

    private bool isWalking = false;
    private Vector3 lastPosition;

    void Start()
    {
        PlayBackgroundMusic();
        lastPosition = transform.position; 
    }

    void Update()
    {
        HandlePlayerWalkingSound();
        HandleFireSound();
    }

    void PlayBackgroundMusic()
    {
        if (backgroundMusic != null)
        {
            musicSource.clip = backgroundMusic;
            musicSource.loop = true; 
            musicSource.Play();
        }
    }

    void HandlePlayerWalkingSound()
    {
        // Walking is detected by comparing against last frame's position, so any change at all,
        // including one caused by physics pushes, counts as walking.
        if (transform.position != lastPosition)
        {
            if (!isWalking)
            {
                PlayWalkingSound();
                isWalking = true;
            }
        }
        else
        {
            if (isWalking)
            {
                StopWalkingSound();
                isWalking = false;
            }
        }
        // This is stored after the comparison so that the next frame compares against this frame's
        // position.
        lastPosition = transform.position;
    }

    void PlayWalkingSound()
    {
        // The isPlaying check keeps an already running loop from restarting at its beginning.
        if (walkSound != null && !walkSource.isPlaying)
        {
            walkSource.clip = walkSound;
            walkSource.loop = true; 
            walkSource.Play();
        }
    }

    void StopWalkingSound()
    {
        if (walkSource.isPlaying)
        {
            walkSource.Stop();
        }
    }

    void HandleFireSound()
    {
        // This only reacts to Fire1; it does not check whether a shot was actually fired.
        if (Input.GetButtonDown("Fire1")) 
        {
            PlayFireSound();
        }
    }

    void PlayFireSound()
    {
        if (fireSound != null)
        {
            fireSource.clip = fireSound;
            // Play restarts the source from the start of the clip, so a quick second press cuts
            // off the previous shot rather than overlapping it.
            fireSource.Play();
        }
    }
}
