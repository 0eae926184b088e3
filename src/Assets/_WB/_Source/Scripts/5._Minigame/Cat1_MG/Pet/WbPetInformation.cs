using UnityEngine;

/// <summary>
/// Datenstruktur für den "PointWriter", welche die Informationen für das Zeichnen von Objekten speichert,
/// welche im Editor aufgerufen werden.
/// </summary>
[System.Serializable]
public class WbPetInformation
{
    /// <summary>  GameObject / prefab wird temporär in der Datenstruktur gespeichert </summary>
    public Transform transformation;
    /// <summary> Verschiebung der gezeichneten Punkte, welche keine absoluten Punkte sind, sondern sind relativ von der Parentposition aus gesehen </summary>
    public Vector3 localTransformation;
    /// <summary> Gezeichnete Punktgröße, welche der gezeichneten Sphäre / Kugel entspricht </summary>
    public Vector3 pointSize;
    /// <summary> Schnittpunktberechnung muss wissen, ob sie überhaupt wirklich rechnen soll; Hier ist der Radius für Plt-Objekte gespeichert. </summary>
    public float colliderRadius;
    /// <summary> Temporäre Speicherung der Punkt/Kugel-Farbe. </summary>
    public Color pointColor;
}
