using UnityEngine;


/// <summary>
/// Endpunkte der Kralle des Haustieres, deren Koordinaten berechnet werden.
/// 
/// </summary>
public class WbMgPetPoint : WbBaseBehaviour
{
    /// <summary> Eindeutge Punktenummer eines Objektes </summary>
    private short petPointNumber;
    /// <summary> Information an Elternobjekt wurde bereits zugesendet </summary>
    private bool isParentSended;
    /// <summary> Elternobjekt </summary>
    private WbMgPetPet parentObject;
    /// <summary> Defaultwert ist true, sodass anfangs ohne Einschränkung Informationen an das Elternobjekt gesendet werden.</summary>
    private bool allowedInput = true;


    /// <summary>
    /// Re-enabling input clears isParentSended, so the next OnMouseOver announces this point to the
    /// parent again even if the cursor never left it.
    /// </summary>
    public void inputEvents(bool state)
    {
        this.allowedInput = state;

        if (state == true)
            isParentSended = false;
    }

    /// <summary>
    /// Informiert das Elternobjekt darüber, das es Sichtbar wird und überwacht, damit gleichzeitg nur ein
    /// Sichtbares Objekt gleichzeitig das Crossing auslösen darf; verhindert ansonsten Fehler.
    /// </summary>
    public void OnMouseEnter()
    {
        // While input is blocked the parent is not told, and isParentSended keeps its value.
        if (allowedInput == false)
            return;

        WbMessageConsole.printMessage("Punkt (" + petPointNumber + ") wird als Aktiver Punkt gesetzt.", WbMessageType.Info);
        parentObject.setActivePoint(petPointNumber);
        isParentSended = true;
    }

    /// <summary>
    /// Informiert das Elternobjekt darüber, das der Punkt nun nicht mehr sichtbar ist.
    /// </summary>
    public void OnMouseExit()
    {
        if (allowedInput == false)
            return;

        WbMessageConsole.printMessage("Punkt (" + petPointNumber + ") wurde verlassen und neutrale Punkt wird gesetzt.", WbMessageType.Info);
        // -1 tells the parent that no point is active.
        parentObject.setActivePoint(-1);
        isParentSended = false;
    }

    public void OnMouseOver()
    {
        // This repeats the enter logic only once per hover. It catches a cursor that was already
        // over the point when input was re-enabled or the point was released.
        if (allowedInput == true && !isParentSended)
            OnMouseEnter();
    }

    /// <summary>
    /// This forces the next OnMouseOver to send this point to the parent again.
    /// </summary>
    public void releasePoint()
    {
        this.isParentSended = false;
    }

    /// <summary>
    /// Punktenummer wird gesetzt.
    /// 
    /// </summary>
    /// <param name="pointNumber"> zusetzende Punktenummer </param>
    public void SetPointNumber(short pointNumber)
    {
        // Negative numbers collapse to -1, the same value OnMouseExit sends for "no active point".
        if (pointNumber < 0)
        {
            WbMessageConsole.printMessage("Punkt hat ungültige PunktNummer zugewiesen bekommen.", WbMessageType.Error);
            pointNumber = -1;
        }
        petPointNumber = pointNumber;
    }

    public void SetParentObject(WbMgPetPet parent)
    {
        this.parentObject = parent;
    }
}
