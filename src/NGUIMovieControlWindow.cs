/*
 * Plays a movie texture and its audio on a full-screen UITexture, with a background sprite kept
 * 200 pixels larger than the screen on each axis. InitAwake must run first. It wires up the
 * texture, the audio source and the background, hides the window, and then calls Play, which
 * reopens the window when there is a movie to show. While the movie plays, Update rescales when
 * the screen size changes and adds up elapsed time. Once that time reaches the movie's duration,
 * it stops playback, sends eventFunction to eventObj, destroys the object named "MovieRoot" and
 * drops every reference.
 */
using UnityEngine;

public class NGUIMovieControlWindow : MonoBehaviour {

    private MovieTexture movieTextrue;
    private AudioSource audioSource;

    private UITexture texture;

    [HideInInspector]
    public GameObject eventObj;
    [HideInInspector]
    public string eventFunction;

    private Vector2 currScreenWH;
    private UISprite bgSp;
    /// <summary>
    /// Starting at 1 rather than 0 makes the end condition in Update fire about one second early.
    /// For example, a 10 second movie is finished after roughly 9 seconds of play.
    /// </summary>
    private float ftimeNow = 1;

    public void InitAwake(MovieTexture movieObj) {
        movieTextrue = movieObj;
        // The background sprite is a sibling named "HeiSeSprite" under the parent, not a child of
        // this window.
        bgSp = transform.parent.Find("HeiSeSprite").GetComponent<UISprite>();

        if (movieTextrue != null)
            movieTextrue.loop = false;
        transform.localPosition = Vector3.zero;
        audioSource = transform.Find("Texture").GetComponent<AudioSource>();
        if (movieObj != null)
            audioSource.audio.clip = movieObj.audioClip;

        texture = transform.Find("Texture").GetComponent<UITexture>();
        texture.mainTexture = movieObj;

        // Play calls Open only when a movie is set and not already playing, so with a null movie
        // the window stays hidden.
        Close();

        Play();
    }

    public void Close() {
        gameObject.SetActive(false);
    }

    public void Open() {
        gameObject.SetActive(true);
    }

    void Update() {
        if (movieTextrue == null || movieTextrue.isPlaying == false)
            return;

        // currScreenWH caches the last applied size, so the rescale runs only on the first frame
        // after a resolution change.
        if (currScreenWH.x != Screen.width || currScreenWH.y != Screen.height) {
            texture.transform.localScale = new Vector3(Screen.width, Screen.height, 1f);
            currScreenWH = new Vector2(Screen.width, Screen.height);

            bgSp.transform.localScale = new Vector3(Screen.width + 200, Screen.height + 200, 1);
        }

        // Time is only added on frames where the movie is playing, because the early return above
        // skips paused or stopped frames.
        ftimeNow += 1 * Time.deltaTime;
        if (ftimeNow >= (movieTextrue.duration)) {
            audioSource.audio.Stop();
            movieTextrue.Stop();

            if (eventObj != null && !System.String.IsNullOrEmpty(eventFunction)) {
                eventObj.SendMessage(eventFunction, SendMessageOptions.DontRequireReceiver);
            }

            // Nulling movieTextrue afterwards makes every later Update return at its first check.
            Destroy(GameObject.Find("MovieRoot"));
            movieTextrue = null;
            audioSource = null;
            texture = null;
            bgSp = null;
        }
    }

    public void Play() {
        if (movieTextrue == null || movieTextrue.isPlaying)
            return;

        Open();

        texture.transform.localScale = new Vector3(Screen.width, Screen.height, 1f);
        currScreenWH = new Vector2(Screen.width, Screen.height);

        bgSp.transform.localScale = new Vector3(Screen.width + 200, Screen.height + 200, 1);

        audioSource.audio.Play();
        movieTextrue.Play();
    }

    public void Pause() {
        if (movieTextrue.isPlaying == false)
            return;

        audioSource.audio.Pause();
        movieTextrue.Pause();
    }

    public void Stop() {
        if (movieTextrue.isPlaying == false)
            return;

        audioSource.audio.Stop();
        movieTextrue.Stop();
    }
}
