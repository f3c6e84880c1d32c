/*
 * Plays the object's animation from a random starting point and lets other code start or stop it
 * through Activation.
 */
using UnityEngine;

public class CorbeauScript : MonoBehaviour {
    
    void Awake()
    {
        // Each instance starts its clip at a random time between zero and the clip length.
        animation["Corbeau"].time = Random.Range(0.0f, animation["Corbeau"].length);
    }
    
    void PlayAnimation()
    {
        animation.Play();
    }
    
    void StopAnimation()
    {
        renderer.material.SetTextureOffset("_MainTex",new Vector2(0,0));
        animation.Stop();
    }
    
    public void Activation(bool _a)
    {
        if (_a == true)
        {
            PlayAnimation();
        }
        
        if (_a == false)
        {
            StopAnimation();
        }
    }
    
  
}
