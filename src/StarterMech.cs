/*
 * Moves a starter mechanism through sprite frames 1 to 20 and places a ball marker between two
 * scene points to match the frame. While unlocked and below frame 20, Update adds to a float
 * counter and passes its integer part to SetSprite. SetSprite clamps the frame, swaps the sprite,
 * moves the ball and recolours child sprites through ShowProgress. Lock and Unlock reset the
 * counter to the current frame and show or hide the ball.
 */
using UnityEngine;

public class StarterMech : MonoBehaviour
{
    bool locked = false;
    tk2dSprite sprite;
    tk2dSprite ballSprite;
    int spriteNumber = 20;
    /// <summary>
    /// Float counter behind spriteNumber, so fractional progress carries over between Update calls.
    /// </summary>
    float fSpriteNumber = 20;

    public float fSpeed = 10f;

    GameObject ballStartPoint;
    GameObject ballEndPoint;
    GameObject ball;

    void Start()
    {
        sprite = GetComponent<tk2dSprite>();
        // Start needs objects named BallStartPoint, BallEndPoint and FakeBall in the scene.
        ballStartPoint = GameObject.Find("BallStartPoint");
        ballEndPoint = GameObject.Find("BallEndPoint");
        ball = GameObject.Find("FakeBall");
        ballSprite = ball.GetComponent<tk2dSprite>();
    }

    public void Lock(bool a_value)
    {
        locked = a_value;

        if (locked)
        {
            ballSprite.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            ballSprite.GetComponent<Renderer>().enabled = false;
        }

        fSpriteNumber = spriteNumber;
    }

    public void Unlock()
    {
        locked = false;
        ballSprite.GetComponent<Renderer>().enabled = true;
        fSpriteNumber = spriteNumber;
        fSpeed = 0.2f;
    }

    public int GetSprite()
    {
        return spriteNumber;
    }

    public int SetSprite(int number)
    {
        spriteNumber = number;
        if (spriteNumber < 1) spriteNumber = 1;
        if (spriteNumber > 20) spriteNumber = 20;
        sprite.spriteId = sprite.GetSpriteIdByName("Starter" + spriteNumber.ToString("00"));
        float[] adjust = 
            {-0.0486f, -0.0270f, -0.0486f, -0.0540f, -0.0540f, -0.0486f, -0.0378f, -0.0216f, 0f,  0.0216f, 
            0.0432f, 0.0648f, 0.0864f, 0.1026f, 0.1080f, 0.1080f, 0.0972f, 0.0810f, 0.0432f, 0f};

        // Frame 1 gives 0, the end point, and frame 20 gives 1, the start point. The table's entry
        // for the frame is added to this, and its last entry is 0, so frame 20 lands exactly on
        // the start point.
        float linear = (spriteNumber - 1) / 19.0f;
        Vector3 v = Vector3.Lerp(ballEndPoint.transform.position, ballStartPoint.transform.position, linear + adjust[spriteNumber - 1]);
        v.z = -0.5f;
        ball.transform.position = v;
        ShowProgress();
        return spriteNumber;
    }

    void ShowProgress()
    {
        tk2dSprite[] sprites = GetComponentsInChildren<tk2dSprite>();

        for (int i = 0; i < sprites.Length; i++)
        {
            ShowProgress(sprites[i]);    
        }
      
        return;
    }

    void ShowProgress(tk2dSprite a_sprite)
    {
        // GetComponentsInChildren also returns this object's own sprite, and a sprite named
        // StarterMech is left unchanged.
        if (a_sprite.name == "StarterMech")
        {
            return;
        }

        // Frames 1 to 14 pick Color1 to Color14, so frame 7 gives Color7. Frames 15 to 20 use
        // Color0.
        if (spriteNumber > 14)
        {
            a_sprite.spriteId = a_sprite.GetSpriteIdByName("Color0");
        }
        else
        {
            a_sprite.spriteId = a_sprite.GetSpriteIdByName("Color" + spriteNumber.ToString("0"));
        }
    }

    void Update()
    {
        if (!locked && spriteNumber < 20)
        {
            // At fSpeed 10 and 60 fps each step is 20, so frame 20 is reached in one update. After
            // Unlock sets 0.2, each step is 0.4.
            fSpriteNumber += (fSpeed * Time.deltaTime * 120) ;
            spriteNumber = (int)fSpriteNumber;
            SetSprite(spriteNumber);
        }
    }
}
