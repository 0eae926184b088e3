/*
 * Tracks, in two static 6 by 5 flag tables shared by every shelf, which books of each pet type
 * have been bought and which have been read. Rows are indexed by the pet type's integer value and
 * columns by a book number from 0 to 4. Reads come in through the static readBook overloads, which
 * set the flag and notify registered book observers; purchases come in through contentChange. A
 * shelf with saveBooks set registers as a content observer in wbStart and writes both tables into
 * its saved state as text, which setState parses back. wbDelete on such a shelf clears both
 * tables.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WbBookshelf : WbClickableGameObject, WbContentObserver, WbPersistanceable, WbStateable
{	
	// Ob die Buchinhalte gespeichert werden sollen.
	public bool saveBooks;
	/// <summary>
	/// Indices outside 6 rows or 5 columns throw IndexOutOfRangeException in every method that uses
	/// these tables.
	/// </summary>
	public static bool[,] buyedBooksCounter = new bool[6,5];
	public static bool[,] readBooksCounter = new bool[6,5];
	private static List<WbBookObserver> observer = new List<WbBookObserver>();

	public override void wbStart() {
		if(saveBooks)
		{
			WbContentProvider.registerContentObserver(this);
		}
	}
	
	public override bool wbDelete() {
		if(saveBooks)
		{
			WbContentProvider.removeContentObserver(this);
			readBooksCounter = new bool[6,5];
			buyedBooksCounter = new bool[6,5];
		}
		return false;
	}
	
	/// <summary>
	/// Expects a name like "BookDog_2": the part before the first underscore picks the pet type by
	/// its ending, and the part after it is the book number. A prefix ending in none of the six pet
	/// names is ignored, and a name without an underscore throws on parts[1].
	/// </summary>
	public static void readBook(string contentString)
	{
		string[] parts = contentString.Split('_');
		int bookNr = Convert.ToInt32(parts[1]);
		if (parts[0].EndsWith ("Cat")) {
			readBook (WbPetType.Cat,bookNr);
		} else if (parts[0].EndsWith ("Dog")) {
			readBook (WbPetType.Dog,bookNr);
		} else if (parts[0].EndsWith ("Foal")) {
			readBook (WbPetType.Foal,bookNr);
		} else if (parts[0].EndsWith ("Horse")) {
			readBook (WbPetType.Horse,bookNr);
		} else if (parts[0].EndsWith ("Pig")) {
			readBook (WbPetType.Pig,bookNr);
		} else if (parts[0].EndsWith ("Rabbit")) {
			readBook (WbPetType.Rabbit,bookNr);
		}
	}
	
	public static void readBook(WbPetType petBook, int bookNr)
	{
		readBooksCounter[(int)petBook, bookNr] = true;
		foreach (WbBookObserver data in observer) {
			data.bookRead(petBook,bookNr);	
		}
	}
	
	public static bool allBooksRead(WbPetType petBook)
	{
		// True only when columns 0 to 4 of that type's row are all set.
		for(int i = 0; i<5; i++)
		{
			if(!readBooksCounter[(int)petBook, i])
				return false;
		}
		return true;
	}
	
	public static bool isBookRead(WbPetType petBook, int bookNr)
	{
		return readBooksCounter[(int)petBook, bookNr];
	}
	
	public void setState(WbObjectState stateObject)
	{
		if(!saveBooks)
			return;
		
		try
		{
			foreach(string attributKey in stateObject.getAttributeKeys())
			{
				switch(attributKey)
				{
					// The value holds six rows joined by '#', each with five "True"/"False" words
					// joined by spaces, as getState writes them. Row i is mapped to a pet type by
					// the switch below, and each bought book is also reported as bought to the
					// content provider.
					case "BOOKS_BUYED":
						// Stückelt die Listen wieder in Teile zurück
						string[] arrays = stateObject.getStringAttribute("BOOKS_BUYED").Split('#');
						for(int i = 0; i<arrays.Length; i++)
						{
							string[] bools = arrays[i].Split(' ');
							for(int j = 0; j<bools.Length; j++)
							{
								if(Convert.ToBoolean(bools[j]))
								{
									// Erkenne den Contentnamen des Buches
									string bookName = "";
									switch(i)
									{
										case 0:	// Cat
											bookName = "BookCat_" + j;
											buyedBooksCounter[(int)WbPetType.Cat,j] = true;
											break;
										case 1:	// Dog
											bookName = "BookDog_" + j;
											buyedBooksCounter[(int)WbPetType.Dog,j] = true;
											break;
										case 2:	// Foal
											bookName = "BookFoal_" + j;
											buyedBooksCounter[(int)WbPetType.Foal,j] = true;
											break;
										case 3:	// Horse
											bookName = "BookHorse_" + j;
											buyedBooksCounter[(int)WbPetType.Horse,j] = true;
											break;
										case 4:	// Pig
											bookName = "BookPig_" + j;
											buyedBooksCounter[(int)WbPetType.Pig,j] = true;
											break;
										case 5:	// Rabbit
											bookName = "BookRabbit_" + j;
											buyedBooksCounter[(int)WbPetType.Rabbit,j] = true;
											break;
									}
									WbContentData cd = WbContentProvider.getContentData(bookName);
									// Content unknown to the provider is skipped, but its flag has
									// already been set above.
									if(cd != null)
									{
										cd.contentBought();
										contentChange(bookName);
									}
								}
							}
						}
						break;
					case "BOOKS_READ":
						string[] arrays2 = stateObject.getStringAttribute("BOOKS_READ").Split('#');
						for(int i = 0; i<arrays2.Length; i++)
						{
							string[] bools = arrays2[i].Split(' ');
							for(int j = 0; j<bools.Length; j++)
							{
								// Unlike BOOKS_BUYED, row i is written straight into row i of the
								// table, with no pet-type switch.
								readBooksCounter[i,j] = Convert.ToBoolean(bools[j]);
							}
						}
						break;
				}
			}
		}
		catch (KeyNotFoundException)
		{
			// Only a missing key is caught here. A malformed flag word makes Convert.ToBoolean
			// throw a FormatException that leaves this method, and any flags set before the
			// failure stay set.
			WbMessageConsole.printMessage("WbBookshelf: " + "Fehler beim setzen des Status von " + name, WbMessageType.Error);
		}
	}
	
	public WbObjectState getState()
	{
		WbObjectState state = new WbObjectState(this.getFullPrefabPath());
		if(saveBooks)
		{
			string savestring = "";
			// Produces e.g. "True False False False False#False ...", with a space after columns 0
			// to 3 and a '#' after rows 0 to 4, so there is no trailing separator.
			for(int i=0; i<6; i++)
			{
				for(int j=0; j<5; j++)
				{
					savestring = savestring + buyedBooksCounter[i,j];
					if(j < 4)
						savestring = savestring + " ";
				}
				if(i < 5)
					savestring = savestring + "#";
			}
			state.addStringAttribute("BOOKS_BUYED", savestring);
			
			savestring = "";
			for(int i=0; i<6; i++)
			{
				for(int j=0; j<5; j++)
				{
					savestring = savestring + readBooksCounter[i,j];
					if(j < 4)
						savestring = savestring + " ";
				}
				if(i < 5)
					savestring = savestring + "#";
			}
			state.addStringAttribute("BOOKS_READ", savestring);
		}
		
		return state;
	}
	
	public static void registerBookObserver(WbBookObserver observer) {
		// Duplicates are ignored, so each observer is notified once per book read.
		if(!WbBookshelf.observer.Contains(observer)){
			WbBookshelf.observer.Add(observer);	
		}
	}
	
	public static void removeBookObserver(WbBookObserver observer) {
		WbBookshelf.observer.Remove(observer);
	}
	
	public void contentChange(string contentName)
	{
		// Drops the last two characters, so "BookPig_4" becomes "BookPig" and the final character
		// "4" is used as the column. This works for names ending in an underscore and one digit;
		// any other prefix matches no case and changes nothing.
		string contentTypeString = contentName.Substring(0, contentName.Length-2);

		switch(contentTypeString)
		{
			case "BookCat":
				int id1 = Convert.ToInt32(contentName.Substring(contentName.Length-1,1));
				buyedBooksCounter[(int)WbPetType.Cat, id1] = true;
				break;
			case "BookPig":
				int id2 = Convert.ToInt32(contentName.Substring(contentName.Length-1,1));
				buyedBooksCounter[(int)WbPetType.Pig, id2] = true;
				break;
			case "BookFoal":
				int id3 = Convert.ToInt32(contentName.Substring(contentName.Length-1,1));
				buyedBooksCounter[(int)WbPetType.Foal, id3] = true;
				break;
			case "BookHorse":
				int id4 = Convert.ToInt32(contentName.Substring(contentName.Length-1,1));
				buyedBooksCounter[(int)WbPetType.Horse, id4] = true;
				break;
			case "BookDog":
				int id5 = Convert.ToInt32(contentName.Substring(contentName.Length-1,1));
				buyedBooksCounter[(int)WbPetType.Dog, id5] = true;
				break;
			case "BookRabbit":
				int id6 = Convert.ToInt32(contentName.Substring(contentName.Length-1,1));
				buyedBooksCounter[(int)WbPetType.Rabbit, id6] = true;
				break;
		}
	}
}
