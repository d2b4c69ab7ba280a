/*
 * Turns the player's equipped items into global modifier values, which other code reads from these
 * static fields. setting first calls clear_All to restore neutral values, then walks
 * Self08_GameInformation.Item. For each filled slot it spawns that item's prefab and reads its
 * base value and per-level increment. It then adds or subtracts the resulting bonus into the one
 * field that the item ID selects. NumCount gives flat bonuses and PercentCount gives fractional
 * ones, both scaled by the item's level in itemLV, and items that feed the same field stack
 * additively.
 */
using UnityEngine;

public class Self17_ItemeInformation : MonoBehaviour {
	/// <summary>
	/// Scalar modifiers. clear_All starts most P-suffixed fields at 1 and the N-suffixed ones, plus
	/// a few P ones such as D_ArmorP, D_RepairWaveP, D_EMPP and D_PhoenixP, at 0. setting then
	/// shifts each field by item bonuses.
	/// </summary>
	public static float	D_ReduceShipP;
	public static float	D_ReduceSGP;
	public static float	D_ArmorN;
	public static float	D_ArmorP;
	public static float	D_ArmorAVP;
	public static float	D_ArmorSGN;
	public static float	D_AvoidP;
	public static float	D_RepairWaveP;
	public static float	D_TurretCDAATP;
	public static float	D_TurretCDAMTP;
	public static float	D_TurretCDSGTP;
	public static float	D_MoveDestructTN;
	public static float	D_MoveDestructMN;
	public static float	D_EMPP;
	public static float	D_PhoenixP;
	
	/// <summary>
	/// Six entries each; setting changes only D_ReduceAmmoNN[0..2] and D_ReduceAmmoWP[2], and every
	/// other entry keeps its cleared value.
	/// </summary>
	public static float[] D_ReduceAmmoNN = new float[6];
	public static float[] D_ReduceAmmoNP = new float[6];
	public static float[] D_ReduceAmmoWN = new float[6];
	public static float[] D_ReduceAmmoWP = new float[6];
	
	public static float	A_ExplodeRangeN;
	public static float	A_WaterEnterN;
	public static float	A_IcreaseAttTitamP;
	public static float	A_IcreaseAttPoseidonP;
	public static float	A_IcreaseAttZeusP;
	public static float	A_IcreaseAttHadesP;
	public static float	A_IcreaseAttApolloP;
	public static float	A_FireNumMGN;
	public static float	A_FireNumQFNTN;
	public static float	A_FireNumPLN;
	public static float	A_TurretCDNGP;
	public static float	A_TurretCDNGN;
	public static float	A_TurretCDMLP;
	public static float	A_TurretCDLMLN;
	public static float	A_TurretCDSMLN;
	public static float	A_TurretCDMEGAP;
	public static float	A_SelfExplodeN;
	public static float	A_SelfRotateP;
	public static float	A_SelfSpearP;
	
	/// <summary>
	/// setting writes NN[0], NN[1], WN[0], WN[1], NP[1], NP[3], WP[1] and WP[4]; the remaining
	/// entries stay at 0 for the N arrays and 1 for the P arrays.
	/// </summary>
	public static float[] A_IncreaseAmmoNN = new float[6];
	public static float[] A_IncreaseAmmoNP = new float[6];
	public static float[] A_IncreaseAmmoWN = new float[6];
	public static float[] A_IncreaseAmmoWP = new float[6];
	
	public static float	S_UPSpeedTN;
	public static float	S_UPAccMLP;
	public static float	S_UPSpeedMLN;
	
	/// <summary>
	/// Items lower S_StabilityHP[0..3] and S_StabilityVP[0..2] from their starting value of 1.
	/// </summary>
	public static float[] S_StabilityHP = new float[4];
	public static float[] S_StabilityVP = new float[4];
	
	public static float	S_SlowROP;
	public static float	S_SlowTP;
	public static float	S_RepairN;
	public static float	S_RepairP;
	public static float	S_TimeReduceN;
	public static float	S_TimeIncreaseN;
	public static float	S_DownSpeedP;
	public static float	S_DownAccP;
	public static float	S_UPSpeedP;
	public static float	S_UPAccP;
	public static float	S_UPSP;
	public static float	S_NoNukeP;
	public static float	S_HighSupplyN;
	public static float	S_SmokeN;
	public static float	S_AILost;
	public static float	S_AIIncrease;
	
	/// <summary>
	/// Items raise indices 0, 1, 2 and 4 from 1.
	/// </summary>
	public static float[] O_DropP = new float[5];
	
	/// <summary>
	/// Items lower entries 0 and 1 and raise entries 2 and 3, each starting from 1.
	/// </summary>
	public static float[] O_ReportP = new float[4];
	
	void Start () {
	}
	
	//initial
	static void clear_All () {
		// One loop bounded by D_ReduceAmmoNN.Length clears all four arrays, so they must keep
		// equal lengths; a shorter array would go out of range and a longer one would be left
		// partly unreset.
		for(int i = 0; i < D_ReduceAmmoNN.Length; ++i){
			D_ReduceAmmoNN[i] = 0;
			D_ReduceAmmoNP[i] = 1f;
			D_ReduceAmmoWN[i] = 0;
			D_ReduceAmmoWP[i] = 1f;
		}
		D_ReduceShipP = 1f;
		D_ReduceSGP = 1f;
		D_AvoidP = 1f;
		D_ArmorN = 0;
		D_ArmorP = 0;
		D_ArmorAVP = 1f;
		D_ArmorSGN = 0;
		D_RepairWaveP = 0;
		D_TurretCDAATP = 1f;
		D_TurretCDAMTP = 1f;
		D_TurretCDSGTP = 1f;
		D_MoveDestructTN = 0;
		D_MoveDestructMN = 0;
		D_EMPP = 0;
		D_PhoenixP = 0;
		
		// The four increase arrays share one bound in the same way.
		for(int i = 0; i < A_IncreaseAmmoNN.Length; ++i){
			A_IncreaseAmmoNN[i] = 0;
			A_IncreaseAmmoNP[i] = 1f;
			A_IncreaseAmmoWN[i] = 0;
			A_IncreaseAmmoWP[i] = 1f;
		}
		A_ExplodeRangeN = 0;
		A_WaterEnterN = 0;
		A_IcreaseAttTitamP = 1f;
		A_IcreaseAttPoseidonP = 1f;
		A_IcreaseAttZeusP = 1f;
		A_IcreaseAttHadesP = 1f;
		A_IcreaseAttApolloP = 1f;
		A_FireNumMGN = 0;
		A_FireNumQFNTN = 0;
		A_FireNumPLN = 0;
		A_TurretCDNGP = 1f;
		A_TurretCDNGN = 0;
		A_TurretCDMLP = 1f;
		A_TurretCDLMLN = 0;
		A_TurretCDSMLN = 0;
		A_TurretCDMEGAP = 1f;
		A_SelfExplodeN = 0;
		A_SelfRotateP = 1f;
		A_SelfSpearP = 1f;
		S_UPSpeedTN = 0;
		S_UPAccMLP = 1f;
		S_UPSpeedMLN = 0;
		
		// S_StabilityVP is indexed with S_StabilityHP's length; both hold 4.
		for(int i = 0; i < S_StabilityHP.Length; ++i){
			S_StabilityHP[i] = 1f;
			S_StabilityVP[i] = 1f;
		}
		S_SlowROP = 1f;
		S_SlowTP = 1f;
		S_RepairN = 0;
		S_RepairP = 1f;
		S_TimeReduceN = 0;
		S_TimeIncreaseN = 0;
		S_DownSpeedP = 1f;
		S_DownAccP = 1f;
		S_UPSpeedP = 1f;
		S_UPAccP = 1f;
		S_UPSP = 0;
		S_HighSupplyN = 0;
		S_NoNukeP = 0;
		S_SmokeN = 0;
		S_AILost = 1f;
		S_AIIncrease = 1f;
		
		for(int i = 0; i < O_DropP.Length; ++i){
			O_DropP[i] = 1f;
		}
		
		for(int i = 0; i < O_ReportP.Length; ++i){
			O_ReportP[i] = 1f;
		}
	}
	
	//public functions
	//setting
	public static void setting () {
		// Resetting first means a repeated call recomputes from scratch instead of stacking new
		// bonuses on top of the previous result.
		clear_All ();
		
		int now;
		Common12_item counting;
		//count
		for(int i = 0; i < Self08_GameInformation.Item.Length; ++i){
			now = Self08_GameInformation.Item[i];
			// A negative entry marks an empty slot and is skipped. A non-negative entry is both
			// the index into ItemSet and the key into itemLV.
			if(now >= 0){
				// Creates the item prefab off-screen at (-200, -200) only to read its value and
				// valuePlus; it is destroyed once read.
				counting = (Instantiate(Self08_GameInformation.ItemSet[now], new Vector2(-200f, -200f), Quaternion.identity) as GameObject).GetComponent<Common12_item>();
				
				// Each item ID changes exactly one field. Subtracting lowers a multiplier: with a
				// 0.16 bonus, case 4 makes D_ReduceShipP 1 - 0.16 = 0.84. Two such items, which
				// share one level because itemLV is keyed by ID, give 0.68.
				switch(Self08_GameInformation.Item[i]){
				case 0:
					D_ReduceAmmoNN[0] -= NumCount (now, counting);
					break;
				case 1:
					D_ReduceAmmoNN[1] -= NumCount (now, counting);
					break;
				case 2:
					D_ReduceAmmoNN[2] -= NumCount (now, counting);
					break;
				case 3:
					D_ReduceAmmoWP[2] -= PercentCount (now, counting);
					break;
				case 4:
					D_ReduceShipP -= PercentCount (now, counting);
					break;
				case 5:
					D_ArmorN += NumCount (now, counting);
					break;
				case 6:
					D_ArmorP += PercentCount (now, counting);
					break;
				case 7:
					D_RepairWaveP += PercentCount (now, counting);
					break;
				case 8:
					A_SelfExplodeN += NumCount (now, counting);
					break;
				case 9:
					D_ArmorAVP += PercentCount (now, counting);
					break;
				case 10:
					D_TurretCDAATP -= PercentCount (now, counting);
					break;
				case 11:
					D_TurretCDAMTP -= PercentCount (now, counting);
					break;
				case 12:
					D_TurretCDSGTP -= PercentCount (now, counting);
					break;
				case 13:
					D_ArmorSGN += NumCount (now, counting);
					break;
				case 14:
					D_ReduceSGP -= PercentCount (now, counting);
					break;
				case 15:
					D_MoveDestructTN += NumCount (now, counting);
					break;
				case 16:
					D_MoveDestructMN += NumCount (now, counting);
					break;
				case 17:
					A_IncreaseAmmoNN[0] += NumCount (now, counting);
					break;
				case 18:
					A_IncreaseAmmoWN[0] += NumCount (now, counting);
					break;
				case 19:
					A_IncreaseAmmoNN[1] += NumCount (now, counting);
					break;
				case 20:
					A_IncreaseAmmoNP[1] += PercentCount (now, counting);
					break;
				case 21:
					A_ExplodeRangeN += NumCount (now, counting);
					break;
				case 22:
					A_IncreaseAmmoWP[1] += PercentCount (now, counting);
					break;
				case 23:
					A_IncreaseAmmoWN[1] += NumCount (now, counting);
					break;
				case 24:
					A_IcreaseAttTitamP += PercentCount (now, counting);
					break;
				case 25:
					A_IcreaseAttPoseidonP += PercentCount (now, counting);
					break;
				case 26:
					A_IcreaseAttZeusP += PercentCount (now, counting);
					break;
				case 27:
					A_IcreaseAttHadesP += PercentCount (now, counting);
					break;
				case 28:
					A_IcreaseAttApolloP -= PercentCount (now, counting);
					break;
				case 29:
					A_FireNumMGN += NumCount (now, counting);
					break;
				case 30:
					A_FireNumQFNTN += NumCount (now, counting);
					break;
				case 31:
					A_TurretCDNGP -= PercentCount (now, counting);
					break;
				case 32:
					A_TurretCDNGN -= NumCount (now, counting);
					break;
				case 33:
					A_TurretCDMLP -= PercentCount (now, counting);
					break;
				case 34:
					A_TurretCDLMLN -= NumCount (now, counting);
					break;
				case 35:
					A_TurretCDSMLN -= NumCount (now, counting);
					break;
				case 36:
					A_TurretCDMEGAP -= PercentCount (now, counting);
					break;
				case 37:
					A_SelfRotateP += PercentCount (now, counting);
					break;
				case 38:
					A_IncreaseAmmoWP[4] += PercentCount (now, counting);
					break;
				case 39:
					A_FireNumPLN += NumCount (now, counting);
					break;
				case 40:
					A_SelfSpearP += PercentCount (now, counting);
					break;
				case 41:
					S_UPSpeedTN += NumCount (now, counting);
					break;
				case 42:
					S_UPAccMLP += PercentCount (now, counting);
					break;
				case 43:
					S_UPSpeedMLN += NumCount (now, counting);
					break;
				case 44:
					S_StabilityHP[0] -= PercentCount (now, counting);
					break;
				case 45:
					S_StabilityVP[0] -= PercentCount (now, counting);
					break;
				case 46:
					S_StabilityHP[1] -= PercentCount (now, counting);
					break;
				case 47:
					S_StabilityVP[1] -= PercentCount (now, counting);
					break;
				case 48:
					S_StabilityHP[2] -= PercentCount (now, counting);
					break;
				case 49:
					S_StabilityVP[2] -= PercentCount (now, counting);
					break;
				case 50:
					S_StabilityHP[3] -= PercentCount (now, counting);
					break;
				case 51:
					S_SlowROP -= PercentCount (now, counting);
					break;
				case 52:
					S_SlowTP -= PercentCount (now, counting);
					break;
				case 53:
					S_RepairN += NumCount (now, counting);
					break;
				case 54:
					S_RepairP += PercentCount (now, counting);
					break;
				case 55:
					S_TimeReduceN -= NumCount (now, counting);
					break;
				case 56:
					S_TimeIncreaseN += NumCount (now, counting);
					break;
				case 57:
					S_NoNukeP += PercentCount (now, counting);
					break;
				case 58:
					S_DownSpeedP -= PercentCount (now, counting);
					break;
				case 59:
					S_DownAccP -= PercentCount (now, counting);
					break;
				case 60:
					O_DropP[0] += PercentCount (now, counting);
					break;
				case 61:
					O_DropP[1] += PercentCount (now, counting);
					break;
				case 62:
					O_DropP[2] += PercentCount (now, counting);
					break;
				case 63:
					D_AvoidP -= PercentCount (now, counting);
					break;
				case 64:
					O_DropP[4] += PercentCount (now, counting);
					break;
				case 65:
					S_UPSpeedP += PercentCount (now, counting);
					break;
				case 66:
					S_UPAccP += PercentCount (now, counting);
					break;
				case 67:
					O_ReportP[0] -= PercentCount (now, counting);
					break;
				case 68:
					O_ReportP[1] -= PercentCount (now, counting);
					break;
				case 69:
					O_ReportP[2] += PercentCount (now, counting);
					break;
				case 70:
					O_ReportP[3] += PercentCount (now, counting);
					break;
				case 71:
					S_UPSP += PercentCount (now, counting);
					break;
				case 72:
					S_HighSupplyN -= PercentCount (now, counting);
					break;
				case 73:
					A_IncreaseAmmoNP[3] += PercentCount (now, counting);
					break;
				case 74:
					S_SmokeN += NumCount (now, counting);
					break;
				case 75:
					D_EMPP += PercentCount (now, counting);
					break;
				case 76:
					D_PhoenixP += PercentCount (now, counting);
					break;
				case 77:
					S_AILost += PercentCount (now, counting);
					break;
				case 78:
					S_AIIncrease += PercentCount (now, counting);
					break;
				case 79:
					A_WaterEnterN += NumCount (now, counting);
					break;
				default:
					// For an ID above 79 this logs the slot index, and the spawned instance is
					// still destroyed below.
					Debug.Log(i + "Error!");
					break;
				}
				// Runs for every filled slot, the default case included, so no probe instance is
				// kept past its read.
				Destroy(counting.gameObject);
			}
			else{
			}
		}
	}
	
	//private functions
	///count
	static float NumCount (int ID, Common12_item counting) {
		// Flat bonus: the base value plus level times the per-level increment. For example, value
		// 10, valuePlus 2 and itemLV 3 give 10 + 3 * 2 = 16, while level 0 gives just the base
		// value.
		return counting.value + Self08_GameInformation.itemLV[ID] * counting.valuePlus;
	}
	
	static float PercentCount (int ID, Common12_item counting) {
		// The same sum scaled by 0.01, so item values are read as percentages; the example above
		// gives 0.16.
		return (counting.value + Self08_GameInformation.itemLV[ID] * counting.valuePlus) * 0.01f;
	}

}
