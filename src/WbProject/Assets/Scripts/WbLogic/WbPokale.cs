using System.Collections.Generic;
using UnityEngine;
using System;

//egänzt das Interface WbPersistanceable

public class WbPokale : WbGameObject, WbPersistanceable, WbStateable {

	/// <summary>
	/// Five unlock flags, indexed by (int)WbSpecialPrizeType. They are set only by check(WbMgType,
	/// int), and saved and loaded as "SPEZIALPOKALE" with one 0/1 token per slot.
	/// </summary>
	public bool[] specialPrizes;			

	/// <summary>
	/// The pet trophies sit at (int)pet and the mini game categories at slots 6 to 10, all in this
	/// one array. A pet type cast to 6 or more would overwrite a category trophy. A category code
	/// above 10 would need a larger array.
	/// </summary>
	public WbPokalType[] prizes;			// Array: Alle Pokale
	
	/// <summary>
	/// The running point total per mini game, indexed by (int)WbMgType. check reads 33 distinct
	/// types from it, so every WbMgType used here must cast below 34.
	/// </summary>
	private int[] mgSums = new int[34];
	
	/// <summary>
	/// Set only in wbStart. Every static method here dereferences it, so none of them may run
	/// before wbStart.
	/// </summary>
	public static WbPokale instance;

	public static WbPokale getInstance() {
		return instance;
	}
	
	private static int timeToWaitAfterPopUp = 3;
	//Wird nach dem Start ausgeführt - definiert die sgenannten Pokale
	public override void wbStart() {			// legt los, wenn hierarchisch unterster nicht aktiver Knoten des Spielscriptobjekt aktiv geschaltet
		// The arrays below are rebuilt here, which clears all trophies, unlocks and sums. State
		// loaded through setState before this call would be lost.
		base.wbStart();
		instance = this;

		instance = this;
		// 5 Kategorien
		specialPrizes = new bool[5];
		
		//Alle möglichen Prämien ohne weitere Berdeutung, wird mit einem Pokaltype gefüllt
		prizes = new WbPokalType[]{WbPokalType.None, WbPokalType.None, WbPokalType.None, 
								   WbPokalType.None, WbPokalType.None, WbPokalType.None, 
								   WbPokalType.None, WbPokalType.None, WbPokalType.None,
								   WbPokalType.None, WbPokalType.None};

		//alle möglichen Mini Games mit insgesamt 34 Inidzes
		mgSums = new int[34];


	}
			
	/// <summary>
	/// Grants a pet trophy from the healed count in WbPetCounter. The tier thresholds are shared by
	/// all species, and only the prize amounts differ per species. A pet type without a case here
	/// changes nothing.
	/// </summary>
	public static void check (WbPetType pet) {
			
		// The balance values are read as floats. The cast to int when paying out drops any
		// fraction, so 12.9 becomes 12.
		float prize;
		//für jede Tierart gibt es einen eigenen case
		switch (pet) {

		//cat = Katze
		//überprüft ob die gesamzahl aller (aktiven) geheilten Katzen zu einem Pokal führt
		case WbPetType.Cat:

			//1. wenn die Anzahl der geheilten Katze, der Balance für gold entspricht
			if (WbPetCounter.getCounter(pet) == WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_CONDITION_HEALEDANIMALS")) {
				//Prämie wird aus der Balance entnommen und dementsprechend auf vet gesetzt (+=)
				prize = WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_PRIZE_CAT");
				// This branch is reached only when the count equals the gold threshold exactly,
				// not when it passes it. Each call at a matching count pays the prize again and
				// queues another popup. So check should run once per change of the counter. Gold
				// is tested first, so if two tiers share a threshold, only gold is granted.
				WbVet.getInstance().setMoney(WbVet.getInstance().getMoney() + (int)prize);
				
				//zugehöriges Tier(Index) wird nun in diesem case mit gold gleichgesetzt
				instance.prizes[(int)pet] = WbPokalType.Gold;
				
				//erzeugen der benötigten Aktion (pet der diese Aktion hat = Index der Tierart als ID)
				WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_DIAG_POPUP_HEAD", "03_08_AWARD_DIAG_POPUP_TEXT", (int)pet, WbPopup.itemToShow.GOLD));
				
				//2. wenn die Anzahl der geheilten Katze, der Balance für silber entspricht
			} else if (WbPetCounter.getCounter(pet) == WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_CONDITION_HEALEDANIMALS")) {
				//Prämie wird aus der Balance entnommen und dementsprechend auf vet gesetzt (+=)
				prize = WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_PRIZE_CAT");
				WbVet.getInstance().setMoney(WbVet.getInstance().getMoney() + (int)prize);		

				//zugehöriges Tier(Index) wird nun in diesem case mit Pokaltype:silber gleichgesetzt
				instance.prizes[(int)pet] = WbPokalType.Silver;

				//erzeugen der benötigten Aktion (pet der diese Aktion hat = Index der Tierart als ID)
				WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_DIAG_POPUP_HEAD", "03_08_AWARD_DIAG_POPUP_TEXT", (int)pet, WbPopup.itemToShow.SILVER));

				//3. wenn die Anzahl der geheilten Katze, der Balance für bronze entspricht
			} else if (WbPetCounter.getCounter(pet) == WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_CONDITION_HEALEDANIMALS")) {
				//Prämie wird aus der Balance entnommen und dementsprechend auf vet gesetzt (+=)
				prize = WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_PRIZE_CAT");
				WbVet.getInstance().setMoney(WbVet.getInstance().getMoney() + (int)prize);		
				
				//zugehöriges Tier(Index) wird nun in diesem case mit bronze gleichgesetzt
				instance.prizes[(int)pet] = WbPokalType.Bronze;

				//erzeugen der benötigten Aktion (pet der diese Aktion hat = Index der Tierart als ID)
				WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_DIAG_POPUP_HEAD", "03_08_AWARD_DIAG_POPUP_TEXT", (int)pet, WbPopup.itemToShow.BRONZE));
				
			}
			// The popup for a pet trophy takes (int)pet as its id, the same index used in prizes.
			break;

		    //dog = Hund
			//überprüft ob die gesamzahl aller (aktiven) geheilten Hunde zu einem Pokal führt
		case WbPetType.Dog:
			
			//1. wenn die Anzahl der geheilten Hunde, der Balance für gold entspricht
			if (WbPetCounter.getCounter(pet) == WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_CONDITION_HEALEDANIMALS")) {
				//Prämie wird aus der Balance entnommen und dementsprechend auf vet gesetzt (+=)
				prize = WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_PRIZE_DOG");
				WbVet.getInstance().setMoney(WbVet.getInstance().getMoney() + (int)prize);
								
				//zugehöriges Tier(Index) wird nun in diesem case mit gold gleichgesetzt
				instance.prizes[(int)pet] = WbPokalType.Gold;
												
				//erzeugen der benötigten Aktion (pet der diese Aktion hat = Index der Tierart als ID)
				WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_DIAG_POPUP_HEAD", "03_08_AWARD_DIAG_POPUP_TEXT", (int)pet, WbPopup.itemToShow.GOLD));
				
				//2. wenn die Anzahl der geheilten Hunde, der Balance für silber entspricht
			} else if (WbPetCounter.getCounter(pet) == WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_CONDITION_HEALEDANIMALS")) {
				//Prämie wird aus der Balance entnommen und dementsprechend auf vet gesetzt (+=)
				prize = WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_PRIZE_DOG");
				WbVet.getInstance().setMoney(WbVet.getInstance().getMoney() + (int)prize);		
								
				//zugehöriges Tier(Index) wird nun in diesem case mit silber gleichgesetzt
				instance.prizes[(int)pet] = WbPokalType.Silver;
				
				//erzeugen der benötigten Aktion  (pet der diese Aktion hat = Index der Tierart als ID)
				WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_DIAG_POPUP_HEAD", "03_08_AWARD_DIAG_POPUP_TEXT", (int)pet, WbPopup.itemToShow.SILVER));
				
				//3. wenn die Anzahl der geheilten Hunde, der Balance für bronze entspricht
			} else if (WbPetCounter.getCounter(pet) == WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_CONDITION_HEALEDANIMALS")) {
				//Prämie wird aus der Balance entnommen und dementsprechend auf vet gesetzt (+=)
				prize = WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_PRIZE_DOG");
				WbVet.getInstance().setMoney(WbVet.getInstance().getMoney() + (int)prize);		
				
				//zugehöriges Tier(Index) wird nun in diesem case mit bronze gleichgesetzt
				instance.prizes[(int)pet] = WbPokalType.Bronze;
				
				//erzeugen der benötigten Aktion (pet der diese Aktion hat = Index der Tierart als ID)
				WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_DIAG_POPUP_HEAD", "03_08_AWARD_DIAG_POPUP_TEXT", (int)pet, WbPopup.itemToShow.BRONZE));
				
			}
			break;

			//pig = Schein
		    //überprüft ob die gesamzahl aller (aktiven) geheilten Schweine zu einem Pokal führt
		case WbPetType.Pig:
			//1. wenn die Anzahl der geheilten Schweine, der Balance für gold entspricht
			if (WbPetCounter.getCounter(pet) == WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_CONDITION_HEALEDANIMALS")) {
				//Prämie wird aus der Balance entnommen und dementsprechend auf vet gesetzt (+=)
				prize = WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_PRIZE_PIG");
				WbVet.getInstance().setMoney(WbVet.getInstance().getMoney() + (int)prize);
								
				//zugehöriges Tier(Index) wird nun in diesem case mit gold gleichgesetzt
				instance.prizes[(int)pet] = WbPokalType.Gold;

				//erzeugen der benötigten Aktion (pet der diese Aktion hat = Index der Tierart als ID)
				WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_DIAG_POPUP_HEAD", "03_08_AWARD_DIAG_POPUP_TEXT", (int)pet, WbPopup.itemToShow.GOLD));
				
				//2. wenn die Anzahl der geheilten Schweine, der Balance für silber entspricht
			} else if (WbPetCounter.getCounter(pet) == WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_CONDITION_HEALEDANIMALS")) {
				//Prämie wird aus der Balance entnommen und dementsprechend auf vet gesetzt (+=)
				prize = WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_PRIZE_PIG");
				WbVet.getInstance().setMoney(WbVet.getInstance().getMoney() + (int)prize);		
								
				//zugehöriges Tier(Index) wird nun in diesem case mit silber gleichgesetzt
				instance.prizes[(int)pet] = WbPokalType.Silver;

				//erzeugen der benötigten Aktion  (pet der diese Aktion hat = Index der Tierart als ID)
				WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_DIAG_POPUP_HEAD", "03_08_AWARD_DIAG_POPUP_TEXT", (int)pet, WbPopup.itemToShow.SILVER));
				
				//3. wenn die Anzahl der geheilten Schweine, der Balance für bronze entspricht
			} else if (WbPetCounter.getCounter(pet) == WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_CONDITION_HEALEDANIMALS")) {
				//Prämie wird aus der Balance entnommen und dementsprechend auf vet gesetzt (+=)
				prize = WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_PRIZE_PIG");
				WbVet.getInstance().setMoney(WbVet.getInstance().getMoney() + (int)prize);		
				
				//zugehöriges Tier(Index) wird nun in diesem case mit bronze gleichgesetzt
				instance.prizes[(int)pet] = WbPokalType.Bronze;
				
				//erzeugen der benötigten Aktion (pet der diese Aktion hat = Index der Tierart als ID)
				WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_DIAG_POPUP_HEAD", "03_08_AWARD_DIAG_POPUP_TEXT", (int)pet, WbPopup.itemToShow.BRONZE));
				
			}
			break;
			
		    //rabbit = Hase
			//überprüft ob die gesamzahl aller (aktiven) geheilten Hasen zu einem Pokal führt
		case WbPetType.Rabbit:
			//1. wenn die Anzahl der geheilten Hasen, der Balance für gold entspricht
			if (WbPetCounter.getCounter(pet) == WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_CONDITION_HEALEDANIMALS")) {
				//Prämie wird aus der Balance entnommen und dementsprechend auf vet gesetzt (+=)
				prize = WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_PRIZE_RABBIT");
				WbVet.getInstance().setMoney(WbVet.getInstance().getMoney() + (int)prize);		
								
				//zugehöriges Tier(Index) wird nun in diesem case mit gold gleichgesetzt
				instance.prizes[(int)pet] = WbPokalType.Gold;

				//erzeugen der benötigten Aktion (pet der diese Aktion hat = Index der Tierart als ID)
				WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_DIAG_POPUP_HEAD", "03_08_AWARD_DIAG_POPUP_TEXT", (int)pet, WbPopup.itemToShow.GOLD));
				
				//2. wenn die Anzahl der geheilten Hasen, der Balance für silber entspricht
			} else if (WbPetCounter.getCounter(pet) == WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_CONDITION_HEALEDANIMALS")) {
				//Prämie wird aus der Balance entnommen und dementsprechend auf vet gesetzt (+=)
				prize = WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_PRIZE_RABBIT");
				WbVet.getInstance().setMoney(WbVet.getInstance().getMoney() + (int)prize);		
				
				//zugehöriges Tier(Index) wird nun in diesem case mit silber gleichgesetzt
				instance.prizes[(int)pet] = WbPokalType.Silver;

				//erzeugen der benötigten Aktion  (pet der diese Aktion hat = Index der Tierart als ID)
				WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_DIAG_POPUP_HEAD", "03_08_AWARD_DIAG_POPUP_TEXT", (int)pet, WbPopup.itemToShow.SILVER));
				
				//3. wenn die Anzahl der geheilten Hasen, der Balance für bronze entspricht
			} else if (WbPetCounter.getCounter(pet) == WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_CONDITION_HEALEDANIMALS")) {
				//Prämie wird aus der Balance entnommen und dementsprechend auf vet gesetzt (+=)
				prize = WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_PRIZE_RABBIT");
				WbVet.getInstance().setMoney(WbVet.getInstance().getMoney() + (int)prize);		
				
				//zugehöriges Tier(Index) wird nun in diesem case mit bronze gleichgesetzt
				instance.prizes[(int)pet] = WbPokalType.Bronze;

				//erzeugen der benötigten Aktion (pet der diese Aktion hat = Index der Tierart als ID)
				WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_DIAG_POPUP_HEAD", "03_08_AWARD_DIAG_POPUP_TEXT", (int)pet, WbPopup.itemToShow.BRONZE));
				
			}
			break;
			
			//horse = Pferd
			//überprüft ob die gesamzahl aller (aktiven) geheilten Pferde zu einem Pokal führt
		case WbPetType.Horse:
			//1. wenn die Anzahl der geheilten Pferde, der Balance für gold entspricht
			if (WbPetCounter.getCounter(pet) == WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_CONDITION_HEALEDANIMALS")) {
				//Prämie wird aus der Balance entnommen und dementsprechend auf vet gesetzt (+=)
				prize = WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_PRIZE_HORSE");
				WbVet.getInstance().setMoney(WbVet.getInstance().getMoney() + (int)prize);		
								
				//zugehöriges Tier(Index) wird nun in diesem case mit gold gleichgesetzt
				instance.prizes[(int)pet] = WbPokalType.Gold;
				
				//erzeugen der benötigten Aktion (pet der diese Aktion hat = Index der Tierart als ID)
				WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_DIAG_POPUP_HEAD", "03_08_AWARD_DIAG_POPUP_TEXT", (int)pet, WbPopup.itemToShow.GOLD));
				
				//2. wenn die Anzahl der geheilten Pferde, der Balance für silber entspricht
			} else if (WbPetCounter.getCounter(pet) == WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_CONDITION_HEALEDANIMALS")) {
				//Prämie wird aus der Balance entnommen und dementsprechend auf vet gesetzt (+=)
				prize = WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_PRIZE_HORSE");
				WbVet.getInstance().setMoney(WbVet.getInstance().getMoney() + (int)prize);		
				
				//zugehöriges Tier(Index) wird nun in diesem case mit silber gleichgesetzt
				instance.prizes[(int)pet] = WbPokalType.Silver;

				//erzeugen der benötigten Aktion  (pet der diese Aktion hat = Index der Tierart als ID)
				WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_DIAG_POPUP_HEAD", "03_08_AWARD_DIAG_POPUP_TEXT", (int)pet, WbPopup.itemToShow.SILVER));
				
				//3. wenn die Anzahl der geheilten Pferde, der Balance für bronze entspricht
			} else if (WbPetCounter.getCounter(pet) == WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_CONDITION_HEALEDANIMALS")) {
				//Prämie wird aus der Balance entnommen und dementsprechend auf vet gesetzt (+=)
				prize = WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_PRIZE_HORSE");
				WbVet.getInstance().setMoney(WbVet.getInstance().getMoney() + (int)prize);		
				
				//zugehöriges Tier(Index) wird nun in diesem case mit bronze gleichgesetzt
				instance.prizes[(int)pet] = WbPokalType.Bronze;

				//erzeugen der benötigten Aktion (pet der diese Aktion hat = Index der Tierart als ID)
				WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_DIAG_POPUP_HEAD", "03_08_AWARD_DIAG_POPUP_TEXT", (int)pet, WbPopup.itemToShow.BRONZE));
				
			}
			break;
			
			//foal = Fohlen
			//überprüft ob die gesamzahl aller (aktiven) geheilten Fohlen zu einem Pokal führt
		case WbPetType.Foal:
			//1. wenn die Anzahl der geheilten Fohlen, der Balance für gold entspricht
			if (WbPetCounter.getCounter(pet) == WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_CONDITION_HEALEDANIMALS")) {
				//Prämie wird aus der Balance entnommen und dementsprechend auf vet gesetzt (+=)
				prize = WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_PRIZE_FOAL");
				WbVet.getInstance().setMoney(WbVet.getInstance().getMoney() + (int)prize);		

				//zugehöriges Tier(Index) wird nun in diesem case mit gold gleichgesetzt
				instance.prizes[(int)pet] = WbPokalType.Gold;

				//erzeugen der benötigten Aktion (pet der diese Aktion hat = Index der Tierart als ID)
				WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_DIAG_POPUP_HEAD", "03_08_AWARD_DIAG_POPUP_TEXT", (int)pet, WbPopup.itemToShow.GOLD));
				
				//2. wenn die Anzahl der geheilten Fohlen, der Balance für silber entspricht
			} else if (WbPetCounter.getCounter(pet) == WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_CONDITION_HEALEDANIMALS")) {
				//Prämie wird aus der Balance entnommen und dementsprechend auf vet gesetzt (+=)
				prize = WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_PRIZE_FOAL");
				WbVet.getInstance().setMoney(WbVet.getInstance().getMoney() + (int)prize);		
								
				//zugehöriges Tier(Index) wird nun in diesem case mit silber gleichgesetzt
				instance.prizes[(int)pet] = WbPokalType.Silver;

				//erzeugen der benötigten Aktion  (pet der diese Aktion hat = Index der Tierart als ID)
				WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_DIAG_POPUP_HEAD", "03_08_AWARD_DIAG_POPUP_TEXT", (int)pet, WbPopup.itemToShow.SILVER));
				
				//3. wenn die Anzahl der geheilten Fohlen, der Balance für bronze entspricht
			} else if (WbPetCounter.getCounter(pet) == WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_CONDITION_HEALEDANIMALS")) {
				//Prämie wird aus der Balance entnommen und dementsprechend auf vet gesetzt (+=)
				prize = WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_PRIZE_FOAL");
				WbVet.getInstance().setMoney(WbVet.getInstance().getMoney() + (int)prize);		

				//zugehöriges Tier(Index) wird nun in diesem case mit bronze gleichgesetzt
				instance.prizes[(int)pet] = WbPokalType.Bronze;

				//erzeugen der benötigten Aktion (pet der diese Aktion hat = Index der Tierart als ID)
				WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_DIAG_POPUP_HEAD", "03_08_AWARD_DIAG_POPUP_TEXT", (int)pet, WbPopup.itemToShow.BRONZE));
				
			}
			break;
		}

	}
			
	//es folgen die Betrachtungen für Mini Games
	//insgesamt 5 Kategorien, für jeden einzelnen Lauf eine Überprüfung
	//Ablauf analog der Pets
	public static void check (WbMgType mgType, int points) {
		// Maps a mini game to one of five categories and grants at most one tier of that
		// category's trophy. It then tests the grand total of all mini games against the five
		// special prize thresholds. The points must already be included in mgSums when this runs,
		// which setSumPoints ensures.
		int sum = 0;
				
		float prize;
		// The category code doubles as the prizes slot and the popup id, so the codes 6 to 10 must
		// match the slots reserved in prizes.
		int check = 0;
		
		// An mgType in none of these lists leaves check at 0. No category trophy is then tested,
		// but the special prize tests below still run.
		if (mgType == WbMgType.PlayFoal01 || mgType == WbMgType.PlayHorse01 ||
		    mgType == WbMgType.PlayDog01 || mgType == WbMgType.PlayCat01 ||
		    mgType == WbMgType.PlayPig01 || mgType == WbMgType.PlayRabbit01 ||
		    mgType == WbMgType.PlayFoal02 || mgType == WbMgType.PlayHorse02 ||
		    mgType == WbMgType.PlayDog02 || mgType == WbMgType.PlayCat02 ||
		    mgType == WbMgType.PlayPig02 || mgType == WbMgType.PlayRabbit02) {
			check = 6;
		} else if (mgType == WbMgType.CleanFoal || mgType == WbMgType.CleanHorse ||
		           mgType == WbMgType.CleanDog || mgType == WbMgType.CleanCat ||
		           mgType == WbMgType.CleanPig || mgType == WbMgType.CleanRabbit) {
			check = 7;
		} else if (mgType == WbMgType.PetFoal || mgType == WbMgType.PetHorse ||
		           mgType == WbMgType.PetDog || mgType == WbMgType.PetCat ||
		           mgType == WbMgType.PetPig || mgType == WbMgType.PetRabbit) {
			check = 8;
		} else if (mgType == WbMgType.FeedFoal || mgType == WbMgType.FeedHorse ||
		           mgType == WbMgType.FeedDog || mgType == WbMgType.FeedCat ||
		           mgType == WbMgType.FeedPig || mgType == WbMgType.FeedRabbit) {
			check = 9;
		} else if (mgType == WbMgType.VetEat || mgType == WbMgType.VetSport ||
		           mgType == WbMgType.VetFreetime) {
			check = 10;
		}

		// Each case rebuilds its category sum from mgSums instead of keeping a separate total. A
		// mini game added to a category list above must also be added to its sum here and to the
		// grand total below.
		switch (check)
		{
		case 6:
			sum = WbPokale.getInstance().getSumPoints(WbMgType.PlayFoal01) + WbPokale.getInstance().getSumPoints(WbMgType.PlayHorse01) + 
				WbPokale.getInstance().getSumPoints(WbMgType.PlayDog01) + WbPokale.getInstance().getSumPoints(WbMgType.PlayCat01) +
					WbPokale.getInstance().getSumPoints(WbMgType.PlayPig01) + WbPokale.getInstance().getSumPoints(WbMgType.PlayRabbit01) +
						WbPokale.getInstance().getSumPoints(WbMgType.PlayFoal02) + WbPokale.getInstance().getSumPoints(WbMgType.PlayHorse02) +
							WbPokale.getInstance().getSumPoints(WbMgType.PlayDog02) + WbPokale.getInstance().getSumPoints(WbMgType.PlayCat02) +
								WbPokale.getInstance().getSumPoints(WbMgType.PlayPig02) + WbPokale.getInstance().getSumPoints(WbMgType.PlayRabbit02);
			// A tier fires only on the call that crosses its threshold: the total is at or above
			// it now, and was below it before these points. Example with a threshold of 100: 90
			// plus 15 gives 105, and 105 − 15 = 90 < 100, so it fires. A later 5 gives 110, and
			// 110 − 5 = 105, so it does not fire again. Zero or negative points never fire.
			if (sum >= WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_CONDITION_PLAY") && sum - points < WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_CONDITION_PLAY")) {
				
				// The tiers are else-if. If one call jumps across both the silver and gold
				// thresholds, only gold is paid and bronze and silver are skipped.
				prize = WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_PRIZE_PLAY");
				WbVet.getInstance().setMoney(WbVet.getInstance().getMoney() + (int)prize);				
				// The slot is overwritten, so it holds the last tier crossed. If the thresholds
				// rise from bronze to gold, that is the highest tier reached.
				instance.prizes[check] = WbPokalType.Gold;

				WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_MINI_POPUP_HEAD", "03_08_AWARD_MINI_POPUP_TEXT", check, WbPopup.itemToShow.GOLD));

			} else if (sum >= WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_CONDITION_PLAY") && sum - points < WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_CONDITION_PLAY")) {
				
				prize = WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_PRIZE_PLAY");
				WbVet.getInstance().setMoney(WbVet.getInstance().getMoney() + (int)prize);				
				instance.prizes[check] = WbPokalType.Silver;
				
				WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_MINI_POPUP_HEAD", "03_08_AWARD_MINI_POPUP_TEXT", check, WbPopup.itemToShow.SILVER));

			} else if (sum >= WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_CONDITION_PLAY") && sum - points < WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_CONDITION_PLAY")) {
				
				prize = WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_PRIZE_PLAY");
				WbVet.getInstance().setMoney(WbVet.getInstance().getMoney() + (int)prize);				
				instance.prizes[check] = WbPokalType.Bronze;
				
				WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_MINI_POPUP_HEAD", "03_08_AWARD_MINI_POPUP_TEXT", check, WbPopup.itemToShow.BRONZE));

			}
			break;
		// Same crossing rule and tier order as the play category, with the CLEAN balance keys.
		case 7:
			sum = WbPokale.getInstance().getSumPoints(WbMgType.CleanFoal) + WbPokale.getInstance().getSumPoints(WbMgType.CleanHorse) + 
				WbPokale.getInstance().getSumPoints(WbMgType.CleanDog) + WbPokale.getInstance().getSumPoints(WbMgType.CleanCat) +
					WbPokale.getInstance().getSumPoints(WbMgType.CleanPig) + WbPokale.getInstance().getSumPoints(WbMgType.CleanRabbit);
			if (sum >= WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_CONDITION_CLEAN") && sum - points < WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_CONDITION_CLEAN")) {
				
				prize = WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_PRIZE_CLEAN");
				WbVet.getInstance().setMoney(WbVet.getInstance().getMoney() + (int)prize);				
				instance.prizes[check] = WbPokalType.Gold;

				WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_MINI_POPUP_HEAD", "03_08_AWARD_MINI_POPUP_TEXT", check, WbPopup.itemToShow.GOLD));

			} else if (sum >= WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_CONDITION_CLEAN") && sum - points < WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_CONDITION_CLEAN")) {
				
				prize = WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_PRIZE_CLEAN");
				WbVet.getInstance().setMoney(WbVet.getInstance().getMoney() + (int)prize);
				instance.prizes[check] = WbPokalType.Silver;
				
				WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_MINI_POPUP_HEAD", "03_08_AWARD_MINI_POPUP_TEXT", check, WbPopup.itemToShow.SILVER));

			} else if (sum >= WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_CONDITION_CLEAN") && sum - points < WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_CONDITION_CLEAN")) {
				
				prize = WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_PRIZE_CLEAN");
				WbVet.getInstance().setMoney(WbVet.getInstance().getMoney() + (int)prize);
				instance.prizes[check] = WbPokalType.Bronze;
				
				WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_MINI_POPUP_HEAD", "03_08_AWARD_MINI_POPUP_TEXT", check, WbPopup.itemToShow.BRONZE));

			}
			break;
		// Same crossing rule and tier order, with the PET balance keys.
		case 8:
			sum = WbPokale.getInstance().getSumPoints(WbMgType.PetFoal) + WbPokale.getInstance().getSumPoints(WbMgType.PetHorse) + 
				WbPokale.getInstance().getSumPoints(WbMgType.PetDog) + WbPokale.getInstance().getSumPoints(WbMgType.PetCat) +
					WbPokale.getInstance().getSumPoints(WbMgType.PetPig) + WbPokale.getInstance().getSumPoints(WbMgType.PetRabbit);
			if (sum >= WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_CONDITION_PET") && sum - points < WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_CONDITION_PET")) {
				
				prize = WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_PRIZE_PET");
				WbVet.getInstance().setMoney(WbVet.getInstance().getMoney() + (int)prize);				
				instance.prizes[check] = WbPokalType.Gold;
				
				WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_MINI_POPUP_HEAD", "03_08_AWARD_MINI_POPUP_TEXT", check, WbPopup.itemToShow.GOLD));

			} else if (sum >= WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_CONDITION_PET") && sum - points < WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_CONDITION_PET")) {
				
				prize = WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_PRIZE_PET");
				WbVet.getInstance().setMoney(WbVet.getInstance().getMoney() + (int)prize);				
				instance.prizes[check] = WbPokalType.Silver;
				
				WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_MINI_POPUP_HEAD", "03_08_AWARD_MINI_POPUP_TEXT", check, WbPopup.itemToShow.SILVER));

			} else if (sum >= WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_CONDITION_PET") && sum - points < WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_CONDITION_PET")) {
				
				prize = WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_PRIZE_PET");
				WbVet.getInstance().setMoney(WbVet.getInstance().getMoney() + (int)prize);				
				instance.prizes[check] = WbPokalType.Bronze;
				
				WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_MINI_POPUP_HEAD", "03_08_AWARD_MINI_POPUP_TEXT", check, WbPopup.itemToShow.BRONZE));
			}
			break;
		// Same crossing rule and tier order, with the FEED balance keys.
		case 9:
			sum = WbPokale.getInstance().getSumPoints(WbMgType.FeedFoal) + WbPokale.getInstance().getSumPoints(WbMgType.FeedHorse) + 
				WbPokale.getInstance().getSumPoints(WbMgType.FeedDog) + WbPokale.getInstance().getSumPoints(WbMgType.FeedCat) +
					WbPokale.getInstance().getSumPoints(WbMgType.FeedPig) + WbPokale.getInstance().getSumPoints(WbMgType.FeedRabbit);
			if (sum >= WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_CONDITION_FEED") && sum - points < WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_CONDITION_FEED")) {
				
				prize = WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_PRIZE_FEED");
				WbVet.getInstance().setMoney(WbVet.getInstance().getMoney() + (int)prize);				
				instance.prizes[check] = WbPokalType.Gold;
				
				WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_MINI_POPUP_HEAD", "03_08_AWARD_MINI_POPUP_TEXT", check, WbPopup.itemToShow.GOLD));

			} else if (sum >= WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_CONDITION_FEED") && sum - points < WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_CONDITION_FEED")) {
				
				prize = WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_PRIZE_FEED");
				WbVet.getInstance().setMoney(WbVet.getInstance().getMoney() + (int)prize);				
				instance.prizes[check] = WbPokalType.Silver;
				WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_MINI_POPUP_HEAD", "03_08_AWARD_MINI_POPUP_TEXT", check, WbPopup.itemToShow.SILVER));

			} else if (sum >= WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_CONDITION_FEED") && sum - points < WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_CONDITION_FEED")) {
				
				prize = WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_PRIZE_FEED");
				WbVet.getInstance().setMoney(WbVet.getInstance().getMoney() + (int)prize);				
				instance.prizes[check] = WbPokalType.Bronze;
				
				WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_MINI_POPUP_HEAD", "03_08_AWARD_MINI_POPUP_TEXT", check, WbPopup.itemToShow.BRONZE));

			}
			break;
		// Same crossing rule and tier order over the three Vet games, with the REQUIREMENT balance
		// keys.
		case 10:
			sum = WbPokale.getInstance().getSumPoints(WbMgType.VetEat) + WbPokale.getInstance().getSumPoints(WbMgType.VetSport) + 
				WbPokale.getInstance().getSumPoints(WbMgType.VetFreetime);
			if (sum >= WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_CONDITION_REQUIREMENT") && sum - points < WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_CONDITION_REQUIREMENT")) {
				
				prize = WbBalanceDataProvider.getBalanceValue("POKAL_GOLD_PRIZE_REQUIREMENT");
				WbVet.getInstance().setMoney(WbVet.getInstance().getMoney() + (int)prize);			
				instance.prizes[check] = WbPokalType.Gold;
				WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_MINI_POPUP_HEAD", "03_08_AWARD_MINI_POPUP_TEXT", check, WbPopup.itemToShow.GOLD));

			} else if (sum >= WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_CONDITION_REQUIREMENT") && sum - points < WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_CONDITION_REQUIREMENT")) {
				
				prize = WbBalanceDataProvider.getBalanceValue("POKAL_SILVER_PRIZE_REQUIREMENT");
				WbVet.getInstance().setMoney(WbVet.getInstance().getMoney() + (int)prize);				
				instance.prizes[check] = WbPokalType.Silver;				
				WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_MINI_POPUP_HEAD", "03_08_AWARD_MINI_POPUP_TEXT", check, WbPopup.itemToShow.SILVER));

			} else if (sum >= WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_CONDITION_REQUIREMENT") && sum - points < WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_CONDITION_REQUIREMENT")) {
				
				prize = WbBalanceDataProvider.getBalanceValue("POKAL_BRONZE_PRIZE_REQUIREMENT");
				WbVet.getInstance().setMoney(WbVet.getInstance().getMoney() + (int)prize);				
				instance.prizes[check] = WbPokalType.Bronze;				
				WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_MINI_POPUP_HEAD", "03_08_AWARD_MINI_POPUP_TEXT", check, WbPopup.itemToShow.BRONZE));

			}
			break;
		}

		//durch check entsteht eine Summe deren Index so definiert ist,
		//dass er Kleidung/Frisur freischaltet
		//PLAY(Mini Games BASIS), 
		//CLEAN(Mini Games), 
		//FEED (Mini Games), 
		//PET (Mini Games), 
		//VET (Tor z. Tierarztpraxis)
		sum = WbPokale.getInstance().getSumPoints(WbMgType.PlayFoal01) + WbPokale.getInstance().getSumPoints(WbMgType.PlayHorse01) +
				  WbPokale.getInstance().getSumPoints(WbMgType.PlayDog01) + WbPokale.getInstance().getSumPoints(WbMgType.PlayCat01) +
					WbPokale.getInstance().getSumPoints(WbMgType.PlayPig01) + WbPokale.getInstance().getSumPoints(WbMgType.PlayRabbit01) +
						WbPokale.getInstance().getSumPoints(WbMgType.PlayFoal02) + WbPokale.getInstance().getSumPoints(WbMgType.PlayHorse02) +
							WbPokale.getInstance().getSumPoints(WbMgType.PlayDog02) + WbPokale.getInstance().getSumPoints(WbMgType.PlayCat02) +
							  WbPokale.getInstance().getSumPoints(WbMgType.PlayPig02) + WbPokale.getInstance().getSumPoints(WbMgType.PlayRabbit02) +
							    WbPokale.getInstance().getSumPoints(WbMgType.CleanFoal) + WbPokale.getInstance().getSumPoints(WbMgType.CleanHorse) +
						          WbPokale.getInstance().getSumPoints(WbMgType.CleanDog) + WbPokale.getInstance().getSumPoints(WbMgType.CleanCat) +
						           WbPokale.getInstance().getSumPoints(WbMgType.CleanPig) + WbPokale.getInstance().getSumPoints(WbMgType.CleanRabbit) +
						             WbPokale.getInstance().getSumPoints(WbMgType.PetFoal) + WbPokale.getInstance().getSumPoints(WbMgType.PetHorse) +
					                   WbPokale.getInstance().getSumPoints(WbMgType.PetDog) + WbPokale.getInstance().getSumPoints(WbMgType.PetCat) +
				                         WbPokale.getInstance().getSumPoints(WbMgType.PetPig) + WbPokale.getInstance().getSumPoints(WbMgType.PetRabbit) + 
					                       WbPokale.getInstance().getSumPoints(WbMgType.FeedFoal) + WbPokale.getInstance().getSumPoints(WbMgType.FeedHorse) +
					                         WbPokale.getInstance().getSumPoints(WbMgType.FeedDog) + WbPokale.getInstance().getSumPoints(WbMgType.FeedCat) +
						                       WbPokale.getInstance().getSumPoints(WbMgType.FeedPig) + WbPokale.getInstance().getSumPoints(WbMgType.FeedRabbit) +
						                         WbPokale.getInstance().getSumPoints(WbMgType.VetEat) + WbPokale.getInstance().getSumPoints(WbMgType.VetSport) + 
						                           WbPokale.getInstance().getSumPoints(WbMgType.VetFreetime);

		
		//1.Kategorie (Index=0) Kleidung (Unlock für allgemein 24h tauglich (immer abwaschbar))
		//   (explizit alle Miniiggelogic)
		//auf WbPokale wird das zugehörige Feld der Liste specialPrizes auf true gesetzt
		//und aktiv schaltet das Feld (Indexsuche in der Liste nach einem bereits auf true stehendem im Feld WbPokale)
		//durch die Aktion wird der Spieler auf diese/s Besonderheit/Prämie PopUp-aufmerksam gemacht
		if (sum >= WbBalanceDataProvider.getBalanceValue("SPECIALPRIZE_ALLDAYCLOTH") && sum - points < WbBalanceDataProvider.getBalanceValue("SPECIALPRIZE_ALLDAYCLOTH")) {
			// These five tests are independent ifs, not else-if. A single large addition can
			// unlock several special prizes at once and queue one popup for each. They use the
			// same crossing rule, so each unlock fires once as the grand total passes its
			// threshold.
			instance.specialPrizes[(int)WbSpecialPrizeType.allDayCloth] = true;						
			// The id −1 passes no trophy slot, unlike the pet popups (pet index) and category
			// popups (6 to 10).
			WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_SPECIALPRIZE_ALLDAYCLOTH_POPUP_HEAD", "03_08_AWARD_SPECIALPRIZE_ALLDAYCLOTH_POPUP_TEXT", -1, WbPopup.itemToShow.CLOTH));
		}
		
		//2. Kategorie (Index=1)Kleidung (Unlock für SPORTCLOTH)
		//   (explizit alle Minigamelogic)
		//auf WbPokale wird das zugehörige Feld der Liste specialPrizes auf true gesetzt
		//und aktiv schaltet das Feld (Indexsuche in der Liste nach einem bereits auf true stehendem im Feld WbPokale)
		//durch die Aktion wird der Spieler auf diese/s Besonderheit/Prämie PopUp-aufmerksam gemacht
		if (sum >= WbBalanceDataProvider.getBalanceValue("SPECIALPRIZE_SPORTCLOTH") && sum - points < WbBalanceDataProvider.getBalanceValue("SPECIALPRIZE_SPORTCLOTH")) {
			instance.specialPrizes[(int)WbSpecialPrizeType.sportCloth] = true;						
			WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_SPECIALPRIZE_SPORTCLOTH_POPUP_HEAD", "03_08_AWARD_SPECIALPRIZE_SPORTCLOTH_POPUP_TEXT", -1, WbPopup.itemToShow.CLOTH));
		}
		
		//3. Kategorie (Index=2)Kleidung (Unlock für SLEEPCLOTH)
		//   (explizit alle Minigamelogic)
		//auf WbPokale wird das zugehörige Feld der Liste specialPrizes auf true gesetzt
		//und aktiv schaltet das Feld (Indexsuche in der Liste nach einem bereits auf true stehendem im Feld WbPokale)
		//durch die Aktion wird der Spieler auf diese/s Besonderheit/Prämie PopUp-aufmerksam gemacht
		if (sum >= WbBalanceDataProvider.getBalanceValue("SPECIALPRIZE_SLEEPCLOTH") && sum - points < WbBalanceDataProvider.getBalanceValue("SPECIALPRIZE_SLEEPCLOTH")) {
			instance.specialPrizes[(int)WbSpecialPrizeType.sleepCloth] = true;						
			WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_SPECIALPRIZE_SLEEPCLOTH_POPUP_HEAD", "03_08_AWARD_SPECIALPRIZE_SLEEPCLOTH_POPUP_TEXT", -1, WbPopup.itemToShow.CLOTH));
		}
		
		//4. Kategorie (Index=3)Frisur(Unlock für Hairstyle)
		//   (explizit alle Minigamelogic)
		//auf WbPokale wird das zugehörige Feld der Liste specialPrizes auf true gesetzt
		//und aktiv schaltet das Feld (Indexsuche in der Liste nach einem bereits auf true stehendem im Feld WbPokale)
		//durch die Aktion wird der Spieler auf diese/s Besonderheit/Prämie PopUp-aufmerksam gemacht
		if (sum >= WbBalanceDataProvider.getBalanceValue("SPECIALPRIZE_HAIRSTYLE") && sum - points < WbBalanceDataProvider.getBalanceValue("SPECIALPRIZE_HAIRSTYLE")) {
			instance.specialPrizes[(int)WbSpecialPrizeType.hairStyle] = true;						
			WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_SPECIALPRIZE_HAIRSTYLE_POPUP_HEAD", "03_08_AWARD_SPECIALPRIZE_HAIRSTYLE_POPUP_TEXT", -1, WbPopup.itemToShow.HAIR));
		}
		
		//5. Kategorie (Index=4)Frisurfarbe(Unlock für Haircolor)
		//   (explizit alle Minigamelogic)
		//auf WbPokale wird das zugehörige Feld der Liste specialPrizes auf true gesetzt
		//und aktiv schaltet das Feld (Indexsuche in der Liste nach einem bereits auf true stehendem im Feld WbPokale)
		//durch die Aktion wird der Spieler auf diese/s Besonderheit/Prämie PopUp-aufmerksam gemacht
		if (sum >= WbBalanceDataProvider.getBalanceValue("SPECIALPRIZE_HAIRCOLOR") && sum - points < WbBalanceDataProvider.getBalanceValue("SPECIALPRIZE_HAIRCOLOR")) {
			instance.specialPrizes[(int)WbSpecialPrizeType.hairColor] = true;						
			WbGameLogicManager.getInstance().addAction(new WbActShowPokalPopUp("03_08_AWARD_SPECIALPRIZE_HAIRCOLOR_POPUP_HEAD", "03_08_AWARD_SPECIALPRIZE_HAIRCOLOR_POPUP_TEXT", -1, WbPopup.itemToShow.HAIRCOLOUR));
		}

	}

	
	/// <summary>
	/// Returns the stored tier for a pet, read straight from prizes at (int)pet. A slot never
	/// awarded keeps the None it got in wbStart.
	/// </summary>
	public static WbPokalType getPokal (WbPetType pet) {
		//für ein spezielles Pet (Tier) wird einer von drei Pokaltypen (Gold, Silber, Bronze) bzw. kein Pokal (None) als Ergebnis geliefert
		WbPokalType result = instance.prizes[(int)pet];
		
		return result;
	}
	
	//für Mini Games
	public static WbPokalType getPokal (int miniGame) {
		
		// miniGame is a raw prizes index, so the category codes 6 to 10 from check are what
		// callers pass here. Any value outside 0 to 10 throws IndexOutOfRangeException.
		WbPokalType result = instance.prizes[miniGame];
		
		return result;
	}
	
	//getSpecialPrize wird für alle und einzeln aufgerufen (für alle Mini Games, Spiele, Tiere)
	//es wird zu einer bestimmten Kategorie (Liste specialPrizes) ein Wert zurückgegeben,
	//dieser kann nun im aufrufenden Element genutzt werden für zb den Aufruf der richtigen Kleidung, Frisur, GUI, Overlay....
	public static bool getSpecialPrize (WbSpecialPrizeType prize) {
		// Reads the flag at (int)prize. Values must stay within the five slots created in wbStart.
		return instance.specialPrizes[(int)prize];
	}
	
	//Getter: für einen speziellen mgType(Mini Game) wird der gesetzte Punktewer zurückgeliefert
	public int getSumPoints(WbMgType mgType) {
		// This is the running total for one mini game since wbStart or since the last setState,
		// not the score of a single run.
		return mgSums[(int)mgType];
	}
	
	//Setter: addiert für einen bestimmten mgType(Mini-Game) die Punkte zur Summe und prüft die Pokale
	public void setSumPoints(WbMgType mgType, int points) {
		// The points are added before check on purpose. check computes the previous total as the
		// sum minus these points, so calling check first would shift every threshold test by one
		// run.
		mgSums[(int)mgType] += points;
		check(mgType, points);
	}
	
			
	/// <summary>
	/// Restores the three arrays from space-separated strings written by getState. The order of the
	/// keys does not matter, and a missing key leaves that array as wbStart built it.
	/// </summary>
	public void setState(WbObjectState stateObject) {
		
		try {			
			
			var keys = stateObject.getAttributeKeys();

			foreach (var attributeKey in keys) {
				switch (attributeKey) {
				case "SPEZIALPOKALE":
					// Trim removes the trailing space getState appends, so the split yields no
					// empty last token. Tokens must be separated by exactly one space, because an
					// empty token makes Convert.ToInt32 throw FormatException.
					var sStates = stateObject.getStringAttribute("SPEZIALPOKALE").Trim().Split(new char[]{' '});
					for (int i = 0; i < sStates.Length; i++) {
						// Only the value 1 unlocks a slot, and any other number clears it. More
						// tokens than the five slots throws IndexOutOfRangeException, and fewer
						// leave the remaining slots unchanged.
						if (System.Convert.ToInt32(sStates[i]) == 1) {
							specialPrizes[i] = true;
						} else {
							specialPrizes[i] = false;
						}
					}
					break;
				case "POKALE":
					var pokStates = stateObject.getStringAttribute("POKALE").Trim().Split(new char[]{' '});
					for (int i = 0; i < pokStates.Length; i++) {
						// Each token is the integer value of WbPokalType as getState wrote it. The
						// position is the prizes slot, so pet and category slots come back in
						// place only if the layout of 11 slots is unchanged.
						prizes[i] = (WbPokalType) System.Convert.ToInt32(pokStates[i]);
					}
					break;
				case "MG_SUMS":
					var sumStates = stateObject.getStringAttribute("MG_SUMS").Trim().Split(new char[]{' '});
					for (int i = 0; i < sumStates.Length; i++) {
						// The position is (int)WbMgType. Reordering that enum would attach saved
						// points to the wrong mini games.
						mgSums[i] = System.Convert.ToInt32(sumStates[i]);
					}
					break;
				}
			}
		} catch (KeyNotFoundException) {
			WbMessageConsole.printMessage("WbPetCounter: Fehler beim setzen des Status von " + name, WbMessageType.Error);
		}
	}
	
	/// <summary>
	/// Writes each array as integers joined by spaces, in index order, each followed by a space.
	/// setState reads back exactly this format.
	/// </summary>
	public WbObjectState getState() {
		WbObjectState stateObject = new WbObjectState(this.getFullPrefabPath());
		
		string prokString = "";
		for (int i = 0; i < prizes.Length; i++) {
			// The enum is stored as its integer value, so its numbering must stay stable for saved
			// games to load.
			prokString += (int)prizes[i] + " ";
		}
		stateObject.addStringAttribute("POKALE", prokString);
		
		string sString = "";
		for (int i = 0; i < specialPrizes.Length; i++) {
			if (specialPrizes[i]) {
				// Example: five unlocks with only the first one set give "1 0 0 0 0 ".
				sString += 1 + " ";
			} else {
				sString += 0 + " ";
			}
		}
		stateObject.addStringAttribute("SPEZIALPOKALE", sString);
		
		string sumString = "";
		for (int i = 0; i < mgSums.Length; i++) {
			sumString += mgSums[i] + " ";
		}
		stateObject.addStringAttribute("MG_SUMS", sumString);
		
		return stateObject;
	}

}
