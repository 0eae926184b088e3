// Notified by WbPet whenever a pet changes its state.
public interface WbPetObserver
{
    void petChange(string petId, WbPetState petState);
}
