/*
 * Holds three arrays of ground blend mask textures that WbMgPlayFoal01.newRound reads with the
 * same index as its path prefab, so each array needs entries for every index used there, up to 8.
 * The static instance is the one whose Awake ran last.
 */
using UnityEngine;

public class WbMgPlayFoal01AlphaMaskProvider : WbBaseBehaviour {

	/**************************************************/
	/**************** Variables ***********************/
	/**************************************************/
	public Texture2D[] alphamask_grass;
	public Texture2D[] alphamask_filthygrass;
	public Texture2D[] alphamask_lehm;
	
	
	/**************************************************/
	/**************** Singleton Instance **************/
	/**************************************************/
	private static WbMgPlayFoal01AlphaMaskProvider instance;
	
	/**************************************************/
	/**************** Monobehaviour Functions *********/
	/**************************************************/
    
    public void Awake(){
        // Each Awake overwrites the shared instance; getInstance returns null until one has run.
        instance = this;
    }
    
    /**************************************************/
	/**************** Singleton Functions *************/
	/**************************************************/
    public static WbMgPlayFoal01AlphaMaskProvider getInstance(){
        return instance;
    }

}
