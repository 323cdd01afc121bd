/*
 * Plays a clip whenever the Button on this object is clicked. It uses the shared AudioSource on an
 * object named buttonsound when the scene has one, and otherwise adds its own new source.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClickSound : MonoBehaviour
{
    public AudioClip sound;
    Button button
    {
        get { return GetComponent<Button>(); }
    }

    AudioSource audioSource;

    void Start()
    {
        if (GameObject.Find("buttonsound"))
        {
            audioSource = GameObject.Find("buttonsound").GetComponent<AudioSource>();
        }
        else
        {
            audioSource = gameObject.AddComponent<AudioSource>();
            audioSource.clip = sound;
            audioSource.playOnAwake = false;
        }
        button.onClick.AddListener(() => { PlaySound(); });
    }

    void PlaySound()
    {
        audioSource.PlayOneShot(sound);
    }
}
