using UnityEngine;
public class handRotation : MonoBehaviour {
    public GameObject button;
    public GameObject hole;
    public Rigidbody ball;
    public Texture blue;
    public Texture yellow;
    public Texture hand;
    public bool yellow_bar        ;
    private float yellowBarHeight = 1f;
    private float bar2Height = 1f;
    private float handY = 190f;
    private bool bar2;
    private float timer;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void move()
    {
        // Each oncomplete names the next method by string, so move, remove, move1, remove1, move2
        // rock twice then stop; renaming any breaks the chain.
        iTween.RotateBy(gameObject, iTween.Hash("y", .1f, "z", 0f, "easeType", "linear", "oncomplete", "remove"));
    }
    public void remove()
    {
        iTween.RotateBy(gameObject, iTween.Hash("y", -.1f, "z", 0f, "easeType", "linear", "oncomplete", "move1"));
    }
    public void move1()
    {
        iTween.RotateBy(gameObject, iTween.Hash("y", .1f, "z", 0f, "easeType", "linear", "oncomplete", "remove1"));
    }
    public void remove1()
    {
        iTween.RotateBy(gameObject, iTween.Hash("y", -.1f, "z", 0f, "easeType", "linear", "oncomplete", "move2"));
    }
    public void move2()
    {
        iTween.RotateBy(gameObject, iTween.Hash("y", .05f, "z", 0f, "easeType", "linear"));
        // Starts the power meter drawn in OnGUI.
        yellow_bar = true;
    }
    public void clicked()
    {
        button.GetComponent<UISprite>().spriteName = "Play";    
    }
    void ballMove()
    {
            float ballSpeed = 4;
            // Force scales with the distance from this object, not the ball, to the hole.
            ball.AddForce((hole.transform.position - transform.position) * ballSpeed * Time.smoothDeltaTime);
    }
    void OnGUI()
    {
        // OnGUI runs for each GUI event of a frame; the meter advances once, on Repaint.
        if (Event.current.type != EventType.Repaint)
            return;
        float fillSpeed = 10;
        GUI.DrawTexture(new Rect(50, handY, 20, 20), hand);
        GUI.DrawTexture(new Rect(15, 80, 25, 130), blue);
        if(yellow_bar == true)
        { 
              // A negative height draws upward from 210; at 10 units per second, yellowBarHeight
              // passes -130 after about 13 s, filling the blue bar.
              GUI.DrawTexture(new Rect(15, 210, 25,yellowBarHeight ), yellow);
              yellowBarHeight -= Time.deltaTime * fillSpeed; 
              handY -= Time.deltaTime* fillSpeed;
              clicked();
              if (yellowBarHeight < -130)
              {
                  bar2 = true;
                  yellow_bar= false;
              }
        }
           
        if(bar2 == true)
        {
            GUI.DrawTexture(new Rect(15, 80, 25, bar2Height), yellow);

            // bar2Height climbs from 1 past 80 in about 8 s; after that ballMove runs on every
            // Repaint.
            if (bar2Height > 80)
            {
                button.GetComponent<UISprite>().spriteName = "Btnsettings";
               
                ballMove();

            }
            else
            {
                bar2Height += Time.deltaTime * fillSpeed;
                handY += Time.deltaTime * fillSpeed;
            }
        }
    }  
    public Vector3 getPos()
    {

        return transform.position;
    }
}
