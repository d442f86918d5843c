/*
 * Runs a main menu: ReceiveButtonInput takes a button's name and loads the play scene, quits,
 * shows the About or Options panel, or changes resolution, quality and volumes. Showing a panel
 * starts a half-second slide that Update eases each frame from positions Start recorded, and
 * volume changes refresh the displayed numbers.
 */
using UnityEngine;

public class UIManager:MonoBehaviour
{
    public Transform title;
    public Transform about;
    public Transform options;
    public Vector3 titleTarget;
    private Vector3 titleOriginalPos;
    private Vector3 aboutOriginalPos;
    private Vector3 aboutTextTarget = new Vector3 (-8.7f, 6.67f, 0.0f);
    public TextMesh musicValue;
    public TextMesh sfxValue;

    private float titlePercent;
    private int titleDir;
    private bool fullScreen;

    void Start()
    {
        Screen.lockCursor = false;
        // Origins for the Lerp in Update are captured once here; the title uses world position and
        // the about text local position, matching how each is moved.
        titleOriginalPos = title.position;
        aboutOriginalPos = about.localPosition;
        SetAudioValues ();
    }

    void SetAudioValues()
    {
        // Shown as the stored volume times ten, e.g. a volume of 0.5 displays as "5".
        musicValue.text = (GameAudio.GetMusicVol() * 10) + "";
        sfxValue.text = GameAudio.GetSfxVol() * 10 + "";
    }

    void Update()
    {
        //update UI transitions
        titlePercent += Time.deltaTime*titleDir*2;
        // titleDir is 0 until About or Options sets it to 1, so at 2 per second the slide finishes
        // in half a second; Clamp01 keeps the fraction in 0..1.
        titlePercent = Mathf.Clamp01 (titlePercent);
        about.localPosition = Vector3.Lerp (aboutOriginalPos, aboutTextTarget, titlePercent);
        title.position = Vector3.Lerp (titleOriginalPos, titleTarget, titlePercent);

        // The menu's own AudioSource follows the music volume every frame, so changes are heard at
        // once.
        audio.volume = GameAudio.GetMusicVol ();
    }

    public void ReceiveButtonInput(string input)
    {
        switch (input) {

        //buttons on main menu
        case "Play":
                Application.LoadLevel("Shopping");
                break;
        case "About":
                titleDir = 1;
                about.gameObject.SetActive(true);
                options.gameObject.SetActive(false);
                break;
        case "Options":
                titleDir = 1;
                about.gameObject.SetActive(false);
                options.gameObject.SetActive(true);
                break;
        case "Quit":
                Application.Quit();
                break;

        //dynamic resolution control
        case "960x540":
                Screen.SetResolution(960, 540, fullScreen);
                break;
        case "1280x720":
                Screen.SetResolution(1280, 720, fullScreen);
                break;
        case "1920x1080":
                Screen.SetResolution(1920, 1080, fullScreen);
                break;
        case "fullscreen":
                // Flips only the mode and keeps the current size; the resolution buttons reuse
                // this flag, which starts false (windowed).
                fullScreen = !fullScreen;
                Screen.SetResolution(Screen.width, Screen.height, fullScreen);
                break;
        
        //graphics/quality control
        case "Quality 1":
                // Button labels are one-based while quality levels are zero-based indices.
                QualitySettings.SetQualityLevel(0);
                break;
        case "Quality 2":
                QualitySettings.SetQualityLevel(1);
                break;
        case "Quality 3":
                QualitySettings.SetQualityLevel(2);
                break;
        case "Quality 4":
                QualitySettings.SetQualityLevel(3);
                break;

        //volume control
        case "music minus":
                GameAudio.SetMusicVol(-1);
                SetAudioValues();
                break;
        case "music plus":
                GameAudio.SetMusicVol(1);
                SetAudioValues();
                break;
        case "sfx minus":
                GameAudio.SetSfxVol(-1);
                SetAudioValues();
                break;
        case "sfx plus":
                GameAudio.SetSfxVol(1);
                SetAudioValues();
                break;
        }
    }
}
