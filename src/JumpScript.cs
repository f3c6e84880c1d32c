/*
 * Holds editor-set data for three look directions, up, straight and down, each with an eAction
 * value and a related GameObject, and draws an icon at its position in the scene view.
 */
using UnityEngine;

public class JumpScript : MonoBehaviour {

    /*===========================================================================
    * Infos de cet objet

    1) Choisir l'action de regarde en haut


    */
    public enum eAction
    {
        NeRienFaire,
        SauterHaut,
        Ramper,
        SauterLoin
    }
    
    public eAction RegarderEnHaut;
    public eAction RegarderToutDroit;
    public eAction RegarderEnBas;
    
    public GameObject RelationHaut;
	public GameObject RelationDroit;
	public GameObject RelationBas;
    
    
    
    void OnDrawGizmos() 
    {
        Gizmos.DrawIcon (transform.position, "controle.png");
    }
}
