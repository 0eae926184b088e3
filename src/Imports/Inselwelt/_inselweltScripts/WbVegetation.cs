/*
 * Spawns vegetation instances from text position tables at start and parents them under this
 * object. It keeps them in a list so they can be shown, hidden or destroyed together. Each
 * TextAsset is read with the prefab at the same index in vegetationObjects. wbStart also registers
 * this component as the static instance that getInstance returns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WbVegetation : WbGameObject, WbPersistanceable, WbStateable
{
    public Transform[] vegetationObjects;

    public TextAsset[] vegetationPositions;

    public float positionFactor = 1f;

    public float scaleFactor = 1f;

    private static WbVegetation instance;

    private List<GameObject> createdVegetationObjects = new List<GameObject>();

    /// <summary>
    /// Throws WbException until a WbVegetation has run wbStart.
    /// </summary>
    public static WbVegetation getInstance()
    {
        if (instance == null)
        {
            throw new WbException("Komponente WbVegetation existiert noch nicht");
        }
        return instance;
    }

    public override void wbStart()
    {
        base.wbStart();
        instance = this;
        
        for (int i = 0; i < vegetationPositions.Length; i++)
        {
            // Zeile: position x y z
            // 			rotation x y z
            // 			scale x y z
            
            string[] vegetationData = vegetationPositions[i].text.Split('\n');

            // Each record is four lines: position, then rotation, then scale, then a fourth line
            // that is never read. Values on a line are separated by ';'.
            for (int j = 0; j < vegetationData.Length; j += 4)
            {
                // An empty first line skips that whole four-line block. Lines are split on '\n'
                // only.
                if (vegetationData[j] == "") continue;

                Transform newVegetationObject = (Transform)Instantiate(vegetationObjects[i]);

                createdVegetationObjects.Add(newVegetationObject.gameObject);

                string[] position = vegetationData[j + 0].Split(';');
                string[] rotation = vegetationData[j + 1].Split(';');
                string[] scale = vegetationData[j + 2].Split(';');

                // X is negated and then every axis is scaled: with positionFactor 2, "1;2;3" gives
                // (-2,4,6). Convert.ToSingle parses with the current culture's number format.
                newVegetationObject.position = new Vector3(-Convert.ToSingle(position[0]) * positionFactor, Convert.ToSingle(position[1]) * positionFactor, Convert.ToSingle(position[2]) * positionFactor);
                newVegetationObject.eulerAngles = new Vector3(Convert.ToSingle(rotation[0]), Convert.ToSingle(rotation[1]), Convert.ToSingle(rotation[2]));
                newVegetationObject.localScale = new Vector3(Convert.ToSingle(scale[0]) * scaleFactor, Convert.ToSingle(scale[1]) * scaleFactor, Convert.ToSingle(scale[2]) * scaleFactor);
                // Setting the parent after the position keeps the world position that was just
                // assigned.
                newVegetationObject.parent = transform;
            }
        }
    }

    public override bool wbDelete()
    {
        foreach (GameObject vegetationObject in createdVegetationObjects)
        {
            Destroy(vegetationObject);
        }

        // Clearing the list means a second call has nothing left to destroy.
        createdVegetationObjects.Clear();

        return false;
    }

    public void enableVegetation(bool enable)
    {
        foreach (GameObject gameObj in createdVegetationObjects)
        {
            // Acts only on objects spawned by wbStart and not yet deleted.
            gameObj.SetActiveRecursively(enable);
        }
    }

    #region WbPersistanzeable Member

	#region WbStateable Member

	public void setState(WbObjectState stateObject)
	{
        
    }

    public WbObjectState getState()
    {
        
        WbObjectState rtc = new WbObjectState(getFullPrefabPath());

        // Persistierende Daten

        return rtc;
    }
    #endregion

    #endregion
}
