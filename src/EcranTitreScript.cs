/*
 * Drives a title screen shown in a GUITexture, switching between title and credits images with
 * alpha fades and starting the camera's intro animation. The menu field holds the current stage
 * and Update dispatches on it each frame. Starting plays the camera clip from
 * StartTimeOfAnimation, then lowers the audio volume frame by frame until it reaches zero.
 */
using UnityEngine;

public class EcranTitreScript : MonoBehaviour 
{
    public float StartTimeOfAnimation = 0;
    public Vector4 StartPosition; // Vector2 X -> X, Y -> Y, Z -> Scale X, W -> Scale Y
    public Vector4 CreditsPosition;
    
    private Texture EcranTitre;
    public Texture Credits;
    public GameObject MyCamera;
    public float VolumeSpeed = 0.5f;
    
    private bool FadeOff = false;
    /// <summary>
    /// Stage of the screen: 0 title, -1 fading to credits, 1 credits shown, -2 fading back to the
    /// title.
    /// </summary>
    private int menu = 0;
    public bool GameStart = false;
    
    void Awake()
    {
        EcranTitre = guiTexture.texture; // On initialise
    }
        
    void Verifier()
    {
        // Bounds are exclusive; with StartPosition (100, 50, 200, 40) the mouse counts only for x
        // strictly between 100 and 300 and y between 50 and 90.
        if (Input.mousePosition.x > StartPosition.x 
        && Input.mousePosition.x < StartPosition.x + StartPosition.z 
        && Input.mousePosition.y > StartPosition.y 
        && Input.mousePosition.y < StartPosition.y + StartPosition.w)
        {
            DoStart();
        }
    }
    
    void DoStart()
    {
        MyCamera.animation["IntroductionCamera"].time = StartTimeOfAnimation;
        MyCamera.animation.Play();
        FadeOff = true;
        // Later clicks or Return on the title check this and do not restart the intro.
        GameStart = true;
    }
    
    void DoCredits()
    {
        menu = -1;
    }
    
    void FadeToCredits()
    {
        if (guiTexture.texture == EcranTitre)
        {
            // Alpha drops by one per second, so from 1 the title vanishes in about a second before
            // the texture swaps.
            float MyNewAlpha = guiTexture.color.a - (Time.deltaTime); //Fade off            
            guiTexture.color = new Color(0.5f,0.5f,0.5f,MyNewAlpha);
            
            if (guiTexture.color.a <= 0)
            {
                guiTexture.texture = Credits;
            }
        }
        
        // Runs in the same frame as the swap above, so the credits start fading in at once;
        // reaching 0.5 alpha takes about half a second.
        if (guiTexture.texture == Credits)
        {
            float MyNewAlpha = guiTexture.color.a + (Time.deltaTime); //Fade On            
            guiTexture.color = new Color(0.5f,0.5f,0.5f,MyNewAlpha);
            
            if (guiTexture.color.a >= 0.5)
            {
                menu = 1;
            }
        }
    }
    
    void FadeToMainScreen()
    {
        if (guiTexture.texture == Credits)
        {
            float MyNewAlpha = guiTexture.color.a - (Time.deltaTime); //Fade off            
            guiTexture.color = new Color(0.5f,0.5f,0.5f,MyNewAlpha);
            
            if (guiTexture.color.a <= 0)
            {
                guiTexture.texture = EcranTitre;
            }
        }
        
        if (guiTexture.texture == EcranTitre)
        {
            float MyNewAlpha = guiTexture.color.a + (Time.deltaTime); //Fade On            
            guiTexture.color = new Color(0.5f,0.5f,0.5f,MyNewAlpha);
            
            if (guiTexture.color.a >= 0.5)
            {
                menu = 0;
            }
        }
    }
    
    void FadeOffSong()
    {
        // With VolumeSpeed 0.5, a volume of 1 reaches zero after about two seconds.
        audio.volume -= Time.deltaTime * VolumeSpeed;
        
        if (audio.volume <= 0)
            FadeOff = false;
    }
    
    
    
    void Update () 
    {
        if (menu == 0)
        {
            if (Input.GetKeyUp("return") || Input.GetMouseButtonUp(0))
            {
                if (GameStart == false)
                {
                    DoStart();
                }
            }
            
            if (FadeOff)
            {
                FadeOffSong();
            }
        }
        
        if (menu == 1)
        {
            if (Input.GetMouseButtonUp(0))
            {
                menu = -2;
            }
        }
        
        if (menu == -1)
        {
           FadeToCredits();
        }
        
        if (menu == -2)
        {
           FadeToMainScreen();
        }
    
    
    }
}
