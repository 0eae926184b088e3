/*
 * Animates a jointed tree model each update: the base joint tilts about its x axis by a sine of
 * one angle, while four child joints move along x by the sine or cosine of a second angle. Start
 * must run before wbUpdate, because it looks up every joint used there.
 */
using UnityEngine;

public class WbMovementTrees : WbBaseBehaviour
{
    //Amplitude,Delta-Werte und Winkel für rotate-animation
    public 	float	amplitudeRotate;
    private 	GameObject 	basisJoint;

    private 	float 		winkel 				= 359.8259f;

    public 	float 	amplitudeTransform;
    public 	float 	deltaRotate;

    public 	float 	deltaTransform;

    private 	float 		winkel_transform 	= 359.8259f;

    private 	GameObject 	rotateJoint1;

    private 	GameObject 	rotateJoint2;

    private 	GameObject 	rotateJoint3;

    private 	GameObject 	rotateJoint4;


	public void Start()
	{
        // Paths start with this object's name, so each tree finds its own joints; an unmatched
        // path leaves the field null.
        basisJoint   		= GameObject.Find( name + "/pCube1/joint1/joint2" );
        rotateJoint1 		= GameObject.Find( name + "/pCube1/joint1/joint2/joint3" );
        rotateJoint2 		= GameObject.Find( name + "/pCube1/joint1/joint2/joint4" );
        rotateJoint3 		= GameObject.Find( name + "/pCube1/joint1/joint2/joint5" );
        rotateJoint4 		= GameObject.Find( name + "/pCube1/joint1/joint2/joint6" );
	}

    public override void wbUpdate()
    {
    	basisJoint.transform.localEulerAngles 	= new Vector3( amplitudeRotate * Mathf.Sin( winkel ) , 0f, 0f);
		
		// Step is delta × frame time × 20; deltaRotate 1 at a 0.02 s frame adds 0.4.
		winkel 				+= deltaRotate * Time.deltaTime * 20; // TIME-FACTOR
    	winkel_transform 	+= deltaTransform * Time.deltaTime * 20;  // TIME-FACTOR
    	
    	if( winkel > 360 ) 
        winkel = 0;	
	
    	if( winkel_transform > 360 ) 
        winkel_transform = 0;	

    	// The offset is added to the current x, so it builds up frame by frame, while y and z are
    	// set to zero.
    	rotateJoint1.transform.localPosition 	= new Vector3(rotateJoint1.transform.localPosition.x + amplitudeTransform * Mathf.Sin( winkel_transform ), 0f, 0f);
    	rotateJoint2.transform.localPosition 	= new Vector3(rotateJoint2.transform.localPosition.x + amplitudeTransform * Mathf.Cos( winkel_transform ), 0f, 0f);  // Cos
    	rotateJoint3.transform.localPosition 	= new Vector3(rotateJoint3.transform.localPosition.x + amplitudeTransform * Mathf.Sin( winkel_transform ), 0f, 0f);	// Sin
    	rotateJoint4.transform.localPosition 	= new Vector3(rotateJoint4.transform.localPosition.x + amplitudeTransform * Mathf.Cos( winkel_transform ), 0f, 0f);	// Cos
	}

}
