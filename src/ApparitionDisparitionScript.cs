using UnityEngine;

/// <summary>
/// Sets the alpha of a material colour while keeping its red, green and blue values. ControleAlpha
/// acts on this object's own renderer, and ControleAlphaInChildren acts on the renderer of the
/// object assigned to MyChildren.
/// </summary>
public class ApparitionDisparitionScript : MonoBehaviour {
public GameObject MyChildren;

public void ControleAlpha(float _a)
{
	float r,g,b;
	r=renderer.material.color.r;
	g=renderer.material.color.g;
	b=renderer.material.color.b;
	
	renderer.material.color= new Color(r,g,b,_a);
}

public void ControleAlphaInChildren(float _a)
{
	float r,g,b;
	r=MyChildren.renderer.material.color.r;
	g=MyChildren.renderer.material.color.g;
	b=MyChildren.renderer.material.color.b;
	
	MyChildren.renderer.material.color= new Color(r,g,b,_a);	
	}


}
