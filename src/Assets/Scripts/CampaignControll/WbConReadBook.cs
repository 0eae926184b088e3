/// <summary>
/// Condition on the books of one pet type read on the bookshelf: either the single volume given by
/// BOOK_NR, or every volume from 0 through BOOK_UNTIL_NR. The first checkCondition registers the
/// observer and seeds the result from the shelf's current state. After that, bookRead updates the
/// result as books are read, and booksRead keeps per-volume flags for saving.
/// </summary>
public class WbConReadBook : WbCondition, WbBookObserver {
   private WbPetType petBook;
   private int bookNr = -1;
   private int bookUntilNr = -1;
   /// <summary>
   /// One flag per volume, 0 to 4; only the range mode fills it.
   /// </summary>
   private bool[] booksRead = new bool[5];

   private bool state = false;
   private bool isRegisterd = false;

   public WbConReadBook() {
   }

   public override bool checkCondition() {
      // Seeding from the shelf on the first call lets books read before registration count.
      if (!isRegisterd) {
         WbBookshelf.registerBookObserver(this);
         if (bookNr > -1)
            state = WbBookshelf.isBookRead(petBook, bookNr);

         if (bookUntilNr > -1) {
            for (int i = 0; i <= 4; ++i)
               booksRead[i] = WbBookshelf.isBookRead(petBook, i);
            state = true;
            // Example: with BOOK_UNTIL_NR 2 and volumes 0 and 2 read, the result stays false until
            // volume 1 is read.
            for (int i = 0; i <= bookUntilNr; ++i)
               state = state && booksRead[i];
         }

         isRegisterd = true;
      }

      return state;
   }

   public void bookRead(WbPetType petBook, int bookNr) {
      if (this.bookNr > -1) {
         // Single mode latches true once the matching volume is read.
         state = state || ((petBook == this.petBook) && (bookNr == this.bookNr));
      } else {
         if (petBook == this.petBook) {
            // The volume index must be between 0 and 4, or the array access throws.
            booksRead[bookNr] = true;
            state = true;
            for (int i = 0; i <= bookUntilNr; ++i)
               state = state && booksRead[i];
         }
      }
   }

   public override void setParameter(string key, string value) {
      switch (key) {
         case "PET_BOOK":
            petBook = (WbPetType)System.Convert.ToInt32(value);
            break;
         case "BOOK_NR":
            bookNr = System.Convert.ToInt32(value);
            break;
         case "BOOK_UNTIL_NR":
            bookUntilNr = System.Convert.ToInt32(value);
            break;
      }
   }

   public override string getStateString() {
      if (bookNr > -1)
         return "Ueberpruefe Buch " + petBook + " Band " + bookNr;
      return "Ueberpruefe Buch " + petBook + " bis Band " + bookUntilNr;
   }

   public override string getConditionState() {
      string conState = "";
      // Writes the five flags as True/False words separated by spaces.
      for (int i = 0; i < booksRead.Length; i++) {
         conState += booksRead[i];
         if (i < booksRead.Length - 1)
            conState += " ";
      }
      return conState;
   }

   public override void setConditionState(string stateString) {
      // Reads the tokens from the second one onward into volumes 0 upward; the first token is
      // skipped.
      for (int i = 1; i < stateString.Split(' ').Length; i++) {
         booksRead[i - 1] = System.Convert.ToBoolean(stateString.Split(' ')[i]);
      }
   }
}
