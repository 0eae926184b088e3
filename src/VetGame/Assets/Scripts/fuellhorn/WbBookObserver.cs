/// <summary>
/// Gets told by WbBookshelf whenever a book has been read
/// </summary>
public interface WbBookObserver
{
	void bookRead(WbPetType petBook, int bookNr);
}
