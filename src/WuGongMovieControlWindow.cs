/*
 * Plays a looping movie on a UI texture for a martial-art id, with its audio track when
 * isPlayAudio is set. InitAwake loads every MovieTexture under one resources folder and hides the
 * window. Display stops any playing movie and picks the clip whose asset name parses to the given
 * id, falling back to the first loaded clip. Play then puts that clip on the texture, opens the
 * window and starts playback.
 */
using UnityEngine;
/// <summary>
/// 武功激活视频控制器
/// 
/// </summary>
public class WuGongMovieControlWindow : MonoBehaviour
{
    private MovieTexture movieTextrue;
    private AudioSource audioSource;

    private UITexture texture;

    private float ftimeNow = 1;

    private Object[] movies;

    /// <summary>
    /// When false, Play, Pause and Stop leave the audio source alone, so the movie plays silently.
    /// </summary>
    public bool isPlayAudio = false;

    public void InitAwake()
    {
        movies = Resources.LoadAll("UIResource/WuGongMovies", typeof(MovieTexture));
        transform.localPosition = Vector3.zero;
        audioSource = transform.Find("Texture").GetComponent<AudioSource>();
        texture = transform.Find("Texture").GetComponent<UITexture>();
        // Hides the window at start. Stop returns at once here, because no movie has been chosen
        // yet.
        Close();
    }

    public void Close()
    {
		Stop();
        gameObject.SetActive(false);
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Display(int wgID)
    {
        if (movies == null || movies.Length < 1)
        {
            return;
        }

        // Stops the current clip before switching, so that Play, which skips a clip that is
        // already playing, starts the newly chosen one.
        Stop();

        movieTextrue = (MovieTexture)movies[0];
        foreach (Object obj in movies)
        {
            if (obj == null)
            {
                continue;
            }
            // Every loaded asset name must be an integer, or int.Parse throws. If several names
            // match, the last one wins.
            if (int.Parse(obj.name) == wgID)
            {
                movieTextrue = (MovieTexture)obj;
            }
        }

        if (movieTextrue != null)
        {
            Play();
        }
    }

    private void Update()
    {
        if (movieTextrue == null || !movieTextrue.isPlaying)
        {
            // 视频已经播放完了
            return;
        }

        ftimeNow += 1 * Time.deltaTime;
        if (ftimeNow >= movieTextrue.duration)
        {
        }
    }

    private void Play()
    {
        // Returns if the clip is already playing, so a second Play does not restart it.
        if ((movieTextrue == null) || movieTextrue.isPlaying)
        {
            return;
        }
        // Looping means the clip keeps playing until Stop or Close.
        movieTextrue.loop = true;
        if (isPlayAudio)
        {
            audioSource.audio.clip = movieTextrue.audioClip;
        }
        texture.mainTexture = movieTextrue;

        Open();
        // 设置视频显示大小
        texture.transform.localScale = new Vector3(texture.transform.localScale.x, texture.transform.localScale.y, 1);
        if (isPlayAudio)
        {
            audioSource.audio.Play();
        }
        movieTextrue.Play();
    }

    private void Pause()
    {
        if (!movieTextrue.isPlaying)
        {
            return;
        }

        if (isPlayAudio)
        {
            audioSource.audio.Pause();
        }
        movieTextrue.Pause();
    }

    private void Stop()
    {
        if ((movieTextrue == null) || (!movieTextrue.isPlaying))
        {
            return;
        }

        if (isPlayAudio)
        {
            audioSource.audio.Stop();
        }
        movieTextrue.Stop();
    }


}
