/*
 * Maps a character number to its display name and jump tuning. setParams edits the caller's values
 * through ref. Most cases multiply jumpPow, gadj, dt or defG, so the result depends on what was
 * passed in, while jumpMax is overwritten with a fixed count. In chara, a jump starts at speed
 * jumpPow·gadj and adds gravity defG·gadj times dt each step. So gadj scales height without
 * changing airtime, a larger dt shortens the arc, and a smaller defG magnitude lengthens it.
 * Numbers outside 1 to 113 change nothing, not even the name.
 */
using UnityEngine;

public class charaParams : MonoBehaviour {
	
	/// <summary>
	/// Runs setParams on throwaway zeros and keeps only the name. The numeric results are
	/// discarded, so passing one float local for all four float parameters does not affect the
	/// name.
	/// </summary>
	public string getName(int no) {

		int tmpInt = 0;
		float tmpFloat = 0.0f;
		string name = string.Empty ;
		setParams (no, ref name, ref tmpInt, ref tmpFloat, ref tmpFloat, ref tmpFloat, ref tmpFloat) ;
		return name;
	}
	public void setParams(int no,ref string name,ref int jumpMax,ref float jumpPow,ref float gadj,ref float dt,ref float defG) {
		
		// Each case sets the name first. An unmatched number leaves name as passed in, which both
		// callers here set to string.Empty.
		switch (no) {
		// Case 1 changes no tuning, so it keeps the caller's base values.
		case 1:
			name = "シラタマ";
			break;
			
		case 2:
			name = "アカタマ" ;
			// Scaling jumpPow alone raises both launch speed and airtime: 1.05 gives about 10%
			// more height and 5% more steps to the peak.
			jumpPow *= 1.05f ;
			break ;
			
		case 3:
			name = "キラタマ" ;
			// Scaling gadj by 1.5 multiplies launch speed and gravity alike, so peak height grows
			// 1.5 times while the steps to reach it stay the same.
			gadj *= 1.5f ;
			break ;
			
		case 4:
			name = "ウオタマ" ;
			// A larger dt applies gravity faster: 1.2 cuts both airtime and height to about 83% of
			// base.
			dt *= 1.2f ;
			break ;
			
		case 5:
			name = "カチタマ" ;
			jumpPow *= 0.8f ;
			gadj *= 1.2f ;
			dt *= 1.2f ;
			break ;
			
		case 6:
			name = "コケタマ" ;
			gadj *= 0.5f ;
			break ;
			
		case 7:
			name = "タマムスビ" ;
			dt *= 1.3f ;
			break ;
			
		case 8:
			name = "タマミドリ" ;
			jumpPow *= 0.9f ;
			// defG is negative, so 0.9 weakens gravity to -0.162 at the base value. Combined with
			// the 0.9 jumpPow, height becomes 0.81/0.9 = 0.9 of base and airtime is unchanged.
			defG *= 0.9f ;
			break ;
			
		case 9:
			name = "タマーバ" ;
			gadj *= 0.5f ;
			break ;
			
		case 10:
			name = "カルタマ" ;
			gadj *= 1.6f ;
			break ;
			
		case 11:
			name = "タマディアン" ;
			jumpPow *= 1.1f ;
			break ;
			
		case 12:
			name = "ヒノタマ" ;
			gadj *= 1.6f ;
			dt *= 1.1f ;
			break ;
			
		case 13:
			name = "クロタマ" ;
			gadj *= 0.75f ;
			break ;
			
		case 14:
			name = "クリタマ" ;
			jumpPow *= 0.85f ;
			defG *= 0.85f ;
			break ;
			
		case 15:
			name = "タマギンチャク" ;
			jumpPow *= 0.8f ;
			defG *= 0.85f ;
			break ;
			
		case 16:
			name = "シリコタマ" ;
			jumpPow *= 0.5f ;
			dt *= 0.5f ;
			break ;
			
		case 17:
			name = "オオタマムスビ" ;
			dt *= 1.4f ;
			break ;
			
		case 18:
			name = "タマクラゲ" ;
			jumpPow *= 0.95f ;
			defG *= 0.85f ;
			break ;
			
		case 19:
			name = "タマキンニク" ;
			defG *= 0.95f ;
			break ;
			
		case 20:
			name = "タマガイ" ;
			jumpPow *= 0.7f ;
			defG *= 1.05f ;
			dt *= 0.85f ;
			break ;
			
		case 21:
			name = "タマポール" ;
			jumpPow *= 0.8f ;
			defG *= 1.05f ;
			dt *= 0.85f ;
			break ;
			
		case 22:
			name = "ユキンタマ" ;
			jumpPow *= 0.8f ;
			dt *= 0.85f ;
			break ;
			
		case 23:
			name = "ジュピタマ" ;
			jumpPow *= 1.2f ;
			dt *= 0.9f ;
			break ;
			
		case 24:
			name = "タマユラリ" ;
			jumpPow *= 0.25f ;
			// Quartering both jumpPow and dt keeps the base step count to the peak but leaves a
			// quarter of the height, about 0.35 units from chara's defaults.
			dt *= 0.25f ;
			break ;
			
		case 25:
			name = "ニタマモリ" ;
			jumpPow *= 1.1f ;
			break ;
			
		case 26:
			name = "ピコタマ" ;
			dt *= 0.9f ;
			break ;
			
		case 27:
			name = "タマザレッド" ;
			jumpPow *= 1.05f ;
			break ;
			
		case 28:
			name = "タマゾウ" ;
			jumpPow *= 0.75f ;
			gadj *= 2.0f ;
			break ;
			
		case 29:
			name = "タマール二世" ;
			gadj *= 0.8f ;
			break ;
			
		case 30:
			name = "カミタマ" ;
			// jumpMax is assigned, not scaled; 3 allows two extra jumps in the air.
			jumpMax = 3 ;
			break ;
			
		case 31:
			name = "タネタマ" ;
			jumpPow *= 1.05f ;
			break ;
			
		case 32:
			name = "タマケダマ" ;
			dt *= 0.95f ;
			break ;
			
		case 33:
			name = "アメタマ" ;
			gadj *= 1.05f ;
			break ;
			
		case 34:
			name = "タマキーン" ;
			jumpPow *= 0.85f ;
			gadj *= 2.0f ;
			break ;
			
		case 35:
			name = "オオシラタマ" ;
			jumpPow *= 0.5f ;
			dt *= 0.5f ;
			break ;
			
		case 36:
			name = "タマップル" ;
			jumpPow *= 1.15f ;
			break ;
			
		case 37:
			name = "タマオオニク" ;
			jumpPow *= 1.2f ;
			break ;
			
		case 38:
			name = "タマッカ" ;
			jumpPow *= 0.55f ;
			dt *= 0.5f ;
			break ;
			
		case 39:
			name = "キラキラタマ" ;
			gadj *= 1.6f ;
			break ;
			
		case 40:
			name = "タマザイエロー" ;
			gadj *= 1.5f ;
			break ;
			
		case 41:
			name = "タマダイオード" ;
			gadj *= 1.7f ;
			break ;
			
		case 42:
			name = "タマサメモドキ" ;
			gadj *= 1.2f ;
			dt *= 1.2f ;
			break ;
			
		case 43:
			name = "サブタマリン" ;
			gadj *= 0.9f ;
			dt *= 1.2f ;
			break ;
			
		case 44:
			name = "タマシャリアイス" ;
			jumpPow *= 0.9f ;
			gadj *= 1.1f ;
			dt *= 1.2f ;
			break ;
			
		case 45:
			name = "タマザブルー" ;
			jumpPow *= 0.8f ;
			gadj *= 1.2f ;
			dt *= 1.2f ;
			break ;
			
		case 46:
			name = "オオコケタマ" ;
			gadj *= 0.3f ;
			break ;
			
		case 47:
			name = "タマワケ" ;
			dt *= 1.4f ;
			break ;
			
		case 48:
			name = "メタマボ" ;
			dt *= 1.45f ;
			break ;
			
		case 49:
			name = "タマッシュ" ;
			jumpPow *= 0.95f ;
			defG *= 0.9f ;
			break ;
			
		case 50:
			name = "タマッチャ" ;
			jumpPow *= 0.9f ;
			defG *= 0.95f ;
			break ;
			
		case 51:
			name = "タマザグリーン" ;
			jumpPow *= 0.9f ;
			defG *= 0.9f ;
			break ;
		case 52:
			name = "ボルボッタマ" ;
			jumpPow *= 0.9f ;
			gadj *= 0.5f ;
			break ;
			
		case 53:
			name = "タマヘドロ" ;
			gadj *= 0.5f ;
			defG *= 0.9f ;
			break ;
			
		case 54:
			name = "タマザブラック" ;
			gadj *= 1.6f ;
			break ;
			
		case 55:
			name = "ゾンビンタマ" ;
			gadj *= 0.7f ;
			defG *= 0.9f ;
			break ;
			
		case 56:
			name = "ウマノタマ" ;
			jumpPow *= 1.2f ;
			break ;
			
		case 57:
			name = "タマコンガリ" ;
			jumpPow *= 1.15f ;
			break ;
			
		case 58:
			name = "タマグマ" ;
			jumpPow *= 1.125f ;
			break ;
		
		case 59:
			name = "タマッチ" ;
			jumpPow *= 1.175f ;
			break ;
		
		case 60:
			name = "タマンジェル" ;
			jumpPow *= 1.05f ;
			defG *= 0.85f ;
			break ;
			
		case 61:
			name = "タマコ" ;
			jumpPow *= 0.6f ;
			defG *= 0.85f ;
			break ;
			
		case 62:
			name = "タマッパ" ;
			jumpPow *= 0.95f ;
			defG *= 0.95f ;
			break ;
			
		case 63:
			name = "オオタマゼキ" ;
			jumpPow *= 1.05f ;
			dt *= 1.5f ;
			break ;
			
		case 64:
			name = "タマダゲソ" ;
			jumpPow *= 1.25f ;
			defG *= 0.85f ;
			break ;
			
		case 65:
			name = "ターマーマン" ;
			jumpPow *= 2.0f ;
			break ;
			
		case 66:
			name = "オオタマパール" ;
			jumpPow *= 0.7f ;
			defG *= 1.05f ;
			dt *= 0.65f ;
			break ;
			
		case 67:
			name = "イースターマ" ;
			jumpPow *= 0.8f ;
			defG *= 1.05f ;
			dt *= 0.85f ;
			break ;
			
		case 68:
			name = "ユキンタマウサギ" ;
			jumpPow *= 1.6f ;
			dt *= 1.3f ;
			break ;
			
		case 69:
			name = "サタマーン" ;
			jumpPow *= 1.2f ;
			dt *= 0.7f ;
			break ;
			
		case 70:
			name = "ダルタマ" ;
			jumpPow *= 1.1f ;
			dt *= 1.1f ;
			break ;
			
		case 71:
			name = "ロケッタマ" ;
			// Five times gadj gives five times the base height, roughly 7 units, in the same
			// number of steps.
			gadj *= 5.0f ;
			break ;
			
		case 72:
			name = "タマザクリムゾン" ;
			jumpPow *= 1.1f ;
			gadj *= 2.0f ;
			break ;
			
		case 73:
			name = "タマビカリ" ;
			jumpPow *= 0.7f ;
			gadj *= 1.85f ;
			break ;
			
		case 74:
			name = "タマノコシ" ;
			gadj *= 0.75f ;
			break ;
			
		case 75:
			name = "タマリチュアル" ;
			gadj *= 0.9f ;
			jumpMax = 3 ;
			break ;
			
		case 76:
			name = "タマ" ;
			gadj *= 1.5f ;
			break ;
			
		case 77:
			name = "タマンゴー" ;
			gadj *= 0.85f ;
			break ;
			
		case 78:
			name = "タマニン" ;
			// With chara's defaults, this makes the launch speed 200 per step against gravity of
			// -18. That gives about a thousand times the base height in the same ~14 steps to the
			// peak.
			gadj *= 1000f ;
			break ;
			
		case 79:
			name = "クシタマダンゴ" ;
			jumpPow *= 1.05f ;
			defG *= 0.9f ;
			break ;
		case 80:
			name = "タマモクモク" ;
			jumpPow *= 0.55f ;
			gadj *= 0.25f;
			// jumpPow 0.55 with dt 0.2 stretches the time to peak 2.75 times, and with the 0.25
			// gadj the height ends near 38% of base.
			dt *= 0.2f ;
			break ;
			
		case 81:
			name = "ヨコタマヅナ" ;
			jumpPow *= 1.35f ;
			dt *= 1.6f ;
			break ;
			
		case 82:
			name = "ユキンタママン" ;
			jumpPow *= 1.2f ;
			dt *= 1.2f ;
			break ;
			
		case 83:
			name = "タマワリ" ;
			jumpPow *= 0.75f;
			gadj *= 0.45f ;
			dt *= 0.4f ;
			break ;
			
		case 84:
			name = "ケサランタマラン" ;
			jumpPow *= 2.0f ;
			gadj *= 0.1f ;
			break ;
			
		case 85:
			name = "タマノタコアシ" ;
			jumpPow *= 1.45f;
			defG *= 1.05f ;
			break ;
			
		case 86:
			name = "タマノタコヤキ" ;
			jumpPow *= 1.25f ;
			defG *= 1.25f ;
			break ;
			
		case 87:
			name = "タマルフ" ;
			jumpPow *= 1.1f ;
			defG *= 1.25f ;
			break ;
			
		case 88:
			name = "タマリオン" ;
			jumpPow *= 1.2f ;
			defG *= 1.25f ;
			break ;
			
		case 89:
			name = "アタマモドキ" ;
			jumpPow *= 0.8f ;
			gadj *= 1.85f ;
			break ;
			
		case 90:
			name = "タマーメイド" ;
			// Allows five jumps before landing. The halved gadj and 0.75 jumpPow keep each jump to
			// about 28% of base height.
			jumpMax = 5 ;
			jumpPow *= 0.75f ;
			gadj *= 0.5f ;
			break ;
			
		case 91:
			name = "オオタマキノコ" ;
			jumpPow *= 2.0f ;
			gadj *= 0.5f ;
			break ;
			
		case 92:
			name = "タマセンジュ" ;
			jumpPow *= 1.5f ;
			gadj *= 0.75f ;
			break ;
			
		case 93:
			name = "タマフラシ" ;
			jumpPow *= 1.2f ;
			gadj *= 0.25f;
			dt *= 0.75f ;
			break ;
			
		case 94:
			name = "タマノマツリ" ;
			dt *= 0.75f ;
			break ;
			
		case 95:
			name = "ヤキタマップル" ;
			jumpPow *= 1.25f ;
			break ;
			
		case 96:
			name = "タマハナビ" ;
			jumpPow *= 2.0f ;
			gadj *= 0.25f ;
			break ;
			
		case 97:
			name = "タマミー" ;
			gadj *= 0.35f ;
			break ;
			
		case 98:
			name = "タマンクス" ;
			jumpPow *= 0.25f ;
			gadj *= 2.35f ;
			// With defG cut to 15%, the arc takes about 1.67 times as long. The 2.35 gadj and 0.25
			// jumpPow still leave the peak almost at base height.
			defG *= 0.15f ;
			break ;
		case 99:
			name = "モッチリタマネコ";
			jumpPow *= 0.35f;
			gadj *= 2.05f;
			// Close to the balance of the case above: about 1.4 times the airtime at base height.
			// chara also picks a different jump sound for this number.
			defG *= 0.25f;
			break;
		case 100:
			name = "タマキング" ;
			gadj *= 0.8f ;
			// Four jumps per landing, each reaching 80% of base height.
			jumpMax = 4 ;
			break ;
			
		case 101:
			name = "タマガー" ;
			gadj *= 1.3f ;
			break ;
			
		case 102:
			name = "シラタマ元宵" ;
			gadj *= 0.9f ;
			defG *= 0.95f ;
			break ;
			
		case 103:
			name = "モロタマコーン" ;
			jumpPow *= 1.2f ;
			gadj *= 0.9f ;
			break ;
			
		case 104:
			name = "キョンシンタマ" ;
			jumpPow *= 1.1f ;
			gadj *= 1.1f ;
			break ;
			
		case 105:
			name = "タマ無常" ;
			gadj *= 0.85f ;
			break ;
			
		case 106:
			name = "タマキ" ;
			gadj *= 0.95f ;
			break ;
		
		case 107:
			name = "スイタマッカ" ;
			jumpPow *= 1.15f ;
			gadj *= 0.95f ;
			break ;
			
		case 108:
			name = "タマパンダマ" ;
			jumpPow *= 1.15f ;
			gadj *= 0.75f ;
			break ;
		
		case 109:
			name = "ゴマタマダンゴ" ;
			gadj *= 0.8f ;
			defG *= 0.85f ;
			break ;
			
		case 110:
			name = "タマニキク" ;
			gadj *= 0.7f ;
			defG *= 0.75f ;
			break ;
			
		case 111:
			name = "タマギョウザ" ;
			gadj *= 0.8f ;
			defG *= 1.05f ;
			break ;
		
		case 112:
			name = "タマオロチョン" ;
			jumpPow *= 1.275f ;
			break ;
		
		case 113:
			name = "ハカタマとんこつ" ;
			// Only gravity is strengthened, so height and airtime both fall to about 92% of base
			// (1/1.092).
			defG *= 1.092f ;
			break ;
		}
	}
}
