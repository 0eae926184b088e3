/// <summary>
/// Kind of book: a pet book with chapters (SubBook) or the instrument book
/// </summary>
public enum WbBookType
{
	SubBook,
	InstrumentBook
}
