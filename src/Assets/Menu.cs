/*
 * Runs a falling-piece dodge game in three states held in inGame: 0 shows the Play button, 1 is
 * play, and 2 moves the camera after a death and then offers a restart. During play, FixedUpdate
 * drops three pieces and recycles each at the top. Update steers AsianNick from the accelerometer,
 * picks the prefab for the next recycled piece, counts score and detects the fall that ends a run.
 * OnGUI starts play, and after the camera has arrived it reloads the scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Menu : MonoBehaviour {

    public int inGame = 0;
    public GameObject AsianNick;
    public GameObject piece1;
    public GameObject piece2;
    public GameObject piece3;
    private int nextPieceNum;
    private Transform nextPieceTransform;
    public GameObject nextPiece;
    /// <summary>
    /// Static, so the count survives the scene reload that starts each new run.
    /// </summary>
    public static int timesDied;

    public int score = 0;
    private float lastUpdate;
    private float colorTimer;
    private float t;
    public int highscore = 0;

    public GameObject sprite1;
    public GameObject sprite2;
    public GameObject sprite3;
    public GameObject sprite4;
    public GameObject sprite5;
    public GameObject sprite6;
    public GameObject sprite7;
    public GameObject sprite8;
    public GameObject sprite9;
    public GameObject sprite10;
    public GameObject nextSprite;

    public GameObject menuText1;
    public GameObject menuText2;
    private float menuTextOffset = 0;
    private float startTime;
    private float journeyLength;
    private Vector3 startPosition;

    public Texture buttonPlay;
    public Texture buttonAgain;
    public GUISkin mySkin;

    private float oldAccel;
    public int pieceBottom;

    private float movespeed = 10.0f;

    private Color color1 = Color.red;
    private Color color2 = Color.red;
    private float r;

    private float speed = 0.05f;

	// Use this for initialization
	void Start () {
        // Seeds the smoothed tilt with the current reading so the first frame does not jump from
        // zero.
        oldAccel = Input.acceleration.x;
        highscore = PlayerPrefs.GetInt("hackathonhighscore");
        Advertisement.Initialize("YOUR_GAME_ID", false);
	}

    void FixedUpdate () {
        if (inGame == 1)
        {
			// A piece at or below y -14 is replaced by a clone of whichever prefab Update last
			// stored in nextSprite, placed at y 16. The field then points at the new clone.
			if (piece1.transform.position.y <= -14)
			{
				Object.Destroy(piece1);
				piece1 = (GameObject)Instantiate(nextSprite, new Vector3(0,16,0), Quaternion.identity);
			}
			else
			{
				// At the starting speed of 0.05, the factor 100 gives 5 units per second.
				piece1.transform.position -= new Vector3(0.0f, Time.deltaTime * 100.0f * speed, 0.0f);
			}
			if (piece2.transform.position.y <= -14)
			{
				Object.Destroy(piece2);
				piece2 = (GameObject)Instantiate(nextSprite, new Vector3(0,16,0), Quaternion.identity);
			}
			else
			{
				piece2.transform.position -= new Vector3(0.0f, Time.deltaTime * 100.0f * speed, 0.0f);
			}
			if (piece3.transform.position.y <= -14)
			{
				Object.Destroy(piece3);
				piece3 = (GameObject)Instantiate(nextSprite, new Vector3(0,16,0), Quaternion.identity);
			}
			else
			{
				piece3.transform.position -= new Vector3(0.0f, Time.deltaTime * 100.0f * speed, 0.0f);
			}
        }
    }
	
	// Update is called once per frame
	void Update () {
        // Once a second the old target colour becomes the start colour and a new target is drawn.
        // The int overload of Random.Range excludes the upper bound, so r is 1 to 4 and one of the
        // four branches always matches.
        if (Time.time - colorTimer >= 1)
        {
            color1 = color2;
            r = Random.Range(1, 5);
            if (r == 1)
            {
                color2 = Color.red;
            }
            if (r == 2)
            {
                color2 = Color.green;
            }
            if (r == 3)
            {
                color2 = Color.blue;
            }
            if (r == 4)
            {
                color2 = Color.yellow;
            }
            colorTimer = Time.time;
        }
        // t runs from 0 to about 1 over each second, so the background fades between the two
        // colours. Color.Lerp clamps any small overshoot.
        t = Time.time - colorTimer;

        Camera.main.backgroundColor = Color.Lerp(color1, color2, t);

        // The speed grows every frame, in every state, by an amount set by the score. At score
        // 100, each frame adds 0.00001.
        speed = speed + (score * 0.0000001f);

        if (inGame == 1)
        {
            if (menuText1.transform.position.x < 13)
            {
                // The offset grows on each frame, so the two texts part faster and faster until
                // menuText1 reaches x 13.
                menuTextOffset = menuTextOffset + 0.05f;
                menuText1.transform.position = menuText1.transform.position + new Vector3(menuTextOffset, 0, 0);
                menuText2.transform.position = menuText2.transform.position - new Vector3(menuTextOffset, 0, 0);
            }

            // The tilt is eased toward the current accelerometer x instead of used raw, which
            // damps jitter.
            oldAccel = Mathf.Lerp(oldAccel, Input.acceleration.x, Time.deltaTime * 10);

            AsianNick.transform.Translate(oldAccel * Time.smoothDeltaTime * 20, 0, 0);

            // Picks 1 to 6, so nextSprite is always one of sprite1 to sprite6.
            nextPieceNum = Random.Range(1, 7);
            if (nextPieceNum == 1)
            {
                nextSprite = sprite1;
            }
            else if (nextPieceNum == 2)
            {
                nextSprite = sprite2;
            }
            else if (nextPieceNum == 3)
            {
                nextSprite = sprite3;
            }
            else if (nextPieceNum == 4)
            {
                nextSprite = sprite4;
            }
            else if (nextPieceNum == 5)
            {
                nextSprite = sprite5;
            }
            else if (nextPieceNum == 6)
            {
                nextSprite = sprite6;
            }

            if (AsianNick.transform.position.y <= -5.2f)
            {
                timesDied++;
                // Every third death shows an ad if one is ready. The counter resets either way, so
                // a death with no ad ready is not carried over.
                if (timesDied == 3)
                {
                    if (Advertisement.IsReady())
                    {
                        Advertisement.Show();
                    }
                    timesDied = 0;
                }
                // Moves AsianNick out of the play area and records where the camera starts, so the
                // inGame 2 branch can move the camera to AsianNick at a fixed speed.
                AsianNick.transform.position = new Vector3(0, 45, 0);

                startTime = Time.time;
                startPosition = Camera.main.transform.position;
                journeyLength = Vector3.Distance(startPosition, new Vector3(0, 45, -10));

                inGame = 2;
                if (score > highscore)
                {
                    PlayerPrefs.SetInt("hackathonhighscore", score);
                    highscore = score;
                }
            }

            if (Time.time - lastUpdate >= 1)
            {
                score++;
                lastUpdate = Time.time;
            }
        }
        else if (inGame == 2)
        {
            oldAccel = Mathf.Lerp(oldAccel, Input.acceleration.x, Time.deltaTime * 10);
            AsianNick.transform.Translate(oldAccel * Time.smoothDeltaTime * 20, 0, 0);

            // With movespeed 10 and a journey of 50 units, the fraction reaches 1 after 5 seconds.
            // Vector3.Lerp clamps beyond 1, so the camera stops at exactly y 45.
            float distCovered = (Time.time - startTime) * movespeed;
            float fracJourney = distCovered / journeyLength;
            Camera.main.transform.position = Vector3.Lerp(startPosition, new Vector3(0, 45, -10), fracJourney);
        }

        // Keeps AsianNick within x of -2.3 to 2.3 in every state.
        if (AsianNick.transform.position.x <= -2.3f)
        {
            AsianNick.transform.position = new Vector3(-2.3f, AsianNick.transform.position.y, AsianNick.transform.position.z);
        }
        else if (AsianNick.transform.position.x >= 2.3f)
        {
            AsianNick.transform.position = new Vector3(2.3f, AsianNick.transform.position.y, AsianNick.transform.position.z);
        }
	}

    void OnGUI()
    {
        GUI.skin = mySkin;
        ChangeFontSize(16);

        GUI.Box(new Rect((Screen.width / 41f), (Screen.height / 72.9f), (Screen.width / 4.1f), (Screen.height / 18.225f)), "Score: " + score.ToString());

        if (inGame == 0)
        {
            if (GUI.Button(new Rect((Screen.width / 2.9285715f), (Screen.height / 2.43f), (Screen.width / 3.28f), (Screen.height / 12.15f)), buttonPlay))
            {
                inGame = 1;
            }
        }

        else if (inGame == 2)
        {
            // The restart button and the high score appear only once the clamped camera move has
            // reached y 45.
            if (Mathf.Abs(Camera.main.transform.position.y - 45) < 0.0001f)
            {
                if (GUI.Button(new Rect((Screen.width / 2.9285715f), (Screen.height / 2.43f), (Screen.width / 3.28f), (Screen.height / 12.15f)), buttonAgain))
                {
                    // Reloading the scene resets every instance field. Only the static timesDied
                    // carries over.
                    Application.LoadLevel(Application.loadedLevel);
                }
                ChangeFontSize(20);
                GUI.Box(new Rect((Screen.width / 3.5652175f), (Screen.height / 1.918421f), (Screen.width / 2.3428571f), (Screen.height / 18.225f)), "High Score: " + highscore.ToString());
            }
        }
    }

    private void ChangeFontSize(float size){
       // The size is scaled against a screen height of 729. On a 1458-pixel screen, a size of 16
       // becomes 32.
       GUI.skin.box.fontSize = (int)(Screen.height / 729f * size);
    }
}
