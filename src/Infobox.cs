/*
 * Shows the preview of one card, chosen by a 1-based id, after hiding every other preview.
 * ShowInfo rebuilds the id-to-preview table from the Inspector fields on each call. It then turns
 * on the matching preview and asks it to show its price, except for the four hero cards. Previews
 * are found for hiding by the "cardpreview" tag, so only objects with that tag are switched off.
 */
using UnityEngine;
using UnityEngine.UI;

using Spine;

public class Infobox : MonoBehaviour {

	/// <summary>
	/// Rebuilt by ShowInfo on each call, so any values assigned here in the Inspector are replaced
	/// by the single fields below.
	/// </summary>
	public GameObject[] cardsPreview;

	public GameObject cardBASEPreview,
					  cardATTACKPreview,
					  cardFIREBALLPreview,
					  cardMAGICSHIELDPreview,
					  cardMAGNETPreview,
					  cardDETECTIONPreview,
					  cardSLEEPPreview,
					  cardREGENERATIONPreview,
					  cardVAMPIRISEPreview,
					  cardMERCENARYPreview,
					  cardCOINSUPPreview,
					  cardREFLECTIONPreview,
					  cardTPCHANGEPreview,
					  cardBOSSATTACKPreview,
					  cardBOSSDEFFPreview,
					  cardBARBAR01Preview,
					  cardTHIEF01Preview,
					  cardSORCERER01Preview,
					  cardPALADIN01Preview,
					  cardPOISONSTABPreview,
					  cardDEADARMPreview,
					  cardPARALYZEPreview,
					  cardSWAPPreview,
					  cardEVILBLOODPreview,
					  cardMERCENARYPLUSPreview,
					  cardNIGHTSHADOWPreview,
					  cardCARDSHREDPreview,
					  cardMAXLIFEUPPreview,
					  cardMINIONFATALKILLPreview,
					  cardWENDIGOPreview,
					  cardBACKUPPreview,
					  cardFAIRPLAYPreview,
					  cardHEALINGSPREEPreview,
					  cardBALANCEPreview,
					  cardGODMODEPreview;
	
	public void ShowInfo(string kind, int idNumber) {
		//hide info about cards
		HideAllPreview();

		//show card info about cards
		print (idNumber);
		// A new 35-slot array is made on each call. The index is the id minus one, so ids 1 to 35
		// are valid and any other id throws on lookup.
		cardsPreview = new GameObject[35];

		cardsPreview[0] = cardBASEPreview;
		cardsPreview[1] = cardATTACKPreview;
		cardsPreview[2] = cardFIREBALLPreview;
		cardsPreview[3] = cardMAGICSHIELDPreview;
		cardsPreview[4] = cardMAGNETPreview;
		cardsPreview[5] = cardDETECTIONPreview;
		cardsPreview[6] = cardSLEEPPreview;
		cardsPreview[7] = cardREGENERATIONPreview;
		cardsPreview[8] = cardVAMPIRISEPreview;
		cardsPreview[9] = cardMERCENARYPreview;
		cardsPreview[10] = cardCOINSUPPreview;
		cardsPreview[11] = cardREFLECTIONPreview;
		cardsPreview[12] = cardTPCHANGEPreview;
		cardsPreview[13] = cardBOSSATTACKPreview;
		cardsPreview[14] = cardBOSSDEFFPreview;
		cardsPreview[15] = cardBARBAR01Preview;
		cardsPreview[16] = cardTHIEF01Preview;
		cardsPreview[17] = cardSORCERER01Preview;
		cardsPreview[18] = cardPALADIN01Preview;
		cardsPreview[19] = cardPOISONSTABPreview;
		cardsPreview[20] = cardDEADARMPreview;
		cardsPreview[21] = cardPARALYZEPreview;
		cardsPreview[22] = cardSWAPPreview;
		cardsPreview[23] = cardEVILBLOODPreview;
		cardsPreview[24] = cardMERCENARYPLUSPreview;
		cardsPreview[25] = cardNIGHTSHADOWPreview;
		cardsPreview[26] = cardCARDSHREDPreview;
		cardsPreview[27] = cardMAXLIFEUPPreview;
		cardsPreview[28] = cardMINIONFATALKILLPreview;
		cardsPreview[29] = cardWENDIGOPreview;
		cardsPreview[30] = cardBACKUPPreview;
		cardsPreview[31] = cardFAIRPLAYPreview;
		cardsPreview[32] = cardHEALINGSPREEPreview;
		cardsPreview[33] = cardBALANCEPreview;
		cardsPreview[34] = cardGODMODEPreview;

		// Kinds other than "card" only hide the previews.
		if (kind == "card") {
			cardsPreview[idNumber-1].SetActive (true);
			//no price info for hero cards
			if (idNumber < 16 || idNumber > 19) {
				cardsPreview[idNumber-1].GetComponent<CardPreview>().ShowPrice(0);
			}
		}
	}

	public void HideAllPreview() {
		// FindGameObjectsWithTag returns only active objects, which are the only ones that need
		// hiding. It runs before the new preview is turned on, so that preview stays visible.
		GameObject[] cardsPreviewTags = GameObject.FindGameObjectsWithTag ("cardpreview");
		for (int i = 0; i < cardsPreviewTags.Length; i++) {
			cardsPreviewTags[i].SetActive(false);
		}
	}


	/// <summary>
	/// Writes the same table as ShowInfo but allocates nothing, so cardsPreview must already hold
	/// at least 35 slots.
	/// </summary>
	private void InitializePreview(){
		cardsPreview[0] = cardBASEPreview;
		cardsPreview[1] = cardATTACKPreview;
		cardsPreview[2] = cardFIREBALLPreview;
		cardsPreview[3] = cardMAGICSHIELDPreview;
		cardsPreview[4] = cardMAGNETPreview;
		cardsPreview[5] = cardDETECTIONPreview;
		cardsPreview[6] = cardSLEEPPreview;
		cardsPreview[7] = cardREGENERATIONPreview;
		cardsPreview[8] = cardVAMPIRISEPreview;
		cardsPreview[9] = cardMERCENARYPreview;
		cardsPreview[10] = cardCOINSUPPreview;
		cardsPreview[11] = cardREFLECTIONPreview;
		cardsPreview[12] = cardTPCHANGEPreview;
		cardsPreview[13] = cardBOSSATTACKPreview;
		cardsPreview[14] = cardBOSSDEFFPreview;
		cardsPreview[15] = cardBARBAR01Preview;
		cardsPreview[16] = cardTHIEF01Preview;
		cardsPreview[17] = cardSORCERER01Preview;
		cardsPreview[18] = cardPALADIN01Preview;
		cardsPreview[19] = cardPOISONSTABPreview;
		cardsPreview[20] = cardDEADARMPreview;
		cardsPreview[21] = cardPARALYZEPreview;
		cardsPreview[22] = cardSWAPPreview;
		cardsPreview[23] = cardEVILBLOODPreview;
		cardsPreview[24] = cardMERCENARYPLUSPreview;
		cardsPreview[25] = cardNIGHTSHADOWPreview;
		cardsPreview[26] = cardCARDSHREDPreview;
		cardsPreview[27] = cardMAXLIFEUPPreview;
		cardsPreview[28] = cardMINIONFATALKILLPreview;
		cardsPreview[29] = cardWENDIGOPreview;
		cardsPreview[30] = cardBACKUPPreview;
		cardsPreview[31] = cardFAIRPLAYPreview;
		cardsPreview[32] = cardHEALINGSPREEPreview;
		cardsPreview[33] = cardBALANCEPreview;
		cardsPreview[34] = cardGODMODEPreview;
	}
}
