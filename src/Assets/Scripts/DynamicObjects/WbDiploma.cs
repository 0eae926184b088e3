/*
 * Shows one diploma mesh for each pet type whose books have all been read, refreshing on every
 * notification from the bookshelf it registers with at start.
 */
using UnityEngine;

public class WbDiploma  : WbEmptyGameObject, WbBookObserver {
	public MeshRenderer[] diplomaRenderer;
	
	public override void wbStart()
	{
		base.wbStart();
		WbBookshelf.registerBookObserver(this);
		// Dummy arguments set the initial state; bookRead ignores both and rechecks six pet types,
		// so diplomaRenderer needs at least six entries.
		bookRead(WbPetType.Cat,-1); 
		
	}

	public override bool wbDelete()
	{
		for (int i = 0; i < diplomaRenderer.Length; ++i) {
			diplomaRenderer[i].enabled = false;
		}
		WbBookshelf.removeBookObserver(this);
		return false;	
	}
	
	public void bookRead(WbPetType petBook, int bookNr)
	{
		diplomaRenderer[0].enabled = WbBookshelf.allBooksRead(WbPetType.Cat);
		diplomaRenderer[1].enabled = WbBookshelf.allBooksRead(WbPetType.Pig);
		diplomaRenderer[2].enabled = WbBookshelf.allBooksRead(WbPetType.Foal);
		diplomaRenderer[3].enabled = WbBookshelf.allBooksRead(WbPetType.Horse);
		diplomaRenderer[4].enabled = WbBookshelf.allBooksRead(WbPetType.Dog);
		diplomaRenderer[5].enabled = WbBookshelf.allBooksRead(WbPetType.Rabbit);
		
	}
}
