/*
 * Raises the music volume over about three seconds after the scene starts and lowers it over one
 * second once fadeOut is called. Both ramps step the shared time field each frame, and the first
 * ramp resets time to 0 when it finishes, so the second starts from 0.
 */
using UnityEngine;

public class BGMManager : SingletonMono<BGMManager>
{
    private bool isInited;
    private bool beginFadeOut;
    private AudioSource audiosource;
    private float time;

    void Start()
    {
        audiosource = GetComponent<AudioSource>();
        audiosource.volume = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isInited)
        {
            if (time > 3)
            {
                isInited = true;
                time = 0;
                return;
            }
            else
            {
                time += Time.deltaTime;
                audiosource.volume = time;
            }
        }

        if (beginFadeOut)
        {
            if (time > 1)
            {
                beginFadeOut = false;
                time = 0;
                return;
            }
            else
            {
                time += Time.deltaTime;
                // Volume falls from 1 toward 0 as time goes from 0 to 1.
                audiosource.volume = 1 - time;
            }
        }
    }

    public void fadeOut()
    {
        beginFadeOut = true;
    }
}
