using UnityEngine;

public class AudioController : MonoBehaviour
{
    [SerializeField] private AudioClip ButtonClick;
    private AudioSource SceneAudio;

    // Start is called before the first frame update
    void Start()
    {
        SceneAudio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PlayButtonClick()
    {
        // PlayOneShot layers the click at full volume over anything the source is already playing.
        SceneAudio.PlayOneShot(ButtonClick, 1);
    }
}
