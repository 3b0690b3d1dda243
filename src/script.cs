/*
 * Runs a one-screen Unity game in which the player's heading is turned by left and right inputs
 * while a star slides along a three-sided track, and the run ends once the player's position
 * strays from every point of the trail the star leaves behind. Start fits the camera and panels to
 * the screen, restores the stored difficulty and fills in the high-score labels. Menu buttons call
 * playclicked, the difficulty methods and the held-flag setters. FixedUpdate does all per-step
 * work: moving the star, turning and advancing the player, scrolling the grid, recording the
 * trail, testing for loss and saving per-difficulty high scores in PlayerPrefs. The speed field,
 * set only by the difficulty methods, sets the star's pace, the trail length and which high-score
 * key a finished run is saved under.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class script : MonoBehaviour {
    /// <summary>
    /// Set by leftpressed and cleared by leftreleased; while true, every playing step turns the
    /// arrow by +4 degrees about z.
    /// </summary>
    private bool leftheld = false;
    private bool rightheld = false;
    /// <summary>
    /// Its material colour is rewritten every playing step, with the alpha taken from
    /// starlighttransperency.
    /// </summary>
    public GameObject starlight;
    public GameObject grid;
    public GameObject star;
    public GameObject arrow;
    /// <summary>
    /// Hidden in Start and on loss and shown by playclicked, so it is visible only during a run.
    /// </summary>
    public GameObject magi;
    public Camera maincamera;
    public Text scoretext;
    public GameObject menu;
    public GameObject mobilepanel;
    /// <summary>
    /// Chooses which branch FixedUpdate runs: the game step when true, the idle grid scroll and
    /// label jitter when false.
    /// </summary>
    bool playing = false;
    public Text youlosescore;
    public Text highscore;
    public GameObject youlosepanel;
    /// <summary>
    /// Resting position of the high-score label, read once in Start; the idle branch jitters the
    /// label around this point.
    /// </summary>
    float defaulthighscoreX;
    float defaulthighscoreY;

    /// <summary>
    /// Length of the star's countdown between track steps, and also the difficulty code: 5, 3, 1 or
    /// 0, lower meaning faster. It also lengthens the trail cap and selects the high-score key.
    /// </summary>
    private int speed = 5;
    /// <summary>
    /// Alpha value that climbs and falls in steps of 0.00005 while playing; sldirection records
    /// which way it is going.
    /// </summary>
    private float starlighttransperency = 0;
    /// <summary>
    /// Parallel to starYs: entry i of both is one trail point in the player's coordinate frame, and
    /// the two are always added and removed together.
    /// </summary>
    private List<float> starXs = new List<float>();
    private List<float> starYs = new List<float>();
    private bool sldirection = true;
    /// <summary>
    /// Index on the star's track, 0 to 248; 124 places the star at (8.1, 0), halfway down the right
    /// edge.
    /// </summary>
    private int stardestination = 124;
    /// <summary>
    /// Index the star occupies; it moves one step toward stardestination whenever
    /// framestillnextmove reaches 0.
    /// </summary>
    private int currentstarposition = 124;
    /// <summary>
    /// Counts down from speed to 0; each value in between gives the star a fractional offset toward
    /// its next index, so motion looks smooth.
    /// </summary>
    private int framestillnextmove = 5;
    /// <summary>
    /// Heading in degrees, used as an index into directionX and directionY; 270 gives (10, 0),
    /// straight along +x.
    /// </summary>
    private int arrowrotation = 270;
    /// <summary>
    /// Player position, starting at (0, 0) each run and advanced by the heading tables; trail
    /// points are stored in this same frame.
    /// </summary>
    private float x = 0;
    private float y = 0;
    /// <summary>
    /// Scroll offset of the grid, advanced with the player but wrapped back into -16 to 16 so it
    /// stays bounded.
    /// </summary>
    private float gridx = 0;
    private float gridy = 0;
    /// <summary>
    /// Per-degree step table read at arrowrotation: index 0 gives 0, 90 gives -10, 180 gives 0, 270
    /// gives 10.
    /// </summary>
    private float[] directionX = new float[] { 0f, -0.17452407f, -0.34899497f, -0.52335954f, -0.6975647f, -0.8715574f, -1.0452846f, -1.2186934f, -1.391731f, -1.5643446f, -1.7364818f, -1.90809f, -2.0791168f, -2.2495105f, -2.419219f, -2.5881906f, -2.7563736f, -2.923717f, -3.09017f, -3.2556815f, -3.4202015f, -3.5836794f, -3.7460659f, -3.9073112f, -4.0673666f, -4.2261825f, -4.3837113f, -4.539905f, -4.6947155f, -4.8480964f, -5f, -5.1503806f, -5.2991924f, -5.44639f, -5.591929f, -5.7357645f, -5.8778524f, -6.0181503f, -6.156615f, -6.293204f, -6.427876f, -6.5605903f, -6.691306f, -6.8199835f, -6.9465837f, -7.071068f, -7.193398f, -7.313537f, -7.4314485f, -7.547096f, -7.6604443f, -7.7714596f, -7.8801074f, -7.9863553f, -8.09017f, -8.191521f, -8.290376f, -8.386705f, -8.480481f, -8.571673f, -8.6602545f, -8.746197f, -8.829476f, -8.910066f, -8.987941f, -9.063078f, -9.135454f, -9.205049f, -9.271838f, -9.335804f, -9.396926f, -9.455186f, -9.510565f, -9.563047f, -9.612617f, -9.659258f, -9.702957f, -9.743701f, -9.781476f, -9.816272f, -9.848078f, -9.8768835f, -9.90268f, -9.925462f, -9.945219f, -9.961947f, -9.97564f, -9.986296f, -9.993908f, -9.998477f, -10f, -9.998477f, -9.993908f, -9.986296f, -9.97564f, -9.961947f, -9.945219f, -9.925462f, -9.90268f, -9.8768835f, -9.848078f, -9.816272f, -9.781476f, -9.743701f, -9.702957f, -9.659258f, -9.612617f, -9.563047f, -9.510565f, -9.455186f, -9.396926f, -9.335804f, -9.271838f, -9.205049f, -9.135454f, -9.063078f, -8.987941f, -8.910066f, -8.829476f, -8.746197f, -8.6602545f, -8.571673f, -8.480481f, -8.386705f, -8.290376f, -8.191521f, -8.09017f, -7.9863553f, -7.8801074f, -7.7714596f, -7.6604443f, -7.547096f, -7.4314485f, -7.313537f, -7.193398f, -7.071068f, -6.9465837f, -6.8199835f, -6.691306f, -6.5605903f, -6.427876f, -6.293204f, -6.156615f, -6.0181503f, -5.8778524f, -5.7357645f, -5.591929f, -5.44639f, -5.2991924f, -5.1503806f, -5f, -4.8480964f, -4.6947155f, -4.539905f, -4.3837113f, -4.2261825f, -4.0673666f, -3.9073112f, -3.7460659f, -3.5836794f, -3.4202015f, -3.2556815f, -3.09017f, -2.923717f, -2.7563736f, -2.5881906f, -2.419219f, -2.2495105f, -2.0791168f, -1.90809f, -1.7364818f, -1.5643446f, -1.391731f, -1.2186934f, -1.0452846f, -0.8715574f, -0.6975647f, -0.52335954f, -0.34899497f, -0.17452407f, 0f, 0.17452407f, 0.34899497f, 0.52335954f, 0.6975647f, 0.8715574f, 1.0452846f, 1.2186934f, 1.391731f, 1.5643446f, 1.7364818f, 1.90809f, 2.0791168f, 2.2495105f, 2.419219f, 2.5881906f, 2.7563736f, 2.923717f, 3.09017f, 3.2556815f, 3.4202015f, 3.5836794f, 3.7460659f, 3.9073112f, 4.0673666f, 4.2261825f, 4.3837113f, 4.539905f, 4.6947155f, 4.8480964f, 5f, 5.1503806f, 5.2991924f, 5.44639f, 5.591929f, 5.7357645f, 5.8778524f, 6.0181503f, 6.156615f, 6.293204f, 6.427876f, 6.5605903f, 6.691306f, 6.8199835f, 6.9465837f, 7.071068f, 7.193398f, 7.313537f, 7.4314485f, 7.547096f, 7.6604443f, 7.7714596f, 7.8801074f, 7.9863553f, 8.09017f, 8.191521f, 8.290376f, 8.386705f, 8.480481f, 8.571673f, 8.6602545f, 8.746197f, 8.829476f, 8.910066f, 8.987941f, 9.063078f, 9.135454f, 9.205049f, 9.271838f, 9.335804f, 9.396926f, 9.455186f, 9.510565f, 9.563047f, 9.612617f, 9.659258f, 9.702957f, 9.743701f, 9.781476f, 9.816272f, 9.848078f, 9.8768835f, 9.90268f, 9.925462f, 9.945219f, 9.961947f, 9.97564f, 9.986296f, 9.993908f, 9.998477f, 10f, 9.998477f, 9.993908f, 9.986296f, 9.97564f, 9.961947f, 9.945219f, 9.925462f, 9.90268f, 9.8768835f, 9.848078f, 9.816272f, 9.781476f, 9.743701f, 9.702957f, 9.659258f, 9.612617f, 9.563047f, 9.510565f, 9.455186f, 9.396926f, 9.335804f, 9.271838f, 9.205049f, 9.135454f, 9.063078f, 8.987941f, 8.910066f, 8.829476f, 8.746197f, 8.6602545f, 8.571673f, 8.480481f, 8.386705f, 8.290376f, 8.191521f, 8.09017f, 7.9863553f, 7.8801074f, 7.7714596f, 7.6604443f, 7.547096f, 7.4314485f, 7.313537f, 7.193398f, 7.071068f, 6.9465837f, 6.8199835f, 6.691306f, 6.5605903f, 6.427876f, 6.293204f, 6.156615f, 6.0181503f, 5.8778524f, 5.7357645f, 5.591929f, 5.44639f, 5.2991924f, 5.1503806f, 5f, 4.8480964f, 4.6947155f, 4.539905f, 4.3837113f, 4.2261825f, 4.0673666f, 3.9073112f, 3.7460659f, 3.5836794f, 3.4202015f, 3.2556815f, 3.09017f, 2.923717f, 2.7563736f, 2.5881906f, 2.419219f, 2.2495105f, 2.0791168f, 1.90809f, 1.7364818f, 1.5643446f, 1.391731f, 1.2186934f, 1.0452846f, 0.8715574f, 0.6975647f, 0.52335954f, 0.34899497f, 0.17452407f, 0f };
    /// <summary>
    /// Companion of directionX: index 0 gives 10, 90 gives 0, 180 gives -10, 270 gives 0, so each
    /// pair is a vector of length 10.
    /// </summary>
    private float[] directionY = new float[] { 10f, 9.998477f, 9.993908f, 9.986296f, 9.97564f, 9.961947f, 9.945219f, 9.925462f, 9.90268f, 9.8768835f, 9.848078f, 9.816272f, 9.781476f, 9.743701f, 9.702957f, 9.659258f, 9.612617f, 9.563047f, 9.510565f, 9.455186f, 9.396926f, 9.335804f, 9.271838f, 9.205049f, 9.135454f, 9.063078f, 8.987941f, 8.910066f, 8.829476f, 8.746197f, 8.6602545f, 8.571673f, 8.480481f, 8.386705f, 8.290376f, 8.191521f, 8.09017f, 7.9863553f, 7.8801074f, 7.7714596f, 7.6604443f, 7.547096f, 7.4314485f, 7.313537f, 7.193398f, 7.071068f, 6.9465837f, 6.8199835f, 6.691306f, 6.5605903f, 6.427876f, 6.293204f, 6.156615f, 6.0181503f, 5.8778524f, 5.7357645f, 5.591929f, 5.44639f, 5.2991924f, 5.1503806f, 5f, 4.8480964f, 4.6947155f, 4.539905f, 4.3837113f, 4.2261825f, 4.0673666f, 3.9073112f, 3.7460659f, 3.5836794f, 3.4202015f, 3.2556815f, 3.09017f, 2.923717f, 2.7563736f, 2.5881906f, 2.419219f, 2.2495105f, 2.0791168f, 1.90809f, 1.7364818f, 1.5643446f, 1.391731f, 1.2186934f, 1.0452846f, 0.8715574f, 0.6975647f, 0.52335954f, 0.34899497f, 0.17452407f, 0f, -0.17452407f, -0.34899497f, -0.52335954f, -0.6975647f, -0.8715574f, -1.0452846f, -1.2186934f, -1.391731f, -1.5643446f, -1.7364818f, -1.90809f, -2.0791168f, -2.2495105f, -2.419219f, -2.5881906f, -2.7563736f, -2.923717f, -3.09017f, -3.2556815f, -3.4202015f, -3.5836794f, -3.7460659f, -3.9073112f, -4.0673666f, -4.2261825f, -4.3837113f, -4.539905f, -4.6947155f, -4.8480964f, -5f, -5.1503806f, -5.2991924f, -5.44639f, -5.591929f, -5.7357645f, -5.8778524f, -6.0181503f, -6.156615f, -6.293204f, -6.427876f, -6.5605903f, -6.691306f, -6.8199835f, -6.9465837f, -7.071068f, -7.193398f, -7.313537f, -7.4314485f, -7.547096f, -7.6604443f, -7.7714596f, -7.8801074f, -7.9863553f, -8.09017f, -8.191521f, -8.290376f, -8.386705f, -8.480481f, -8.571673f, -8.6602545f, -8.746197f, -8.829476f, -8.910066f, -8.987941f, -9.063078f, -9.135454f, -9.205049f, -9.271838f, -9.335804f, -9.396926f, -9.455186f, -9.510565f, -9.563047f, -9.612617f, -9.659258f, -9.702957f, -9.743701f, -9.781476f, -9.816272f, -9.848078f, -9.8768835f, -9.90268f, -9.925462f, -9.945219f, -9.961947f, -9.97564f, -9.986296f, -9.993908f, -9.998477f, -10f, -9.998477f, -9.993908f, -9.986296f, -9.97564f, -9.961947f, -9.945219f, -9.925462f, -9.90268f, -9.8768835f, -9.848078f, -9.816272f, -9.781476f, -9.743701f, -9.702957f, -9.659258f, -9.612617f, -9.563047f, -9.510565f, -9.455186f, -9.396926f, -9.335804f, -9.271838f, -9.205049f, -9.135454f, -9.063078f, -8.987941f, -8.910066f, -8.829476f, -8.746197f, -8.6602545f, -8.571673f, -8.480481f, -8.386705f, -8.290376f, -8.191521f, -8.09017f, -7.9863553f, -7.8801074f, -7.7714596f, -7.6604443f, -7.547096f, -7.4314485f, -7.313537f, -7.193398f, -7.071068f, -6.9465837f, -6.8199835f, -6.691306f, -6.5605903f, -6.427876f, -6.293204f, -6.156615f, -6.0181503f, -5.8778524f, -5.7357645f, -5.591929f, -5.44639f, -5.2991924f, -5.1503806f, -5f, -4.8480964f, -4.6947155f, -4.539905f, -4.3837113f, -4.2261825f, -4.0673666f, -3.9073112f, -3.7460659f, -3.5836794f, -3.4202015f, -3.2556815f, -3.09017f, -2.923717f, -2.7563736f, -2.5881906f, -2.419219f, -2.2495105f, -2.0791168f, -1.90809f, -1.7364818f, -1.5643446f, -1.391731f, -1.2186934f, -1.0452846f, -0.8715574f, -0.6975647f, -0.52335954f, -0.34899497f, -0.17452407f, 0f, 0.17452407f, 0.34899497f, 0.52335954f, 0.6975647f, 0.8715574f, 1.0452846f, 1.2186934f, 1.391731f, 1.5643446f, 1.7364818f, 1.90809f, 2.0791168f, 2.2495105f, 2.419219f, 2.5881906f, 2.7563736f, 2.923717f, 3.09017f, 3.2556815f, 3.4202015f, 3.5836794f, 3.7460659f, 3.9073112f, 4.0673666f, 4.2261825f, 4.3837113f, 4.539905f, 4.6947155f, 4.8480964f, 5f, 5.1503806f, 5.2991924f, 5.44639f, 5.591929f, 5.7357645f, 5.8778524f, 6.0181503f, 6.156615f, 6.293204f, 6.427876f, 6.5605903f, 6.691306f, 6.8199835f, 6.9465837f, 7.071068f, 7.193398f, 7.313537f, 7.4314485f, 7.547096f, 7.6604443f, 7.7714596f, 7.8801074f, 7.9863553f, 8.09017f, 8.191521f, 8.290376f, 8.386705f, 8.480481f, 8.571673f, 8.6602545f, 8.746197f, 8.829476f, 8.910066f, 8.987941f, 9.063078f, 9.135454f, 9.205049f, 9.271838f, 9.335804f, 9.396926f, 9.455186f, 9.510565f, 9.563047f, 9.612617f, 9.659258f, 9.702957f, 9.743701f, 9.781476f, 9.816272f, 9.848078f, 9.8768835f, 9.90268f, 9.925462f, 9.945219f, 9.961947f, 9.97564f, 9.986296f, 9.993908f, 9.998477f, 10f };
    /// <summary>
    /// Counts playing steps survived; it rises by one every FixedUpdate of a run.
    /// </summary>
    private int score = 0;

    public GameObject easybutton;
    public Text easytext;
    public Text easyhs;
    public GameObject mediumbutton;
    public Text mediumtext;
    public Text mediumhs;
    public GameObject hardbutton;
    public Text hardtext;
    public Text hardhs;
    public GameObject veryhardbutton;
    public Text veryhardtext;
    public Text veryhardhs;

    // Use this for initialization
    void Start () {
        // Integer division compares aspect ratios: 1440x1080 gives 90 < 120, so size 6, then 90 <
        // 98 from the next test, so 7. 1920x1080 gives 120 < 120, false, leaving the scene's own
        // size.
        if (Screen.width / 16 < Screen.height / 9) {
            maincamera.orthographicSize = 6f;
        }
        if (Screen.width / 16 < Screen.height / 11)
        {
            maincamera.orthographicSize = 7f;
        }
        mobilepanel.SetActive(false);
        // Scales the touch panel with screen height; a 1080-pixel-high screen gives 1.62.
        mobilepanel.transform.localScale = new Vector3(Screen.height * 0.0015f, Screen.height * 0.0015f, mobilepanel.transform.localScale.z);
        // Shifts the panel by (scale - 1) * 332 + 30 on both axes to make room for the larger
        // size; at scale 1.62 that is 235.84. Start runs once, so the shift is never added twice.
        mobilepanel.transform.position = new Vector3(mobilepanel.transform.position.x + ((mobilepanel.transform.localScale.x - 1) * 332) + 30, mobilepanel.transform.position.y + ((mobilepanel.transform.localScale.y - 1) * 332) + 30, mobilepanel.transform.position.z);
        // Scales the menu with screen width, then caps it by height: 1920x1080 gives 1.632, above
        // the cap 1080 * 0.00085 * 1.7 = 1.5606, so 1.5606 is used.
        menu.transform.localScale = new Vector3(Screen.width*0.00085f, Screen.width * 0.00085f, menu.transform.localScale.z);
        if (menu.transform.localScale.y > Screen.height*0.00085f*1.7f)
        {
			menu.transform.localScale = new Vector3(Screen.height*0.00085f*1.7f, Screen.height * 0.00085f*1.7f, menu.transform.localScale.z);
        }
        // Same width-then-height-cap rule as the menu, with an extra 0.9 factor; 1920x1080 gives
        // 1.4688, capped to 1.40454.
        youlosepanel.transform.localScale = new Vector3(Screen.width * 0.00085f*0.9f, Screen.width * 0.00085f*0.9f, youlosepanel.transform.localScale.z);
        if (youlosepanel.transform.localScale.y > Screen.height * 0.00085f * 0.9f * 1.7f)
        {
            youlosepanel.transform.localScale = new Vector3(Screen.height * 0.00085f * 0.9f * 1.7f, Screen.height * 0.00085f * 0.9f*1.7f, youlosepanel.transform.localScale.z);
        }
        // Parks the star far off screen at x = 10000 until a run starts.
        star.transform.position = new Vector3(10000f, 0, star.transform.position.z);
        magi.SetActive(false);
        youlosepanel.SetActive(false);
        scoretext.text = "";
        // Captured before any jitter runs, so the idle animation always wobbles around the label's
        // scene position.
        defaulthighscoreX = highscore.gameObject.transform.position.x;
        defaulthighscoreY = highscore.gameObject.transform.position.y;
        // The stored value is the speed code itself. A stored value outside 5, 3, 1 and 0 matches
        // no case, leaving speed at its default 5 with no label bolded.
        if (PlayerPrefs.HasKey("ftsob-difficulty")) {
            switch (PlayerPrefs.GetInt("ftsob-difficulty")) {
                case (5):
                    easyselected();
                    break;
                case (3):
                    mediumselected();
                    break;
                case (1):
                    hardselected();
                    break;
                case (0):
                    veryhardselected();
                    break;
            }
        } else {
            // First launch with no stored key defaults to easy and stores it.
            easyselected();
        }
        // Fills the per-difficulty labels from any saved scores; labels with no saved key keep
        // their scene text.
        updatehighscores();
        
	}
	
	/// <summary>
	/// Runs the whole game at physics rate: while playing, one step of star motion, player turning
	/// and movement, trail upkeep and loss check; otherwise an idle animation for the menu.
	/// </summary>
	void FixedUpdate () {
        if(playing) {
            // Pulses the alpha: up by 0.00005 until above 0.001 (about 21 steps from 0), then down
            // until below -0.003 (about 81 more), then up again.
            if (sldirection) {
                starlighttransperency = starlighttransperency + 0.00005f;
                if(starlighttransperency > 0.001f) {
                    sldirection = false;
                }
            } else {
                starlighttransperency = starlighttransperency - 0.00005f;
                if(starlighttransperency < -0.003f) {
                    sldirection = true;
                }
            }
            starlight.GetComponent<Renderer>().material.color = new UnityEngine.Color(255, 255, 255, starlighttransperency);
            // Picks a new target only after the star has fully settled on the current one, where it
            // rests until the countdown runs out.
            // Random.Range with ints excludes the upper bound, so the target is 0 to 248.
            if (currentstarposition == stardestination && framestillnextmove == 0) {
                stardestination = Random.Range(0, 249);
            } else if (stardestination > currentstarposition) {
                if (framestillnextmove == 0) {
                    currentstarposition++;
                }
                // At speed 5 the countdown runs 5, 4, 3, 2, 1, giving offsets 0, 0.02, 0.04, 0.06,
                // 0.08; the next 0 steps the index and snaps to the exact spot 0.1 further on.
                // Speed 1 uses a fixed 0.05 so its single in-between frame lands halfway. At speed
                // 0 the countdown stays 0, so no offset is ever applied.
                float offsetstarx = 0;
                if (speed == 1) {
                    offsetstarx = 3f / 60f;
                } else {
                    offsetstarx = ((speed - framestillnextmove) / (speed * 10f));
                }
                // Indices 0 to 81 run along the top at y = 4.3 from x = 0 to 8.1. Indices 82 to
                // 167 run down the right edge at x = 8.1 from y = 4.2 to -4.3. Indices 168 to 248
                // run back along the bottom at y = -4.3 from x = 8.0 to 0. The offset is added,
                // subtracted or negated to match the direction of travel on each edge.
                if (currentstarposition < 82) {
                    if (framestillnextmove == 0) {
                        star.transform.position = new Vector3((currentstarposition / 10f), 4.3f, star.transform.position.z);
                    }
                    else {
                        star.transform.position = new Vector3((currentstarposition / 10f) + offsetstarx, 4.3f, star.transform.position.z);
                    }
                } else if (currentstarposition < 168) {
                    if (framestillnextmove == 0) {
                        star.transform.position = new Vector3(8.1f, 4.3f - (currentstarposition - 81f) / 10f, star.transform.position.z);
                    }
                    else {
                        star.transform.position = new Vector3(8.1f, 4.3f - (currentstarposition - 81f) / 10f - offsetstarx, star.transform.position.z);
                    }
                } else {
                    if (framestillnextmove == 0) {
                        star.transform.position = new Vector3(8.1f - (currentstarposition - 167f) / 10f, -4.3f, star.transform.position.z);
                    }
                    else {
                        star.transform.position = new Vector3(8.1f - (currentstarposition - 167f) / 10f - offsetstarx, -4.3f, star.transform.position.z);
                    }

                }
            } else if (stardestination < currentstarposition) {
                if (framestillnextmove == 0) {
                    currentstarposition--;
                }
                float offsetstarx = 0;
                // At the countdown's first frame the reverse offset is 1 / ((speed + 1) * 10), not
                // 0; at speed 5 the offsets run about 0.0167, 0.02, 0.04, 0.06, 0.08. At speed 1
                // this gives the same 0.05 as the forward case.
                if (framestillnextmove == speed) {
                    offsetstarx = 1f / ((speed+1) * 10f);
                }
                else {
                    offsetstarx = ((speed - framestillnextmove) / (speed * 10f));
                }
                if (currentstarposition < 82) {
                    if (framestillnextmove == 0) {
                        star.transform.position = new Vector3((currentstarposition / 10f), 4.3f, star.transform.position.z);
                    }
                    else {
                        star.transform.position = new Vector3((currentstarposition / 10f) - offsetstarx, 4.3f, star.transform.position.z);
                    }
                } else if (currentstarposition < 168) {
                    if (framestillnextmove == 0) {
                        star.transform.position = new Vector3(8.1f, 4.3f - (currentstarposition - 81f) / 10f, star.transform.position.z);
                    }
                    else {
                        star.transform.position = new Vector3(8.1f, 4.3f - (currentstarposition - 81f) / 10f + offsetstarx, star.transform.position.z);
                    }
                } else {
                    if (framestillnextmove == 0) {
                        star.transform.position = new Vector3(8.1f - (currentstarposition - 167f) / 10f, -4.3f, star.transform.position.z);
                    }
                    else {
                        star.transform.position = new Vector3(8.1f - (currentstarposition - 167f) / 10f + offsetstarx, -4.3f, star.transform.position.z);
                    }
                }
            }
            // Runs after the star code, so a frame that steps the index restarts the count at
            // speed and the next frame shows offset 0.
            if (framestillnextmove == 0) {
                framestillnextmove = speed;
            } else {
                framestillnextmove--;
            }
            // Both flags held cancel out: +4 then -4 in the same step.
            if (leftheld) {
                arrow.transform.Rotate(0, 0, 4);
                arrowrotation = arrowrotation + 4;
                // Starting at 270 and moving in steps of 4, the heading only takes values 2 more
                // than a multiple of 4, so wrapping keeps it within 2 to 358 and inside the
                // tables.
                if (arrowrotation > 360) {
                    arrowrotation = arrowrotation - 360;
                }
            }
            if (rightheld) {
                arrow.transform.Rotate(0, 0, -4);
                arrowrotation = arrowrotation - 4;
                if (arrowrotation < 0) {
                    arrowrotation = 360 + arrowrotation;
                }
            }
            Debug.Log(x + " " + y + " " + starXs.Count);
            // Each step moves the player by a tenth of a unit per 20 table units: heading 270 adds
            // 10 / 200 = 0.05 to x. The grid offset moves by the same amount so the two stay in
            // step.
            x = x + (directionX[arrowrotation] / 200f);
            gridx = gridx + (directionX[arrowrotation] / 200f);
            y = y + (directionY[arrowrotation] / 200f);
            gridy = gridy + (directionY[arrowrotation] / 200f);
            // Each wrap changes the offset by exactly 16.
            if (gridx > 16) {
                gridx = gridx - 16;
            } if (gridx < -16) {
                gridx = gridx + 16;
            } if (gridy > 16) {
                gridy = gridy - 16;
            } if (gridy < -16) {
                gridy = gridy + 16;
            }
            // The grid is drawn at the negated offset, so it slides opposite to the player's
            // motion.
            grid.transform.position = new Vector3(gridx*-1f, gridy*-1f, grid.transform.position.z);
            // Records the star's on-screen position shifted by the player's position, so the point
            // stays fixed in the player's frame as the player later moves away from it.
            starXs.Add(x + star.transform.position.x);
            starYs.Add(y + star.transform.position.y);
            // Cap is 240 + (5 - speed) * 30: 240 on easy, 300 medium, 360 hard, 390 very hard. One
            // point is added per step, so removing the oldest once past the cap holds the list at
            // cap + 1.
            if(starXs.Count > 240 + ((5 - speed) * 30)) {
                starXs.RemoveAt(0);
                starYs.RemoveAt(0);
            }
            // Survival needs at least one trail point within 1.3 of the player on both axes, a
            // square box, not a circle. Player (2, 0) against point (0.8, 0): dx = -1.2, inside.
            // Every point is checked, with no early exit.
            int i = 0;
            bool ded = true;
            foreach(float number in starXs) {
                if (starXs[i] - x > -1.3f && starXs[i] - x < 1.3f && starYs[i] - y > -1.3f && starYs[i] - y < 1.3f) {
                    ded = false;
                }
                i = i + 1;
            }
            // Counted before the loss test, so the step that ends the run still scores.
            score++;
            scoretext.text = "Score: " + score.ToString();
            // End of run: freezes play, shows the loss panel with the final score, hides the star
            // and in-game controls, then saves a high score for the current difficulty.
            if (ded == true) {
                playing = false;
                youlosepanel.SetActive(true);
                youlosescore.text = "Score: " + score.ToString();
                star.transform.position = new Vector3(10000f, 0, star.transform.position.z);
                magi.SetActive(false);
                scoretext.text = "";
                mobilepanel.SetActive(false);
                bool newhighscore = false; 
                // speed picks the key: 5 easy, 3 medium, 1 hard, 0 very hard. A score only
                // replaces a saved one when strictly greater; a tie is not new. A missing key
                // means any score becomes the first high score.
                switch (speed) {
                    case (5):
                        if (PlayerPrefs.HasKey("ftsob-easy-hs")) {
                            if (score > PlayerPrefs.GetInt("ftsob-easy-hs")) {
                                newhighscore = true;
                                PlayerPrefs.SetInt("ftsob-easy-hs", score);
                                updatehighscores();
                            }
                        } else {
                            newhighscore = true;
                            PlayerPrefs.SetInt("ftsob-easy-hs", score);
                            updatehighscores();
                        }
                        break;
                    case (3):
                        if (PlayerPrefs.HasKey("ftsob-medium-hs")) {
                            if (score > PlayerPrefs.GetInt("ftsob-medium-hs")) {
                                newhighscore = true;
                                PlayerPrefs.SetInt("ftsob-medium-hs", score);
                                updatehighscores();
                            }
                        } else {
                            newhighscore = true;
                            PlayerPrefs.SetInt("ftsob-medium-hs", score);
                            updatehighscores();
                        }
                        break;
                    case (1):
                        if (PlayerPrefs.HasKey("ftsob-hard-hs")) {
                            if (score > PlayerPrefs.GetInt("ftsob-hard-hs")) {
                                newhighscore = true;
                                PlayerPrefs.SetInt("ftsob-hard-hs", score);
                                updatehighscores();
                            }
                        } else {
                            newhighscore = true;
                            PlayerPrefs.SetInt("ftsob-hard-hs", score);
                            updatehighscores();
                        }
                        break;
                    case (0):
                        if (PlayerPrefs.HasKey("ftsob-veryhard-hs")) {
                            if (score > PlayerPrefs.GetInt("ftsob-veryhard-hs")) {
                                newhighscore = true;
                                PlayerPrefs.SetInt("ftsob-veryhard-hs", score);
                                updatehighscores();
                            }
                        } else {
                            newhighscore = true;
                            PlayerPrefs.SetInt("ftsob-veryhard-hs", score);
                            updatehighscores();
                        }
                        break;
                }
                // The loss panel's label shows the message only for a new record; otherwise it is
                // blanked so no earlier message carries over.
                if (newhighscore) {
                    highscore.text = "New Highscore!!";
                } else {
                    highscore.text = "";
                }
                
            }
        } else {
            // Idle scroll: the grid slides 0.05 per step along x only, wrapped at 16; gridy keeps
            // whatever value the last run left.
            gridx = gridx + 0.05f;
            if (gridx > 16) {
                gridx = gridx - 16;
                
            }
            grid.transform.position = new Vector3(gridx * -1f, gridy * -1f, grid.transform.position.z);
            // Integer Random.Range excludes the upper bound, so the label jumps by -5 to 5 on each
            // axis every step around its stored resting point.
            highscore.gameObject.transform.position = new Vector3(defaulthighscoreX + Random.Range(-5, 6), defaulthighscoreY + Random.Range(-5, 6), highscore.gameObject.transform.position.z);
        }
    }
    /// <summary>
    /// Opens a fixed web page through the platform's default handler.
    /// </summary>
    public void k327eulinkclicked() {
        Application.OpenURL("https://developer.example");
    }
    /// <summary>
    /// Application.Quit has no effect when running inside the editor.
    /// </summary>
    public void quitclicked() {
        Application.Quit();
    }
    /// <summary>
    /// Starts a new run: clears input flags, trail, score and position, recentres the star's track
    /// index, resets the arrow heading and seeds a starter trail.
    /// </summary>
    public void playclicked() {
        // Clears held flags so a button still marked held from the previous run does not turn the
        // arrow at once.
        leftheld = false;
        rightheld = false;
        magi.SetActive(true);
        playing = true;
        menu.SetActive(false);
        youlosepanel.SetActive(false);
        x = 0;
        y = 0;
        score = 0;
        starXs.Clear();
        starYs.Clear();
        stardestination = 124;
        currentstarposition = 124;
        // Zeroes the countdown, so the first step picks the star's first target and the next places
        // the star on its track, whatever count an earlier run left.
        framestillnextmove = 0;
        // Turns the arrow object back by exactly the difference from 270: from 302 the loop finds
        // i = 32 and rotates by -32; from 250 it finds 20 and rotates by +20. The object's
        // rotation and arrowrotation must stay in step because they are only ever changed
        // together.
        if(arrowrotation != 270) {
            if (arrowrotation > 270)
            {
                int i = 1;
                while (arrowrotation - i != 270) {
                    i++;
                }
                arrow.transform.Rotate(0, 0, i*-1f);
            }
            else
            {
                int i = 1;
                while (arrowrotation + i != 270)
                {
                    i++;
                }
                arrow.transform.Rotate(0, 0, i);
            }
        }
        // Set after the rotation above, which needs the old value to compute the difference.
        arrowrotation = 270;
        // Seeds 81 points from (0, 0) to (8.0, 0) along the starting heading, so the player, at
        // (0, 0) and moving +x at 0.05 per step, stays covered for its first 160 steps while the
        // star's own trail builds.
        for (int i = 0; i < 81; i++) {
            starXs.Add(i / 10f);
            starYs.Add(0f);
        }
        // Touch controls are shown only during a run; Start and the loss path hide them.
        mobilepanel.SetActive(true);
    }
    /// <summary>
    /// Only swaps panels; game state stays frozen until playclicked resets it.
    /// </summary>
    public void mainmenuclicked() {
        youlosepanel.SetActive(false);
        menu.SetActive(true);
    }
    /// <summary>
    /// Each difficulty method follows the same order: clear all bold labels, set speed, bold its
    /// own label, store the code for the next launch. Start calls these too, so loading also
    /// rewrites the stored key.
    /// </summary>
    public void easyselected() {
        resetdiffbuttoncolours();
        speed = 5;
        easytext.fontStyle = FontStyle.Bold;
        PlayerPrefs.SetInt("ftsob-difficulty", 5);
    }
    public void mediumselected() {
        resetdiffbuttoncolours();
        speed = 3;
        mediumtext.fontStyle = FontStyle.Bold;
        PlayerPrefs.SetInt("ftsob-difficulty", 3);
    }
    public void hardselected() {
        resetdiffbuttoncolours();
        speed = 1;
        hardtext.fontStyle = FontStyle.Bold;
        PlayerPrefs.SetInt("ftsob-difficulty", 1);
    }
    public void veryhardselected() {
        resetdiffbuttoncolours();
        // Speed 0 keeps the countdown at 0, so the star steps one index every physics step.
        speed = 0;
        veryhardtext.fontStyle = FontStyle.Bold;
        PlayerPrefs.SetInt("ftsob-difficulty", 0);
    }
    /// <summary>
    /// Sets all four labels to normal style so that only the label bolded next by the caller stands
    /// out.
    /// </summary>
    public void resetdiffbuttoncolours() {
        easytext.fontStyle = FontStyle.Normal;
        mediumtext.fontStyle = FontStyle.Normal;
        hardtext.fontStyle = FontStyle.Normal;
        veryhardtext.fontStyle = FontStyle.Normal;
    }
    /// <summary>
    /// Rewrites only labels whose key exists; called from Start and after each saved record.
    /// </summary>
    public void updatehighscores() {
        if (PlayerPrefs.HasKey("ftsob-easy-hs")) {
            easyhs.text = "Highscore: " + PlayerPrefs.GetInt("ftsob-easy-hs").ToString();
        }
        if (PlayerPrefs.HasKey("ftsob-medium-hs")) {
            mediumhs.text = "Highscore: " + PlayerPrefs.GetInt("ftsob-medium-hs").ToString();
        }
        if (PlayerPrefs.HasKey("ftsob-hard-hs")) {
            hardhs.text = "Highscore: " + PlayerPrefs.GetInt("ftsob-hard-hs").ToString();
        }
        if (PlayerPrefs.HasKey("ftsob-veryhard-hs")) {
            veryhardhs.text = "Highscore: " + PlayerPrefs.GetInt("ftsob-veryhard-hs").ToString();
        }
    }
    /// <summary>
    /// The four press and release methods only set flags; FixedUpdate reads them every playing
    /// step, so turning continues for as long as a flag stays set.
    /// </summary>
    public void leftpressed() {
        leftheld = true;
    }
    public void rightpressed() {
        rightheld = true;
    }
    public void leftreleased() {
        leftheld = false;
    }
    public void rightreleased() {
        rightheld = false;
    }
}
